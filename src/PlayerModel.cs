/*
 * Serializable per-skin record set in the inspector: model, price, badge needs, usability, level,
 * speeds and upgrade cost.
 */
using UnityEngine;
[System.Serializable]
public class PlayerModel
{
    //模型名称 
    public GameObject Model;
    //价格
    public int Price;
    //徽章图片
    public Sprite BadgeImage;
    //徽章数量
    public int BadgeCount;
    //可获得个数
    public int GetBadgeCount;
    //是否可用
    public bool isUsable;
    //等级
    public int Lv=0;
    //速度
    public int speed;
    //显示的速度
    public int showSpeed;
    //所需金币
    public int upgradeGold;
}
