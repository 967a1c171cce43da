/*
 * Keeps the start screen's progress data in a JSON file and uses it to drive the screen's popups.
 * Start loads the file into AllManage first, because the offline reward compares the current time
 * with the loaded TimeValue. After that it restores music and badge state and writes the file
 * back. SaveData and SetSaveData copy the same fields in opposite directions, so a field that
 * should persist must be added to both. The gift popup runs from a delayed Invoke after the door
 * animation or after the reward is claimed, and its daily counters and 30-second gap are saved
 * through SaveJson.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using System.IO;
using System;
using UnityEngine.UI;
/// <summary>
/// Start界面管理器类挂载在Start界面管理物体上
/// </summary>
public class StartManage : MonoBehaviour {
    /// <summary>
    /// 人员加载部分
    /// </summary>
    public GameObject dorrPanel;

    /// <summary>
    /// 按钮音效
    /// </summary>
    GameObject buttonAudio;

    /// <summary>
    /// 启动界面管理器的唯一实例
    /// </summary>
    public static StartManage _instance;

    /// <summary>
    /// 退游戏介面
    /// </summary>
    public GameObject quitPanel;

    /// <summary>
    /// 奖励领取界面
    /// </summary>
    public GameObject awardPanel;

    /// <summary>
    /// 奖励领取界面背景图片
    /// </summary>
    public GameObject awardBG;

    /// <summary>
    /// 奖励领取界面的文本字段
    /// </summary>
    public Text awardGoldCountText;

    /// <summary>
    /// 记录奖励金币个数
    /// </summary>
    public int awardGoldCount;

    /// <summary>
    /// 奖励领取界面的信息说明字段
    /// </summary>
    public Text awardMessage;

    /// <summary>
    /// 闪屏界面
    /// </summary>
    public GameObject Sp_Panel;

    /// <summary>
    /// 礼包画布
    /// </summary>
    public GameObject liBaoCanvas;

    /// <summary>
    /// 其他画布
    /// </summary>
    public GameObject otherCanvas;

    /// <summary>
    /// 领取界面的动画片
    /// </summary>
    Animator atr;

    private void Awake()
    {
        // The instance is set before anything else so that callbacks reaching
        // StartManage._instance get this object.
        _instance =this;

        if (AllManage.isShowSp_Img) {
            Sp_Panel.gameObject.SetActive(true);
        }
        // GameObject.Find only returns active objects. This scene's own canvas is switched on only
        // when no active object with that name is present.
        if (GameObject.Find("LiBaoCanvas")==null) {
            liBaoCanvas.SetActive(true);
        }
        if (GameObject.Find("OtherCanvas")==null) {
            otherCanvas.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {
        //加载Json文件获取存储进去的数据
        LoadJson();

        //离线获取金币
        OffLineGold();

        ///获取礼包打开与否的动画片脚本实例
        atr = awardBG.GetComponent<Animator>();
#region 背景乐开关设置
        /// <summary>
         /// 设置背景乐状态
         /// </summary>
        if (AllManage.isplayMusic)
        {
            // The AudioSource is on this same object, and it follows the music flag. The splash
            // check below can still turn it off.
            this.transform.GetComponent<AudioSource>().enabled = true;
        }
        else {
            this.transform.GetComponent<AudioSource>().enabled = false;
        }
#endregion
        // Every button handler instantiates this prefab, so it must be loaded before any button is
        // used.
        buttonAudio = Resources.Load("ButtonAudioObj") as GameObject;//加载按钮音效预置体

        // While the splash image shows, music stays off whatever the music flag says.
        if (AllManage.isShowSp_Img)
        {
            //关闭背景音乐
            this.transform.GetComponent<AudioSource>().enabled =false;
        }
        // The list only grows while it holds fewer than five entries. A list loaded with five
        // entries is left as it is. A new player gets entries keyed by the names of sprites Badge0
        // to Badge4, each starting at 0.
        for (int i = 0; i < 5; i++)
        {
            if(AllManage.PlyaerBadgeCountList.Count < 5)
                AllManage.PlyaerBadgeCountList.Add(Resources.Load<Sprite>("Badge/Badge"+i).name,0);
        }
        // The result of SaveData is discarded here. The call builds the Save object but writes
        // nothing to disk.
        SaveData();

        if (AllManage.isShowSp_Img)
        {
            //关闭背景音乐
            this.transform.GetComponent<AudioSource>().enabled = false;
        }
    }

    /// <summary>
    /// 获取SDK传递过来的计费点
    /// </summary>
    /// <param name="strNum"></param>
    public void SetBillingNum(string strNum) {
        // The flag makes this a one-shot: only the first billing number after the flag is raised
        // is stored in CLID. int.Parse throws if strNum is not a plain integer.
        if (AllManage.isAddCLID)
        {
            AllManage.isAddCLID = false;
            int clid = int.Parse(strNum);
            AllManage.CLID = clid;
        } 
    }

    /// <summary>
    /// 重新发放道具
    /// </summary>
    /// <param name="strId"></param>
    public void ReissueDaoJu(string strId) {
        // The id comes from outside as text. A non-numeric string throws here before LiBaoManage
        // is reached.
        int id = int.Parse(strId);
        LiBaoManage._instance.Reissue_DownDJ(id);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 广告播放完毕 或点击广告退出按钮
    /// </summary>
    public void OnShowDorrAnimation()
    {
        // Progress is written to disk before the door animation and the delayed gift popup start.
        _instance.SaveJson();
        GameObject audioGameobj = Instantiate(buttonAudio);
        Destroy(audioGameobj, 1);

        // The panel is switched off and on again when it is already active, so its enable logic
        // runs again and the door animation replays.
        if (dorrPanel.activeInHierarchy)
        {
            dorrPanel.SetActive(false);
        }
        dorrPanel.SetActive(true);
        // Invoke finds the method by its name string, so renaming ShowStartGGao silently stops the
        // popup. The 3.5-second delay lets the door animation finish first.
        Invoke("ShowStartGGao",3.5f);
    }

    /// <summary>
    /// 显示礼包
    /// </summary>
        public void ShowStartGGao()
        {
        // Only the day of the month is compared. A return on the same day number of a later month
        // keeps yesterday's open counts.
        if (AllManage.day != DateTime.Now.Day)
        {
            AllManage.dayOpenNum_LiBao1 = 0;
            AllManage.dayOpenNum_LiBao2 = 0;
        }
        // This is a seconds count that treats every month as 30 days. Within a month it matches
        // real seconds; across a month end the gap is approximate. Example: 10:00:00 and 10:00:45
        // on the same day differ by 45, which passes the 30-second check below.
        int time = (DateTime.Now.Year - 2010) * 12 * 30 * 24 * 60 * 60 + DateTime.Now.Month * 30 * 24 * 60 * 60 + DateTime.Now.Day * 24 * 60 * 60 + DateTime.Now.Hour * 60 * 60 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
        // A popup needs at least 30 seconds since the last one and the show flag set. CLID 4 skips
        // both conditions.
        if (((time - AllManage.Time30 >= 30) && AllManage.isshowLiBao)|| (AllManage.CLID == 4))
        {
            print("礼包弹出时间差" + (time - AllManage.Time30));
            // randomNum is fixed at 2, so only the LIBAO2 branch runs.
            int randomNum = 2;
            if ((randomNum == 1 && AllManage.dayOpenNum_LiBao1 <= 4) || (AllManage.CLID == 4 && randomNum == 1))
            {
                LiBaoManage._instance.ShowLiBao(LiBaoType.LIBAO1);
                // The day and timestamp are stored only when a gift is actually shown, so the next
                // popup waits 30 seconds from this one.
                AllManage.day = DateTime.Now.Day;
                AllManage.Time30 = (DateTime.Now.Year - 2010) * 12 * 30 * 24 * 60 * 60 + DateTime.Now.Month * 30 * 24 * 60 * 60 + DateTime.Now.Day * 24 * 60 * 60 + DateTime.Now.Hour * 60 * 60 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
            }
            else if (randomNum == 2)
            {
                LiBaoManage._instance.ShowLiBao(LiBaoType.LIBAO2);
                AllManage.day = DateTime.Now.Day;
                AllManage.Time30 = (DateTime.Now.Year - 2010) * 12 * 30 * 24 * 60 * 60 + DateTime.Now.Month * 30 * 24 * 60 * 60 + DateTime.Now.Day * 24 * 60 * 60 + DateTime.Now.Hour * 60 * 60 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
            }
            else
            {
                print("随机数为:" + randomNum);
            }
        }
        else {
            // When the conditions fail, nothing is shown and the stored timestamp stays unchanged.
            print("礼包弹出时间差" + (time - AllManage.Time30));
            print("不满足条件之礼包一打开次数为" + AllManage.dayOpenNum_LiBao1);
            print("不满足条件之礼包二打开次数为" + AllManage.dayOpenNum_LiBao2);
        }
        // This saves the counter reset above even when no gift was shown.
        SaveJson();
    }

    /// <summary>
    /// 退游戏按钮事件
    /// </summary>
    public void OnQuitGameButton() {
        GameObject audioGameobj = Instantiate(buttonAudio);
        Destroy(audioGameobj, 1);
        // This only shows the confirmation panel. The game quits only through OnQuitButton.
        quitPanel.SetActive(true);
    }

    /// <summary>
    /// 关闭退游戏界面事件
    /// </summary>
    public void OnQuitColseButton()
    {
        GameObject audioGameobj = Instantiate(buttonAudio);
        Destroy(audioGameobj, 1);
        quitPanel.SetActive(false);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void OnQuitButton() {
        // Minutes since the year 1. OffLineGold subtracts this value, so a quit in December and a
        // return in January gives the real gap.
        AllManage.TimeValue = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute);
        GameObject audioGameobj = Instantiate(buttonAudio);
        Destroy(audioGameobj, 1);
        // The save has to happen before the native call, because the activity method is what ends
        // the game.
        SaveJson();
        ///调用安卓类中的退出函数
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // This reaches the current Android activity through UnityPlayer's static field and
            // calls its method by name. The method name must match the Java side exactly.
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("onDestroye");//调用该类的OnDestroye方法退出游戏
            }
        }
    }

    /// <summary>
    /// 创建一个Save方法用来保存数据
    /// </summary>
    /// <returns></returns>
    Save SaveData()
    {
        // A fresh Save is filled from AllManage on every call. SaveJson and the Start path both go
        // through here.
        Save save = new Save();
        save.SavePlyaerGoldCount = AllManage.PlayerGold;
        save.SavePlayerMaxDistance = AllManage.PlayerMaxMinute;
        save.SavePlyaerBadgeCountList = AllManage.PlyaerBadgeCountList;
        save.SavePlayerModelIsUsing = AllManage.PlayerModelIsUsing;
        save.SaveRanKing10Array = AllManage.RanKing10Array;
        save.SaveRankingStringMsgArrat = AllManage.RankingStringMsgArrat;
        save.SavelVInfoList = AllManage.lVInfoList;    
        save.SavespeedInfoList = AllManage.speedInfoList;   
        save.SaveshowSpeedInfoList = AllManage.showSpeedInfoList;
        save.SaveupGoldInfoList = AllManage.upGoldInfoList;
        save.SaveTimeValue = AllManage.TimeValue;
        save.SaveGoldUpSystemLv = AllManage.GoldUpSystemLv;
        save.SavegoldUpValue = AllManage.goldUpValue;
        save.SavegoldSystemUpGold = AllManage.goldSystemUpGold;
        save.SaveIsGuidance = AllManage.isGuidance;
        save.SaveDay = AllManage.day;
        save.SavedayOpenNum_LiBao1 = AllManage.dayOpenNum_LiBao1;
        save.SavedayOpenNum_LiBao2 = AllManage.dayOpenNum_LiBao2;
        save.SaveisshowLiBao = AllManage.isshowLiBao;
        return save;
    }

    /// <summary>
    /// 保存方法
    /// </summary>
    public void SaveJson()
    {
        // Each call overwrites the whole file with the current AllManage state. Nothing is merged
        // with the earlier contents.
        Save save = SaveData();
        //创建游戏读取的数据路径
        string path = Application.persistentDataPath + "/Json.json";
        //转换一下
        string savejson = JsonMapper.ToJson(save);
        /// 将Json数据写入指定路径中的文件中
        StreamWriter sw = new StreamWriter(path);
        sw.Write(savejson);
        // Close flushes the buffered text. Without it the file could be left empty or cut short.
        sw.Close();
    }

    /// <summary>
    /// 读取方法
    /// </summary>
    public void LoadJson()
    {
        //获取指定路径文件
        string path = Application.persistentDataPath + "/Json.json";
        //判断文件是否存在
        if (File.Exists(path))
        {
            /// 读取Json文件
            StreamReader sr = new StreamReader(path);
            /// 读取文件全部内容
            string savejson = sr.ReadToEnd();
            // The reader is closed before parsing, so the file is released even if the mapping
            // below throws.
            sr.Close();
            /// 将Json数据转换到自定义类中
            Save save = JsonMapper.ToObject<Save>(savejson);
            // Without a file this call is skipped and AllManage keeps its current values. For a
            // first run that means TimeValue stays 0, which OffLineGold treats as a first visit.
            SetSaveData(save);
        }
    }
    /// <summary>
    /// 开始运动排行榜按钮事件
    /// </summary>
    public void OnStartRanKingButton() {

        GameObject audioGameobj = Instantiate(buttonAudio);
        Destroy(audioGameobj, 1);
        // The scene is loaded by build index, so reordering the build scene list changes where
        // this button goes.
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// 把传来的保存的数据装配到核心管理器Allmanage
    /// </summary>
    /// <param name="save"></param>
    void SetSaveData(Save save)
    {
        // Each field is copied back in the same pairing that SaveData uses. A field missing here
        // is written to disk but never restored.
        AllManage.PlayerGold = save.SavePlyaerGoldCount;
        AllManage.PlayerMaxMinute = save.SavePlayerMaxDistance;
        AllManage.PlyaerBadgeCountList= save.SavePlyaerBadgeCountList;
        AllManage.PlayerModelIsUsing = save.SavePlayerModelIsUsing;
        AllManage.RanKing10Array = save.SaveRanKing10Array;
        AllManage.RankingStringMsgArrat = save.SaveRankingStringMsgArrat;
        AllManage.lVInfoList = save.SavelVInfoList;
        AllManage.speedInfoList = save.SavespeedInfoList;
        AllManage.showSpeedInfoList = save.SaveshowSpeedInfoList;
        AllManage.upGoldInfoList = save.SaveupGoldInfoList;
        AllManage.TimeValue = save.SaveTimeValue;
        AllManage.GoldUpSystemLv = save.SaveGoldUpSystemLv;
        AllManage.goldUpValue = save.SavegoldUpValue;
        AllManage.goldSystemUpGold = save.SavegoldSystemUpGold;
        AllManage.isGuidance = save.SaveIsGuidance;
        AllManage.day = save.SaveDay;
        AllManage.dayOpenNum_LiBao1 = save.SavedayOpenNum_LiBao1;
        AllManage.dayOpenNum_LiBao2 = save.SavedayOpenNum_LiBao2;
        AllManage.isshowLiBao = save.SaveisshowLiBao;
    }

    /// <summary>
    /// 计算离线获取奖励值
    /// </summary>
    void OffLineGold() {
        
        // With isAward off, no reward panel appears and TimeValue is left as it was.
        if (AllManage.isAward) {
            // A zero TimeValue marks a first visit. It gives a fixed 500 and stamps the current
            // minute so the next launch measures a real gap.
            if (AllManage.TimeValue == 0)
            {
                awardMessage.text = "嗨！初次见面，这是滑雪小伙伴们的一点心意，赶快收下吧！";
                awardPanel.SetActive(true);
                awardGoldCountText.text = (500) + "金币";
                awardGoldCount = 500;
                AllManage.TimeValue = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute);
                return;
            }
            // The welcome text is set before the gap is checked, but the panel only opens when a
            // band matches.
            awardMessage.text = "嗨！欢迎回来！您不在的这段时间里系统为您增加收益";
            int timeValue = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute);
            // The gap is in minutes. Each band adds a random 0–9 to a base and then scales by
            // goldUpValue as a percentage. Example: a 90-minute gap with rig 5 and goldUpValue 150
            // gives (20+5)×1.5 = 37.5, truncated to 37.
            if (timeValue - AllManage.TimeValue >= 30 && timeValue - AllManage.TimeValue <= 59)
            {
                awardPanel.SetActive(true);
                int rig = UnityEngine.Random.Range(0, 10);
                // The text and the count use the same rig and formula, so the shown amount equals
                // awardGoldCount.
                awardGoldCountText.text = (int)((10 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((10 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 60 && timeValue - AllManage.TimeValue <= 179)
            {
                awardPanel.SetActive(true);
                int rig = UnityEngine.Random.Range(0, 10);
                awardGoldCountText.text = (int)((20 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((20 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 180 && timeValue - AllManage.TimeValue <= 359)
            {
                awardPanel.SetActive(true);
                int rig = UnityEngine.Random.Range(0, 10);
                awardGoldCountText.text = (int)((30 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((30 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 360 && timeValue - AllManage.TimeValue <= 719)
            {
                awardPanel.SetActive(true);
                int rig = UnityEngine.Random.Range(0, 10);
                awardGoldCountText.text = (int)((40 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((40 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 720 && timeValue - AllManage.TimeValue <= 1439)
            {
                awardPanel.SetActive(true);
                // This band draws only 0–4, while the bands next to it draw 0–9.
                int rig = UnityEngine.Random.Range(0, 5);
                awardGoldCountText.text = (int)((50 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((50 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 1440 && timeValue - AllManage.TimeValue <= 4319)
            {
                awardPanel.SetActive(true);
                int rig = UnityEngine.Random.Range(0, 10);
                awardGoldCountText.text = (int)((70 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((70 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 4320 && timeValue - AllManage.TimeValue <= 12959)
            {
                awardPanel.SetActive(true);
                // From three days upward the random part grows to 0–99.
                int rig = UnityEngine.Random.Range(0, 100);
                awardGoldCountText.text = (int)((100 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((100 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 12960 && timeValue - AllManage.TimeValue <= 21599)
            {
                awardPanel.SetActive(true);
                int rig = UnityEngine.Random.Range(0, 100);
                awardGoldCountText.text = (int)((300 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((300 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 21600 && timeValue - AllManage.TimeValue <= 43199)
            {
                awardPanel.SetActive(true);
                int rig = UnityEngine.Random.Range(0, 100);
                awardGoldCountText.text = (int)((500 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((500 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 43200 && timeValue - AllManage.TimeValue <= 86399)
            {
                awardPanel.SetActive(true);
                int rig = UnityEngine.Random.Range(0, 100);
                awardGoldCountText.text = (int)((800 + rig) * (AllManage.goldUpValue / 100f)) + "金币";
                awardGoldCount = (int)((800 + rig) * (AllManage.goldUpValue / 100f));
            }
            else if (timeValue - AllManage.TimeValue >= 86400)
            {
                // From 60 days upward the reward is a flat 2000 and goldUpValue is not applied.
                awardPanel.SetActive(true);
                awardGoldCountText.text = (2000) + "金币";
                awardGoldCount = 2000;
            }
            else
            {
                // A gap under 30 minutes, or a negative one after a clock change, shows no panel.
                return;
            }
        }
    }

    /// <summary>
    /// 点击领取按钮
    /// </summary>
    public void ReceiveAwardButton() {
        GameObject audioGameobj = Instantiate(buttonAudio);
        Destroy(audioGameobj, 1);
        // The Animator plays the gift-opening animation from the isPlay flag. atr is set in Start.
        atr.SetBool("isPlay", true);
        // Setting this flag lets the delayed ShowStartGGao pass its show check. The 2-second
        // Invoke leaves time for the animation.
        AllManage.isshowLiBao = true;
        Invoke("ShowStartGGao", 2);
        SaveJson();
    }
}
