/*
 * Serializable snapshot of the stored AllManage values: guidance and pack flags, badge and skin
 * dictionaries, ten-slot ranking arrays, pack purchase counts, gold, upgrade tables and the reward
 * time in minutes. The initializers give a new instance empty collections and ten-element arrays,
 * the same shapes AllManage uses.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]//序列化
public class Save
{
    public bool SaveIsGuidance;
    public bool SaveisshowLiBao;
    public Dictionary<string, int> SavePlyaerBadgeCountList = new Dictionary<string, int>();
    public Dictionary<string, bool> SavePlayerModelIsUsing = new Dictionary<string, bool>();
    public int[] SaveRanKing10Array = new int[10];
    public string[] SaveRankingStringMsgArrat = new string[10];

    public int SaveDay;
    public int SavedayOpenNum_LiBao1;//第二次登陆所 购买次数
    public int SavedayOpenNum_LiBao2;//第三次登陆所 购买次数

    public int SavePlyaerGoldCount;
    public int SavePlayerMaxDistance;

    public List<int> SavelVInfoList = new List<int>();
    public List<int> SavespeedInfoList = new List<int>();
    public List<int> SaveshowSpeedInfoList = new List<int>();
    public List<int> SaveupGoldInfoList = new List<int>();

    public int SaveGoldUpSystemLv;
    public int SavegoldUpValue;
    public int SavegoldSystemUpGold;

    public int SaveTimeValue;

   
}
