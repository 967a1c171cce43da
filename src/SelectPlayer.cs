/*
 * Runs a character-selection screen. The camera slides along a row of models, and a forward
 * raycast from the main camera picks whichever model it points at. That model's stats, badge
 * progress and lock state are copied into CurrentPlayerModel and shown in the UI. Start syncs each
 * model's unlock flag, level, speed and upgrade cost with the static AllManage collections: on
 * first entry it pushes the inspector values, and afterwards it pulls the stored ones. Update
 * handles dragging, eases the camera toward endpos, then refreshes the selection and the hint
 * buttons every frame. Buying, badge or gift unlocks and both upgrade paths change the list entry
 * and AllManage, then call StartManage._instance.SaveJson().
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class SelectPlayer : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake; it refers to whichever SelectPlayer woke last.
    /// </summary>
    public static SelectPlayer _instance;
    /// <summary>
    /// Models in left-to-right order. Start takes the last entry's position as the camera's right
    /// limit, and the arrow buttons step by index, so list order must match the models' order along
    /// x.
    /// </summary>
    public List<PlayerModel> PlayerPrefabsList = new List<PlayerModel>();

    public GameObject BadgeSlider;
    /// <summary>
    /// Gates the arrow buttons. It is cleared when a button starts a move or a drag begins, and set
    /// again in Update once the camera has reached endpos exactly.
    /// </summary>
    bool isClick = true;
    /// <summary>
    /// Units per second for the MoveTowards glide; at 60 fps the camera covers about 0.17 units per
    /// frame.
    /// </summary>
    float Speed = 10f;
    public Text GoldText;
    public Button BuyReturnButton;
    public GameObject BuyPlane;
    public Text BuyText;
    public Button BuyButton;
    public Text BuyButtonText;
    public Image Forbidden;
    Camera MainCamera;
    GameObject buttonAudio;
    /// <summary>
    /// Holds the dictionary key found by the last unlock lookup; OnBuyPlayer, BadgeDebLocking and
    /// LiBaoDebLocking all share it.
    /// </summary>
    string Key;
    public GameObject upAudio;
    /// <summary>
    /// Filled by Update from the ray hit: Model is the hit object and the other fields are copied
    /// from the list entry with that Model. The buttons, upgrades and hints work from this copy and
    /// find the matching list entry by comparing Model.
    /// </summary>
    public PlayerModel CurrentPlayerModel;
    GameObject noxt;
    /// <summary>
    /// Last raycast result. The arrow buttons compare its object against the first and last models
    /// to stop at the ends.
    /// </summary>
    RaycastHit hit;
    private void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Runs before the sync loops below, so stored badge counts, and stored unlock flags once
        // the dictionary is full, are applied first.
        UpdatePlayerMsg();
        //鏡頭最終位置
        eventual = PlayerPrefabsList[PlayerPrefabsList.Count - 1].Model.transform.position;
        MainCamera = Camera.main;
        // Starting endpos at the camera's own position keeps Update from moving the camera before
        // any input.
        endpos = MainCamera.transform.position;
        //加載按鈕音效
        buttonAudio = Resources.Load("ButtonAudioObj") as GameObject;
        // On the first visit, each model's unlock flag goes into the dictionary keyed by badge
        // sprite name; later visits read the flags back. The test is on counts: with 3 models and
        // an empty dictionary, entries are added for i = 0, 1 and 2, after which Count is 3 and
        // later loads take the else branch.
        for (int i = 0; i < PlayerPrefabsList.Count; i++)
        {
            // Each model gets a disabled rotator; PlayerPrefabRotate later enables only the
            // current one.
            PlayerPrefabsList[i].Model.AddComponent<PlayerRotate>().enabled = false;
            //賦值全局變量，播放物體是否啟用
            if (AllManage.PlayerModelIsUsing.Count < PlayerPrefabsList.Count)
            {
                // Models are keyed by badge sprite name, so two models sharing a name would share
                // one unlock flag.
                AllManage.PlayerModelIsUsing.Add(PlayerPrefabsList[i].BadgeImage.name, PlayerPrefabsList[i].isUsable);
            }
            else
            {
                PlayerPrefabsList[i].isUsable = AllManage.PlayerModelIsUsing[PlayerPrefabsList[i].BadgeImage.name];
            }
        }
        // The stat lists match PlayerPrefabsList by index, not by name. Reordering the list after
        // the first save would pair each model with another model's stored level, speed and cost.
        for (int j = 0; j < PlayerPrefabsList.Count; j++)
        {
            if (AllManage.lVInfoList.Count < PlayerPrefabsList.Count)
            {
                AllManage.lVInfoList.Add(PlayerPrefabsList[j].Lv);
                AllManage.speedInfoList.Add(PlayerPrefabsList[j].speed);
                AllManage.showSpeedInfoList.Add(PlayerPrefabsList[j].showSpeed);
                AllManage.upGoldInfoList.Add(PlayerPrefabsList[j].upgradeGold);
            }
            else
            {
                PlayerPrefabsList[j].speed = AllManage.speedInfoList[j];
                PlayerPrefabsList[j].showSpeed = AllManage.showSpeedInfoList[j];
                PlayerPrefabsList[j].upgradeGold = AllManage.upGoldInfoList[j];
                PlayerPrefabsList[j].Lv = AllManage.lVInfoList[j];
            }

        }
        // On first entry the inspector defaults for the gold-upgrade cost and bonus are stored. On
        // later entries the stored values replace those defaults and fill the three labels.
        if (AllManage.goldSystemUpGold == 0)//代表第一次进来
        {
            AllManage.goldSystemUpGold = goldUpGold;
            AllManage.goldUpValue = goldUpValue;
            StartManage._instance.SaveJson();
        }
        else
        {
            upGoldSystemGoldText.text = AllManage.goldSystemUpGold + "金币";
            upGoldSystemLvText.text = "等级:" + AllManage.GoldUpSystemLv;
            upGoldSystemValueText.text = AllManage.goldUpValue + "%";
            goldUpGold = AllManage.goldSystemUpGold;
            goldUpValue = AllManage.goldUpValue;


        }


    }
    // Update is called once per frame
    void Update()
    {

        //事件封装
        OnSlideSelectPlayer(0.12f);

        // During a drag the pointer moves the camera directly, so the glide toward endpos is
        // suspended.
        if (!isSlide)
        {
            //鏡頭左右更換事件
            MainCamera.transform.position = Vector3.MoveTowards(MainCamera.transform.position, endpos, Speed * Time.deltaTime);
        }
        // MoveTowards lands exactly on the target once it is within one step, so this equality
        // does become true, and that is what re-enables the arrow buttons.
        if (MainCamera.transform.position == endpos)
        {
            isClick = true;
        }

        //射线投射
        Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward * 10);
        // Ray normalises its direction, so the *10 has no effect on reach and the cast is
        // unlimited in distance. Only frames with a hit refresh the selection; with no hit the
        // previous model and labels stay.
        if (Physics.Raycast(ray, out hit))
        {
            //獲取當前人物
            CurrentPlayerModel.Model = hit.transform.gameObject;
            AllManage.SelectPlayerModelName = CurrentPlayerModel.Model.name;
            for (int i = 0; i < PlayerPrefabsList.Count; i++)
            {
                //賦值當前人物信息
                if (CurrentPlayerModel.Model == PlayerPrefabsList[i].Model)
                {
                    CurrentPlayerModel.Price = PlayerPrefabsList[i].Price;
                    CurrentPlayerModel.BadgeImage = PlayerPrefabsList[i].BadgeImage;
                    CurrentPlayerModel.BadgeCount = PlayerPrefabsList[i].BadgeCount;
                    CurrentPlayerModel.isUsable = PlayerPrefabsList[i].isUsable;
                    CurrentPlayerModel.GetBadgeCount = PlayerPrefabsList[i].GetBadgeCount;
                    CurrentPlayerModel.showSpeed = PlayerPrefabsList[i].showSpeed;
                    CurrentPlayerModel.speed = PlayerPrefabsList[i].speed;
                    CurrentPlayerModel.Lv = PlayerPrefabsList[i].Lv;
                    CurrentPlayerModel.upgradeGold = PlayerPrefabsList[i].upgradeGold;
                    break;
                }
            }

            // Publishes the selected model's speed to AllManage on every frame with a hit.
            AllManage.selectPalyerSpeed = CurrentPlayerModel.speed;
            upBadge.sprite = CurrentPlayerModel.BadgeImage;
            lvText.text = "等级:" + CurrentPlayerModel.Lv;
            speedText.text = CurrentPlayerModel.showSpeed + "滑力";
            upgoldText.text = CurrentPlayerModel.upgradeGold + "金币";
            // Buy and BadgeDebLocking run on every frame with a hit, so a model whose collected
            // badges reach the requirement unlocks and saves as soon as the camera points at it.
            Buy();
            BadgeDebLocking();
            // Level 30 is the character cap, used here, in OnUpgradeButton and in HintUp; the
            // label switches to the max-level prefix.
            if (CurrentPlayerModel.Lv >= 30)
            {
                lvText.text = "满级:" + CurrentPlayerModel.Lv;
            }
            // 200 is the gold-upgrade cap, matching OnUpgradeGoldSystemButton and HintUp.
            if (AllManage.GoldUpSystemLv >= 200)
            {
                upGoldSystemLvText.text = "满级:" + AllManage.GoldUpSystemLv;
            }
            // Minutes since the year 1, so gaps across a month or year end come out right.
            AllManage.TimeValue = (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMinute);

        }
        Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.forward * 10, Color.red);

        // Runs every frame, so the hints and button states follow gold changes at once.
        HintUp();



    }

    //判断滑动事件封装
    private void OnSlideSelectPlayer(float slideSpeed)
    {
        //电脑端滑动事件
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Only the Windows standalone player takes mouse drags. In the editor and other
            // desktop builds neither branch runs, so only the arrow buttons move the camera.
            if (Input.GetMouseButton(0))
            {
                // Drags that start over UI are ignored, so buttons still receive their clicks.
                if (!EventSystem.current.IsPointerOverGameObject())
                {
                    isClick = false;
                    // The clamp runs before this frame's move, so the limit takes effect from the
                    // next held frame.
                    ISBeyondBoundary();
                    float move = Input.GetAxis("Mouse X");
                    if (move != 0)
                    {
                        isSlide = true;
                    }
                    // The camera moves opposite to the pointer: with move = 5 and slideSpeed 0.12,
                    // x drops by 0.6.
                    MainCamera.transform.position = new Vector3(MainCamera.transform.position.x - move * slideSpeed, MainCamera.transform.position.y, MainCamera.transform.position.z);
                    if (isSlide)
                    {
                        // endpos tracks the currently hit model, so on release the camera glides
                        // to centre on whichever model the ray last hit.
                        endpos = new Vector3(CurrentPlayerModel.Model.transform.position.x, MainCamera.transform.position.y, MainCamera.transform.position.z);
                    }
                }
                else
                {

                }

            }
            // Releasing ends the drag and lets Update resume the glide.
            if (Input.GetMouseButtonUp(0))
            {
                isSlide = false;
            }
        }
        //ios或者是安卓端
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // Only a single moving finger drags; two-finger or stationary touches leave the camera
            // alone.
            if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Moved)
            {

                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    isClick = false;
                    ISBeyondBoundary();
                    float move = Input.GetAxis("Mouse X");
                    if (move != 0)
                    {
                        isSlide = true;
                    }
                    MainCamera.transform.position = new Vector3(MainCamera.transform.position.x - move * slideSpeed, MainCamera.transform.position.y, MainCamera.transform.position.z);
                    if (isSlide)
                    {
                        endpos = new Vector3(CurrentPlayerModel.Model.transform.position.x, MainCamera.transform.position.y, MainCamera.transform.position.z);
                    }
                }
                else
                {

                }

            }
            // isSlide clears only when every finger lifts, so a resting finger still suspends the
            // glide.
            if (Input.touchCount == 0)
            {
                isSlide = false;
            }

        }

        // Refreshed every frame so the rotator follows whichever model the ray hit.
        PlayerPrefabRotate();
    }
    /// <summary>
    /// Clamps camera x to the range 0 to eventual.x. With the last model at x = 12, a camera at
    /// 13.4 is pulled back to 12 and one at -0.5 goes to 0. The left limit is a fixed 0, not the
    /// first model's x.
    /// </summary>
    private void ISBeyondBoundary()
    {
        //超出左边边界
        if (MainCamera.transform.position.x < 0)
        {
            MainCamera.transform.position = new Vector3(0, MainCamera.transform.position.y, MainCamera.transform.position.z);
        }
        //超出右边边界
        if (MainCamera.transform.position.x > eventual.x)
        {
            MainCamera.transform.position = new Vector3(eventual.x, MainCamera.transform.position.y, MainCamera.transform.position.z);
        }
    }


    ///点击左边按钮
    public void OnClickLeftButton()
    {
        // The click sound plays even when the move is refused; the clone is destroyed after one
        // second.
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        if (isClick)
        {
            // The end check uses the last ray hit. When that hit is the first model, the method
            // returns before stepping to i - 1.
            if (PlayerPrefabsList[0].Model == hit.transform.gameObject)
            {
                return;
            }
            // Blocks further arrow clicks until Update sees the camera arrive at endpos.
            isClick = false;
            for (int i = 0; i < PlayerPrefabsList.Count; i++)
            {
                if (CurrentPlayerModel.Model == PlayerPrefabsList[i].Model)
                {
                    // Only Model changes here; the other fields are copied in Update once the ray
                    // reaches the new model.
                    CurrentPlayerModel.Model = PlayerPrefabsList[i - 1].Model;
                    break;
                }
            }
            //切换模型覆盖前一个
            endpos = new Vector3(CurrentPlayerModel.Model.transform.position.x, MainCamera.transform.position.y, MainCamera.transform.position.z);
        }
        // Sits outside the isClick check, so it runs even when the click is ignored.
        PlayerPrefabRotate();

    }
    ///点击右边按钮
    public void OnClickRightButton()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        if (isClick)
        {
            // Mirrors the left button: the method returns when the ray is already on the last
            // model, before stepping to i + 1.
            if (PlayerPrefabsList[PlayerPrefabsList.Count - 1].Model == hit.transform.gameObject)
            {
                return;
            }
            isClick = false;
            for (int i = 0; i < PlayerPrefabsList.Count; i++)
            {
                if (CurrentPlayerModel.Model == PlayerPrefabsList[i].Model)
                {
                    CurrentPlayerModel.Model = PlayerPrefabsList[i + 1].Model;
                    break;
                }
            }
            endpos = new Vector3(CurrentPlayerModel.Model.transform.position.x, MainCamera.transform.position.y, MainCamera.transform.position.z);
        }
        PlayerPrefabRotate();
    }
    //解锁人物
    private void Buy()
    {

        // Locked models show the forbidden overlay, the buy button and badge progress. For
        // example, 3 of 5 badges fills the bar to 0.6 and reads "3/5".
        if (!CurrentPlayerModel.isUsable)
        {
            Forbidden.gameObject.SetActive(true);
            BuyButton.gameObject.SetActive(true);
            BadgeSlider.transform.Find("BadgeImage").GetComponent<Image>().sprite = CurrentPlayerModel.BadgeImage;
            // The float cast avoids integer division, which would keep the bar empty until the
            // count was complete.
            BadgeSlider.transform.Find("BadgeSlider").transform.Find("BadgeImage").GetComponent<Image>().fillAmount = (float)CurrentPlayerModel.GetBadgeCount / CurrentPlayerModel.BadgeCount;
            BadgeSlider.transform.Find("BadgeSlider").transform.Find("BadgeText").GetComponent<Text>().text = CurrentPlayerModel.GetBadgeCount + "/" + CurrentPlayerModel.BadgeCount;
            BuyButtonText.text = CurrentPlayerModel.Price + "";
            BadgeSlider.gameObject.SetActive(true);
        }
        else
        {
            Forbidden.gameObject.SetActive(false);
            BuyButton.gameObject.SetActive(false);
            BadgeSlider.gameObject.SetActive(false);
        }

    }
    ///购买人物事件
    public void OnBuyPlayer()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        // The >= test means a price equal to the balance is affordable and leaves 0 gold.
        if (AllManage.PlayerGold >= CurrentPlayerModel.Price)
        {
            AllManage.PlayerGold -= CurrentPlayerModel.Price;
            GoldText.text = AllManage.PlayerGold + "";
            BuyText.text = "恭喜您解锁成功！";
            print("ddddddddddd" + BuyText.text);
            WXtsText.text = "";
            for (int i = 0; i < PlayerPrefabsList.Count; i++)
            {
                if (CurrentPlayerModel.Model == PlayerPrefabsList[i].Model)
                {
                    PlayerPrefabsList[i].isUsable = true;
                    // Finds the dictionary key equal to this model's badge name and keeps it in
                    // Key for the write below.
                    foreach (var item in AllManage.PlayerModelIsUsing)
                    {
                        if (item.Key.Equals(PlayerPrefabsList[i].BadgeImage.name))
                        {
                            Key = item.Key;
                            break;
                        }
                    }
                    AllManage.PlayerModelIsUsing[Key] = PlayerPrefabsList[i].isUsable;
                    break;
                }
            }
            // Saves only on success; the result panel opens below in both branches.
            StartManage._instance.SaveJson();

        }
        else
        {
            //提示金币不足，弹出充值页面
            BuyText.text = "金币不足！";
            WXtsText.text = "温馨提示";
            print("金币不足的情况下显示礼包2，土豪礼包");
            // With too little gold, the LIBAO2 gift offer opens alongside the message panel.
            LiBaoManage._instance.ShowLiBao(LiBaoType.LIBAO2);
        }


        BuyPlane.SetActive(true);
    }

    /// <summary>
    /// Closes the purchase result panel; On_ChouZhi also calls it.
    /// </summary>
    public void OnBuyReturnButton()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        BuyPlane.SetActive(false);
    }


    /// <summary>
    /// Enables PlayerRotate only on the entry whose Model equals the current one and disables it on
    /// every other. It relies on Start having added the component to each model.
    /// </summary>
    private void PlayerPrefabRotate()
    {
        for (int i = 0; i < PlayerPrefabsList.Count; i++)
        {
            if (CurrentPlayerModel.Model == PlayerPrefabsList[i].Model)
            {
                PlayerPrefabsList[i].Model.transform.GetComponent<PlayerRotate>().enabled = true;
            }
            else
            {
                PlayerPrefabsList[i].Model.transform.GetComponent<PlayerRotate>().enabled = false;
            }
        }
    }

    ///判断deb是否满足解锁条件
    private void BadgeDebLocking()
    {
        // Once collected badges reach the requirement, the model unlocks, its list badge count
        // resets to 0, and the state is saved. After the reset, the copy made on later frames
        // fails this test while BadgeCount is above 0, so the save is not repeated.
        if (CurrentPlayerModel.GetBadgeCount >= CurrentPlayerModel.BadgeCount)
        {
            for (int i = 0; i < PlayerPrefabsList.Count; i++)
            {
                if (CurrentPlayerModel.Model == PlayerPrefabsList[i].Model)
                {
                    PlayerPrefabsList[i].isUsable = true;
                    PlayerPrefabsList[i].GetBadgeCount = 0;
                    foreach (var item in AllManage.PlayerModelIsUsing)
                    {
                        if (item.Key.Equals(PlayerPrefabsList[i].BadgeImage.name))
                        {
                            Key = item.Key;
                            break;
                        }
                    }
                    AllManage.PlayerModelIsUsing[Key] = PlayerPrefabsList[i].isUsable;
                }
            }
            StartManage._instance.SaveJson();
        }
    }
    /// <summary>
    /// 礼包解锁方法
    /// </summary>
    public void LiBaoDebLocking(int PlayerID)
    {
        // PlayerID is a position in PlayerPrefabsList, not a name. An ID outside 0..Count-1
        // unlocks nothing, but the save below still runs.
        for (int i = 0; i < PlayerPrefabsList.Count; i++)
        {
            if (PlayerID == i)
            {
                PlayerPrefabsList[i].isUsable = true;
                PlayerPrefabsList[i].GetBadgeCount = 0;
                foreach (var item in AllManage.PlayerModelIsUsing)
                {
                    if (item.Key.Equals(PlayerPrefabsList[i].BadgeImage.name))
                    {
                        Key = item.Key;
                        break;
                    }
                }
                AllManage.PlayerModelIsUsing[Key] = PlayerPrefabsList[i].isUsable;
            }
        }
        StartManage._instance.SaveJson();
    }


    //刷新玩家信息
    public void UpdatePlayerMsg()
    {
        //显示玩家金币数量
        try
        {
            // The try keeps a missing GoldText from stopping the badge and flag refresh below.
            if (GoldText.text != null)
                GoldText.text = AllManage.PlayerGold + "";
        }
        catch
        {
            print("不更新显示");
        }

        // Stored badge counts are matched to models by badge sprite name; models with no stored
        // entry keep their current counts.
        foreach (var item in AllManage.PlyaerBadgeCountList)
        {
            for (int i = 0; i < PlayerPrefabsList.Count; i++)
            {
                if (PlayerPrefabsList[i].BadgeImage.name.Equals(item.Key))
                {
                    PlayerPrefabsList[i].GetBadgeCount = item.Value;
                    break;
                }
            }
        }

        // Flags are read back only when the dictionary holds at least one entry per model, which
        // Start's first pass ensures.
        if (AllManage.PlayerModelIsUsing.Count >= PlayerPrefabsList.Count)
        {
            foreach (var item in AllManage.PlayerModelIsUsing)
            {
                for (int i = 0; i < PlayerPrefabsList.Count; i++)
                {
                    if (PlayerPrefabsList[i].BadgeImage.name.Equals(item.Key))
                    {
                        PlayerPrefabsList[i].isUsable = item.Value;
                        break;
                    }
                }
            }
        }
    }


    #region   升级人物
    //玩家升级显示平面
    public void OnPlayerUpgradePlaneShowToggle(bool ison)
    {

        // The sound plays only when the panel opens, not when it closes.
        if (ison)
        {
            GameObject audio = GameObject.Instantiate(buttonAudio);
            GameObject.Destroy(audio, 1);
            upPlayerPlane.SetActive(true);
        }
        else
        {
            upPlayerPlane.SetActive(false);
        }
    }

    ///金币升级显示界面
    public void OnGoldUpgradePlaneShowToggle(bool ison)
    {
        if (ison)
        {
            GameObject audio = GameObject.Instantiate(buttonAudio);
            GameObject.Destroy(audio, 1);
            upGoldPlane.SetActive(true);
        }
        else
        {
            upGoldPlane.SetActive(false);
        }
    }
    /// 玩家升级事件
    public void OnUpgradeButton()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        // Locked models cannot be upgraded; the click only plays the sound.
        if (CurrentPlayerModel.isUsable)
        {
            if (CurrentPlayerModel.Lv >= 30)
            {
                lvText.text = "满级:" + CurrentPlayerModel.Lv;
                Debug.Log("11");
                return;
            }
            if (AllManage.PlayerGold >= CurrentPlayerModel.upgradeGold)
            {
                AllManage.PlayerGold -= CurrentPlayerModel.upgradeGold;
                GoldText.text = AllManage.PlayerGold + "";
                for (int i = 0; i < PlayerPrefabsList.Count; i++)
                {
                    if (CurrentPlayerModel.Model == PlayerPrefabsList[i].Model)
                    {
                        // Each level adds 1 speed, 50 shown speed and 100 to the next cost. For
                        // example, level 5 costing 600 becomes level 6 costing 700, and the same
                        // index in the AllManage lists is updated to match.
                        PlayerPrefabsList[i].speed += 1;
                        PlayerPrefabsList[i].showSpeed += 50;
                        PlayerPrefabsList[i].upgradeGold += 100;
                        PlayerPrefabsList[i].Lv += 1;
                        AllManage.speedInfoList[i] = PlayerPrefabsList[i].speed;
                        AllManage.showSpeedInfoList[i] = PlayerPrefabsList[i].showSpeed;
                        AllManage.upGoldInfoList[i] = PlayerPrefabsList[i].upgradeGold;
                        AllManage.lVInfoList[i] = PlayerPrefabsList[i].Lv;
                        break;
                    }
                }
                // The loop changes the list entry, not CurrentPlayerModel, so these labels show
                // the values as they were copied; Update copies the new ones on the next frame
                // with a hit.
                lvText.text = "等级:" + CurrentPlayerModel.Lv;
                speedText.text = CurrentPlayerModel.showSpeed + "滑力";
                upgoldText.text = CurrentPlayerModel.upgradeGold + "金币";
                StartManage._instance.SaveJson();
            }
            else
            {
                return;
            }

        }

    }

    public void OnUpgradeGoldSystemButton()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        if (AllManage.GoldUpSystemLv >= 200)
        {
            upGoldSystemLvText.text = "满级:" + AllManage.GoldUpSystemLv;
            return;
        }
        if (AllManage.PlayerGold >= goldUpGold)
        {
            AllManage.PlayerGold -= goldUpGold;
            GoldText.text = AllManage.PlayerGold + "";

            // Each level adds 150 to the cost and 20 to the percentage bonus. From the defaults,
            // the first upgrade costs 100, after which the next costs 250 and the bonus reads
            // 120%.
            goldUpGold += 150;
            goldUpValue += 20;

            AllManage.goldSystemUpGold = goldUpGold;
            AllManage.goldUpValue = goldUpValue;
            AllManage.GoldUpSystemLv += 1;
            upGoldSystemGoldText.text = AllManage.goldSystemUpGold + "金币";
            upGoldSystemLvText.text = "等级:" + AllManage.GoldUpSystemLv;
            upGoldSystemValueText.text = AllManage.goldUpValue + "%";
            StartManage._instance.SaveJson();
        }
        else
        {
            return;
        }
    }

    private void HintUp()
    {
        // Upgrading is enabled only when the player has enough gold, the model is unlocked and it
        // is under level 30. Otherwise the gift-shop button appears only for unlocked models below
        // the cap, that is, when gold is what is missing.
        if (AllManage.PlayerGold >= CurrentPlayerModel.upgradeGold && CurrentPlayerModel.isUsable && CurrentPlayerModel.Lv < 30)
        {
            playerUpHint.gameObject.SetActive(true);
            UpPlayerButton.interactable = true;
            ShowLiBaoButton_UpPlayer.gameObject.SetActive(false);

        }
        else
        {
            playerUpHint.gameObject.SetActive(false);
            UpPlayerButton.interactable = false;
            if (CurrentPlayerModel.Lv >= 30 || !CurrentPlayerModel.isUsable)
            {
                ShowLiBaoButton_UpPlayer.gameObject.SetActive(false);
            }
            else
            {
                ShowLiBaoButton_UpPlayer.gameObject.SetActive(true);
            }
        }
        // Same pattern for the gold system, capped at level 200.
        if (AllManage.PlayerGold >= goldUpGold && AllManage.GoldUpSystemLv < 200)
        {
            goldUpHint.gameObject.SetActive(true);
            UpGoldButton.interactable = true;
            ShowLiBaoButton_UpGold.gameObject.SetActive(false);
        }
        else
        {
            goldUpHint.gameObject.SetActive(false);
            UpGoldButton.interactable = false;
            if (AllManage.GoldUpSystemLv >= 200)
            {
                ShowLiBaoButton_UpGold.gameObject.SetActive(false);
            }
            else
            {
                ShowLiBaoButton_UpGold.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 显示升级礼包商店
    /// </summary>
    public void OnShwoLiBao_Button()
    {
        print("金币不足的情况下显示礼包2，土豪包");
        // Opens the same LIBAO2 offer as a purchase that fails for lack of gold.
        LiBaoManage._instance.ShowLiBao(LiBaoType.LIBAO2);
    }
    #endregion
    #region  充值部分代码

    public Text speedText;
    //下面是升级界面徽章图像与等级文字
    public Image upBadge;
    public Text lvText;
    public Text upgoldText;
    public Text upGoldSystemGoldText;
    public Text upGoldSystemLvText;
    public Text upGoldSystemValueText;
    public GameObject upPlayerPlane;
    public GameObject upGoldPlane;
    public Image playerUpHint;
    public Image goldUpHint;
    public Button UpPlayerButton;
    public Button UpGoldButton;
    public Button ShowLiBaoButton_UpPlayer;
    public Button ShowLiBaoButton_UpGold;
    public Text WXtsText;
    /// <summary>
    /// Defaults used only on first entry; afterwards Start replaces both with the stored AllManage
    /// values.
    /// </summary>
    public int goldUpValue = 100;
    public int goldUpGold = 100;



    /// <summary>
    /// Opens the second recharge panel through ShortManage and closes the purchase result panel.
    /// </summary>
    public void On_ChouZhi()
    {
        ShortManage._instance.OnShortShowButton();
        OnBuyReturnButton();
    }

    #endregion

    #region 滑动相关代码

    //目标的位置
     Vector3 endpos;
     /// <summary>
     /// Only its x is used: it is the right clamp, taken from the last model in Start.
     /// </summary>
     Vector3 eventual;
     /// <summary>
     /// Set once a held drag reports nonzero horizontal movement and cleared on release; while
     /// true, Update skips the glide.
     /// </summary>
     private bool isSlide;

    #endregion
}
