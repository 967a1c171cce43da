/*
 * Plays the offline-reward animation and, through an event at the end of its first clip, adds
 * StartManage._instance.awardGoldCount to the player's gold. It then hides the reward panel, shows
 * the tap-to-close hint for 3 seconds, stamps AllManage.TimeValue again and saves.
 */
using UnityEngine;
using UnityEngine.UI;
public class OffBgAnimtor : MonoBehaviour
{

    Animator atr; //离线奖励动画
    public GameObject dyImage1; // 点击屏幕以关闭奖励
    public GameObject awadrPlane; //离线奖励面板
    public Text showGoldText;//显示玩家金币数量
    GameObject addGoldAudio;//增加金币音效
    void Awake()
    {
        atr = transform.GetComponent<Animator>();
        addGoldAudio = Resources.Load("AddMinuteAudio") as GameObject;

    }
    void Start()
    {
        //创建一个动画对象和事件 
        AnimationClip clip = atr.runtimeAnimatorController.animationClips[0];

        AnimationEvent evt = new AnimationEvent();
        evt.functionName = "AwardAnimatorEV";
        // Placing the event at the clip's length makes it fire when the clip finishes.
        evt.time = clip.length;
        // The clip is an asset that every load of the scene shares, so the event is added once.
        if (!System.Array.Exists(clip.events, e => e.functionName == evt.functionName))
            clip.AddEvent(evt);

    }
  
    void Update()
    {

    }
    /// <summary>
    /// 离线奖励加入金币音效
    /// </summary>
    public void AwardAnimatorEV()
    {
        //离线奖励加入金币音效
        GameObject audioObj = Instantiate(addGoldAudio);
        Destroy(audioObj, 3f);
        AllManage.PlayerGold += StartManage._instance.awardGoldCount;
        showGoldText.text = AllManage.PlayerGold + string.Empty;
        awadrPlane.SetActive(false);
        dyImage1.SetActive(true);
        Invoke("ColseDyImg", 3f);
        // A tick is 100 ns, so dividing by TicksPerMinute gives whole minutes; present clock
        // values come to about a billion minutes, which fits in an int.
        AllManage.TimeValue = (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMinute);
        StartManage._instance.SaveJson();
    }
    void ColseDyImg()
    {
        dyImage1.SetActive(false);
    }
}
