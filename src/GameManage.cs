/*
 * Runs one play session's HUD and flow. Start restores the settings toggles from saved flags,
 * spawns the selected player model under the Player object and starts the TimeJs timer coroutine.
 * Update then redraws the clock, distance, progress bar and gold counters from the player's
 * MyPlayer state every frame. The player signals death through MyPlayer.isShowDieUI, which
 * DieUIShow polls; once it is set, DieUIShow stops the timer and movement, may show a gift panel,
 * records a new best distance and plays the success or game-over clip. The death screen's continue
 * button inserts the distance into AllManage.RanKing10Array and either asks for a name or loads
 * scene 2, with StartManage._instance.SaveJson called before scene changes.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManage : MonoBehaviour
{
    //照相机
    public Camera mCamera;
    //获取玩家
    private GameObject player;
    //环境光
    public GameObject Light;
    //下雪
    public GameObject particleEffect;
    //新手引导
    public GameObject GuidancePanel;
    //赛道列表
    public List<GameObject> WayList = new List<GameObject>();
    private GameObject Way;
    //按钮音效预设
    private GameObject buttonAudio;
    //玩家列表
    public List<GameObject> PlayerObj = new List<GameObject>();
    private GameObject playergame;
    //暂停界面
    public GameObject StopUI;
    //设置界面
    public GameObject SettngUI;
    //死亡界面
    public GameObject DieUI;
    //死亡界面计时
    public Text Timetext1;
    /// <summary>
    /// Together with Timetext1, these hold the minute tens, minute units, second tens and second
    /// units digits, in that order.
    /// </summary>
    public Text Timetext2;
    public Text Timetext3;
    public Text Timetext4;
    //死亡界面总计时
    public Text ovreTimetext1;
    public Text overTimetext2;
    public Text overTimetext3;
    public Text overTimetext4;
    public Text overGetMinuteText;
    public Text overGetGoldCountText;
    public Text overDistanceText;
    //显示当前距离
    public Text currentDistanceText;
    //显示最高距离
    public Text MaxMinuteText;
    public Image minuteImage;
    //最新金币
    public Text GoldText;
    public Text currenPlayerMinureText;
    //亮图
    public Image shineImage;
    //输入名字界面
    public GameObject inputNameUI;
    //输入名字
    public InputField inputField;
    //查看金币
    public Text goldText;
    //开始时间
    private int second;
    private int minute;
    private int currentDistanceNum;
    //最高距离
    private int priprMaxdir;
    private int currentMinuteNum;
    /// <summary>
    /// Last total written to goldText. Update rewrites that text only when AllManage.PlayerGold
    /// differs from it, so a saved total of 0 is never written, because this field also starts at
    /// 0.
    /// </summary>
    private int playerAll_Gold;
    //判断是否更新排名
    private bool isUqdateRanking;
    //是否开启更新最大距离
    private bool isUpdateMaxDistance = true;
    public AudioClip gameOverAudio;
    public AudioClip gameSuccessAudio;
    //游戏结束音效
    private AudioSource audioSource;
    //是否播放音效
    private bool isPlayAudio = true;

    /// <summary>
    /// Cleared on the first frame the death screen is handled, so the gift check runs once per run
    /// even though DieUIShow repeats every frame after death.
    /// </summary>
    private bool isShowGG = true;
    //music开关
    public Toggle musicToggle;
    //音 效开关
    public Toggle audioToggle;
    //下雪开关
    public Toggle snowToggle;

    private void Start()
    {
        // The guidance flag is cleared and saved at once so the guide appears only on the first
        // run. A timeScale of 0 freezes scaled time, including TimeJs's WaitForSeconds, until
        // OnGuidance_OkButton sets it back to 1.
        if (AllManage.isGuidance)
        {
            //弹出新手界面
            AllManage.isGuidance = false;
            StartManage._instance.SaveJson();
            StartManage._instance.LoadJson();
            //暂停时间
            Time.timeScale = 0;
            GuidancePanel.gameObject.SetActive(true);
            print("弹出新手引导");
        }
        player = GameObject.Find("Player");
        priprMaxdir = AllManage.PlayerMaxMinute;
        audioSource = GetComponent<AudioSource>();
        // Needs player to be found first, because the spawned model is parented under it.
        CeratePlayer();
        // Started by name so that the string form of StopCoroutine in OnStopButton and DieUIShow
        // can stop it.
        StartCoroutine("TimeJs");
        audioSource = GetComponent<AudioSource>();
        // Loaded once. Every button handler instantiates this prefab to play its click sound and
        // destroys the copy after one second.
        buttonAudio = Resources.Load("ButtonAudioObj") as GameObject;
        // The toggles are set from the stored flags so the settings panel opens showing the
        // current state.
        if (AllManage.isplayMusic == true)
        {
            musicToggle.isOn = true;
        }
        else
        {
            musicToggle.isOn = false;
        }

        if (AllManage.isPlayAudio == true)
        {
            audioToggle.isOn = true;
        }
        else
        {
            audioToggle.isOn = false;
        }

        if (AllManage.isSnow == true)
        {
            snowToggle.isOn = true;
        }
        else
        {
            snowToggle.isOn = false;
        }

        StartManage._instance.SaveJson();

    }

    private void Update()
    {
        SetGameTime();
        DistanceUI();
        SetPlayerMinute();
        DieUIShow();
        // The run's gold is read from MyPlayer every frame, while goldText below shows the total
        // kept in AllManage across runs.
        GoldText.text = string.Empty + player.GetComponent<MyPlayer>().GoldNum;
        if (playerAll_Gold != AllManage.PlayerGold)
        {
            playerAll_Gold = AllManage.PlayerGold;
            goldText.text = string.Empty + playerAll_Gold;
        }
    }
    /// <summary>
    /// Instantiates the first PlayerObj prefab whose name equals AllManage.SelectPlayerModelName,
    /// parents it to Player and places it 2.1 units below the parent's origin. If no name matches,
    /// nothing is spawned.
    /// </summary>
    private void CeratePlayer()
    {
        for (int i = 0; i < PlayerObj.Count; i++)
        {
            if (AllManage.SelectPlayerModelName.Equals(PlayerObj[i].name))
            {
                playergame = Instantiate(PlayerObj[i]);
                playergame.transform.SetParent(player.transform);
                playergame.transform.localPosition = new Vector3(0, -2.1f, 0);
                break;
            }
        }
    }
    //==========新手引导按钮监听==========
    public void OnGuidance_OkButton()
    {
        GuidancePanel.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    //==========暂停按钮事件==========
    public void OnStopButton()
    {
        GameObject temp = Instantiate(buttonAudio);
        AllManage.IsStop = true;
        Destroy(temp, 1f);

        // Zeroing MoveSpeed and stopping the timer freezes the run. OnSetUIReturnButton restores
        // the speed from AllManage.selectPalyerSpeed and restarts TimeJs.
        player.GetComponent<MyPlayer>().MoveSpeed = 0;
        StopUI.SetActive(true);
        StopCoroutine("TimeJs");
    }
    //设置界面按钮事件
    //按回来的事件
    public void OnSetUIReturnButton()
    {
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        player.GetComponent<MyPlayer>().MoveSpeed = AllManage.selectPalyerSpeed;
        AllManage.IsStop = false;
        StopUI.SetActive(false);
        StartCoroutine("TimeJs");
    }
    //按主界面按钮
    public void OnSetUIMuneButton()
    {
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        StartManage._instance.SaveJson();
        SceneManager.LoadScene(0);
    }
    //按设置按钮
    public void OnSetUIsettingButton()
    {
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        SettngUI.SetActive(true);
    }
    //设置界面返回按钮
    public void OnSettingUIReturn()
    {
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        SettngUI.SetActive(false);
    }

    //设置界面function
    public void OnSetShadow(bool ison)
    {
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        // Shows or hides the snow particles and keeps the choice in AllManage.isSnow.
        if (ison == true)
        {
            particleEffect.SetActive(true);
            AllManage.isSnow = true;
        }
        else
        {
            particleEffect.SetActive(false);
            AllManage.isSnow = false;
        }
    }

    //音乐开关的监听
    public void OnSetMusic(bool ison)
    {
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        if (ison == true)
        {
            // Disabling this object's AudioSource mutes the music here, and the flag carries the
            // choice to other scenes.
            audioSource.enabled = true;
            AllManage.isplayMusic = true;
        }
        else
        {
            audioSource.enabled = false;
            AllManage.isplayMusic = false;
        }
    }

    //音效音乐开关监听
    public void OnSetAudio(bool ison)
    {
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        if (ison == true)
        {
            // Only the flag changes. MyPlayer checks AllManage.isPlayAudio before each turning,
            // crash and coin sound.
            AllManage.isPlayAudio = true;
        }
        else
        {
            AllManage.isPlayAudio = false;
        }
    }

    //获取时间
    private void SetGameTime()
    {
        // Splits the clock into single digits; for example, minute 7 and second 42 give 0, 7, 4
        // and 2.
        Timetext1.text = minute / 10 + string.Empty;
        Timetext2.text = minute % 10 + string.Empty;
        Timetext3.text = second / 10 + string.Empty;
        Timetext4.text = second % 10 + string.Empty;
    }
    //计算时间
    IEnumerator TimeJs()
    {
        // Ticks once per scaled second. At 60 seconds the minute goes up by one, and past 59
        // minutes the clock wraps back to 00:00.
        while (true)
        {
            yield return new WaitForSeconds(1f);
            second++;
            if (second > 59)
            {
                second = 0;
                minute++;
                if (minute > 59)
                {
                    second = 0;
                    minute = 0;
                }
            }
        }
    }
    //UI进度条效果
    private void DistanceUI()
    {
        //设置当前距离
        currentDistanceNum = (int)(player.transform.position.z / 10);
        // Distance is world z divided by 10 and truncated, so z = 1234.5 gives 123. The bar shows
        // that as a fraction of the best distance; Image.fillAmount clamps to 0..1, so beating the
        // record shows a full bar.
        minuteImage.fillAmount = currentDistanceNum / (float)AllManage.PlayerMaxMinute;

        currentDistanceText.text = string.Empty + currentDistanceNum + "米";
        // After death sets a new record, this flag stops the redraw. The text then keeps the
        // previous best, which was drawn earlier in the same frame because Update calls DistanceUI
        // before DieUIShow.
        if (isUpdateMaxDistance)
        {
            MaxMinuteText.text = string.Empty + AllManage.PlayerMaxMinute + "米";
        }
    }
    //获取玩家米数
    private void SetPlayerMinute()
    {
        currentMinuteNum = player.GetComponent<MyPlayer>().playerMinute;
        currenPlayerMinureText.text = string.Empty + currentMinuteNum;
    }
    //游戏结束弹出死亡界面
    private void DieUIShow()
    {
        // Polled every frame. Once MyPlayer raises isShowDieUI, this whole block repeats each
        // frame, so each one-time action is guarded by a flag or by a condition that becomes false
        // after it runs.
        if (player.GetComponent<MyPlayer>().isShowDieUI == true)
        {
            //弹出死亡界面礼包
            if (isShowGG == true)
            {
                isShowGG = false;

                // The gift panel is considered only when AllManage.CLID is 3 or 4, and with 4 the
                // elapsed-time check below is bypassed.
                if (AllManage.CLID == 3 || AllManage.CLID == 4)
                {
                    int randomNum = UnityEngine.Random.Range(1, 3);
                    randomNum = 2;
                    if (randomNum == 2)
                    {
                        // Builds an approximate seconds count from a fixed base year, treating
                        // every month as 30 days and every year as 12 such months. The same sum is
                        // stored in AllManage.Time30_2 whenever the panel shows.
                        int years = DateTime.Now.Year - 2010;
                        int yearSeconds = years * 12 * 30 * 24 * 60 * 60;

                        int restSeconds = DateTime.Now.Month * 30 * 24 * 60 * 60 + DateTime.Now.Day * 24 * 60 * 60 + DateTime.Now.Hour * 60 * 60 + DateTime.Now.Minute * 60 + DateTime.Now.Second;

                        int timeGap = yearSeconds + restSeconds - AllManage.Time30_2;



                        // The panel shows when at least 30 of these approximate seconds have
                        // passed since it last showed.
                        if (timeGap >= 30 || AllManage.CLID == 4)
                        {
                            print("时间差为：" + timeGap);
                            AllManage.Time30_2 = yearSeconds + restSeconds;
                            LiBaoManage._instance.ShowLiBao(LiBaoType.LIBAO2);
                        }
                        else
                        {
                            print("弹出的时间不够，时间差为：" + timeGap);
                        }
                    }
                    else
                    {
                        print("随机数为：" + randomNum);
                    }
                }
                else
                {
                    print("是策略二，这个界面不弹出礼包！");
                }
            }

            // Writes the new best once, because after the assignment currentDistanceNum no longer
            // exceeds it on later frames.
            if (currentDistanceNum > AllManage.PlayerMaxMinute)
            {
                isUpdateMaxDistance = false;
                AllManage.PlayerMaxMinute = currentDistanceNum;
                StartManage._instance.SaveJson();
            }
            //比较过去距离和现在的距离
            if (isPlayAudio == true)
            {
                // Compares against the best from the start of the run, since the block above may
                // already have raised AllManage.PlayerMaxMinute to this distance.
                if (currentDistanceNum > priprMaxdir)
                {
                    // Clearing the flag first means the clip is chosen and started only once, not
                    // on every frame after death.
                    isPlayAudio = false;
                    audioSource.Pause();
                    audioSource.clip = gameSuccessAudio;
                    audioSource.Play();
                    audioSource.loop = false;
                    //出现亮光图
                    ShowShineImage();
                }
                else
                {
                    isPlayAudio = false;
                    audioSource.Pause();
                    audioSource.clip = gameOverAudio;
                    audioSource.Play();
                    audioSource.loop = false;
                }
            }
            // The final clock, minute count, gold and distance are copied from the HUD texts into
            // the death screen.
            ovreTimetext1.text = Timetext1.text;
            overTimetext2.text = Timetext2.text;
            overTimetext3.text = Timetext3.text;
            overTimetext4.text = Timetext4.text;
            if (currenPlayerMinureText.text != null)
            {
                overGetMinuteText.text = currenPlayerMinureText.text;
            }
            else
            {
                overGetMinuteText.text = "null";
            }
            overGetGoldCountText.text = GoldText.text;
            overDistanceText.text = currentDistanceText.text;

            // Stores a minute count of the death moment.
            AllManage.TimeValue = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute);
            DieUI.gameObject.SetActive(true);
            //暂停玩家移动
            player.GetComponent<MyPlayer>().MoveSpeed = 0;
            // The timer stops here, so the clock copied above stays at the moment of death.
            StopCoroutine("TimeJs");
        }
    }

    //死亡界面继续按钮
    public void OnDieUIContinueButton()
    {
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        StartManage._instance.SaveJson();
        // Inserts the distance before the first entry it equals or exceeds, shifting lower entries
        // down one slot and dropping the last one. Example: with [50, 30, 20, 0, ...] and 25, the
        // loop stops at i = 2; the inner loop copies 20 into slot 3, then writes 25 into slot 2,
        // giving [50, 30, 25, 20, 0, ...].
        for (int i = 0; i < AllManage.RanKing10Array.Length; i++)
        {
            if (currentDistanceNum >= AllManage.RanKing10Array[i])
            {
                for (int j = AllManage.RanKing10Array.Length - 1; j > 0; j--)
                {
                    // Zero slots count as empty and are not copied down.
                    if (AllManage.RanKing10Array[j - 1] != 0)
                    {
                        AllManage.RanKing10Array[j] = AllManage.RanKing10Array[j - 1];
                    }
                    // When the shift reaches the insert position, or the insert position is the
                    // last slot, the new distance is written in and the ranking is marked for a name.
                    if ((j - 1) == i || j == i)
                    {
                        // AllManage.I records which slot received the new distance.
                        AllManage.I = i;
                        AllManage.RanKing10Array[i] = currentDistanceNum;
                        isUqdateRanking = true;
                        AllManage.IsUpdateRanking = true;
                        StartManage._instance.SaveJson();
                        break;
                    }
                }
                break;
            }
            else
            {
                // If no entry is matched, IsUpdateRanking stays false and the code below goes
                // straight to scene 2.
                AllManage.IsUpdateRanking = false;
            }
        }
        //弹出输入名字的界面
        if (isUqdateRanking == true)
        {
            // The field is cleared so OnInputOKButton sees empty text unless the player types a
            // name.
            inputField.text = null;
            inputNameUI.SetActive(true);
        }
        else
        {
            StartManage._instance.SaveJson();
            //进入排行界面
            SceneManager.LoadScene(2);
        }
    }

    //死亡界面再来一局界面
    public void OnDieUIPlayButton()
    {
        StartManage._instance.SaveJson();
        GameObject temp = Instantiate(buttonAudio);
        Destroy(temp, 1f);
        SceneManager.LoadScene(0);
    }
    //亮图出现
    private void ShowShineImage()
    {
        shineImage.gameObject.SetActive(true);
    }

    //检查输入名字按钮的监听
    public void OnInputOKButton()
    {
        StartManage._instance.SaveJson();
        // An empty name is replaced by a fixed default name before the ranking scene loads.
        if (inputField.text == string.Empty)
        {
            AllManage.PlayerName = "无名大神";
            SceneManager.LoadScene(2);
        }
        else
        {
            AllManage.PlayerName = inputField.text;
            SceneManager.LoadScene(2);
        }
    }
}
