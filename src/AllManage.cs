/*
 * Static fields hold the game state for the whole process, so every scene reads and writes the
 * same gold, flags, ranking, badge and upgrade data. Values start at their initializers on each
 * launch. Save has matching fields for most of them, and other scripts call StartManage.SaveJson
 * after they change them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AllManage
{
    public static bool isshowLiBao = false;
    public static bool isAddCLID = true;//添加策略ID true领取 false 没有领取过
    /// <summary>
    /// LiBaoManage.ShowLiBao accepts only 1 to 4 here and shows no pack for 1.
    /// </summary>
    public static int CLID = 1;//第几次登陆游戏 同答案策略ID 等于0 等等
    public static int PlayerGold;//玩家所拥有的钱
    public static string PlayerName;//玩家的名称
    public static bool isShowSp_Img = true;//是否第一次打开
    /// <summary>
    /// RanKingS uses this as the slot index into both ranking arrays, so it must stay between 0 and
    /// 9.
    /// </summary>
    public static int I;//存储滑雪到哪一位置
    public static bool IsStop;//是否停止滑动
    public static bool IsUpdateRanking;//是它更新距离排行榜
    public static bool isGuidance=true;//玩家是否第一次玩游戏 点击遮罩后结束
    public static string SelectPlayerModelName;//选择当前玩家模型
    public static int selectPalyerSpeed;//当前玩家加速度
    public static int PlayerMaxMinute = 100;//玩家滑雪最大距离
    public  static int GoldUpSystemLv;//添加金币系统等级
    public static int goldUpValue;//根据等级添加几次金币上线
    public static int goldSystemUpGold;//根据等级添加金币
    /// <summary>
    /// Whole minutes computed from DateTime ticks, stamped by OffBgAnimtor and SeleManage.
    /// </summary>
    public static int TimeValue;//远近时间60
    public static int Time30 ;//现在是30或60不是day
    public static int Time30_2 ;//data中有30的倍数才可以领取这个数据
    public static int day ; //day中有19  领完奖品后accunt添加金币更新day与time30  
    /// <summary>
    /// Keyed by badge sprite name; NiuDanManage seeds each name with 0 and adds one per badge won.
    /// </summary>
    public static Dictionary<string,int> PlyaerBadgeCountList=new Dictionary<string, int>();//玩家持有的徽章
    public static Dictionary<string, bool> PlayerModelIsUsing = new Dictionary<string, bool>(); //玩家所持有的皮肤
    /// <summary>
    /// Parallel to RankingStringMsgArrat: slot i holds the distance shown in that array's slot i.
    /// </summary>
    public static int[] RanKing10Array = new int[10];//存储排行榜距离
    public static string[] RankingStringMsgArrat = new string[10];//存储排行榜名称+距离
    public static bool isplayMusic = true;//音乐
    public static bool isPlayAudio = true;//音效（其他）
    public static bool isSnow = true;//更新闪光徽标
    public static bool isAward = true;//存在可领奖时间奖品
    public static int dayOpenNum_LiBao1 ;//购买礼包1的次数
    public static int dayOpenNum_LiBao2 ;//购买礼包2的次数
    public static List<int> lVInfoList = new List<int>();//等级系统等级需求
    public static List<int> speedInfoList = new List<int>();//速度影响
    public static List<int> showSpeedInfoList = new List<int>();//显示速度影显示示
    public static List<int> upGoldInfoList = new List<int>();//升级使用的金币

}
