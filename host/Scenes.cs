/*
 * Builds the three scenes as object trees in code. Each scene method creates named objects,
 * attaches the game's scripts and sets their public fields and button listeners, either directly
 * or, through Fill and the gift-pack loops, by reflection on field names. RegisterResources has to
 * run first. It resets the shared clip cache and registers the sound, effect and sprite resources,
 * including the badge sprites that Badge loads by path. Start, Run and Ranking each build one
 * scene. The only state they share across calls is the clips dictionary, so a scene rebuilt before
 * the next RegisterResources reuses its clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds what each scene's scripts look up, by the names the scripts use, with plain values.
/// Panels start hidden; a button is named after its field, or after the method it calls without "On".
/// Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every object in the scenes comes from here, so this is where parenting, placement and first
    /// activation are settled.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, bool active = true)
    {
        var go = new GameObject(name);
        // With no parent the object stays a root, and its localPosition is then its world
        // position.
        if (parent != null)
            go.transform.SetParent(parent.transform);
        // Set after parenting, so the position is an offset from the parent. The camera in Run
        // sits at (0, 5, -10) from CameraPoint and moves with it.
        go.transform.localPosition = position;
        // Deactivation comes before the caller adds any component. A hidden panel's behaviours are
        // therefore attached while it is already inactive, and they wait for it to be shown before
        // they wake.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Always hidden. Scripts show these panels themselves, and parts added to them later stay
    /// asleep until then.
    /// </summary>
    static GameObject Panel(GameObject parent, string name) => Obj(name, parent, active: false);

    /// <summary>
    /// The active flag lets a label start hidden, as the "+10" to "+100" point labels in Run do.
    /// </summary>
    static Text Txt(GameObject parent, string name, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(GameObject parent, string name, Sprite sprite = null, bool active = true)
    {
        var image = Obj(name, parent, active: active).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    /// <summary>
    /// Binding a method group such as manage.OnQuitButton fixes the target instance when the scene
    /// is built, so that instance has to exist already.
    /// </summary>
    static Button Btn(GameObject parent, string name, Action click)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        b.onClick.AddListener(click);
        return b;
    }

    static Toggle Tgl(GameObject parent, string name, bool on, Action<bool> changed)
    {
        var t = Obj(name, parent).AddComponent<Toggle>();
        t.isOn = on;
        t.onValueChanged.AddListener(changed);
        return t;
    }

    /// <summary>
    /// The collider is attached before the script, so the script joins an object that already has
    /// its box. The script is returned so callers can set its fields, as Run does with each rival's
    /// badge.
    /// </summary>
    static T Box<T>(GameObject go, Vector3 size, bool trigger = false, Vector3 center = default) where T : Component, new()
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return go.AddComponent<T>();
    }

    // Clips are assets, loaded once a launch: an event a script adds stays for the scene's later loads.
    static readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

    /// <summary>
    /// Clips are cached by object name, so two objects with the same name would share one clip. On
    /// a later call for a cached name, the length, startBool and event arguments are ignored.
    /// </summary>
    static void Animate(GameObject go, float length, string startBool, string eventName = null, float eventTime = 0)
    {
        if (!clips.TryGetValue(go.name, out var clip))
        {
            // A null startBool makes the clip play whenever the object is enabled. For dorrPanel
            // this gives a 2-second clip whose DoorAnimationEvent is sent 1 second after the panel
            // is shown.
            clips[go.name] = clip = new AnimationClip { name = go.name, length = length, startBool = startBool };
            if (eventName != null)
                clip.AddEvent(new AnimationEvent { functionName = eventName, time = eventTime });
        }
        // Each call adds a new Animator and controller, but a cached clip is shared with the
        // object's earlier builds.
        go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { clip } };
    }

    /// <summary>Fills the script's named Text, Image and GameObject fields with children of the parent named after them.</summary>
    static void Fill(object script, GameObject parent, string fields)
    {
        // Names are split on single spaces, so a double space yields an empty name. GetField then
        // finds no field, and the next line throws, as it does for any name that is not a public
        // field.
        foreach (var name in fields.Split(' '))
        {
            var f = script.GetType().GetField(name);
            // Text fields get a label showing "0", Image fields get a blank image, and any other
            // field gets a hidden panel. A field of another component type would make SetValue
            // throw.
            if (f.FieldType == typeof(Text))
                f.SetValue(script, Txt(parent, name, "0"));
            else if (f.FieldType == typeof(Image))
                f.SetValue(script, Img(parent, name));
            else
                f.SetValue(script, Panel(parent, name));
        }
    }

    /// <summary>
    /// Both trail points are unplaced children and sit at the parent's position.
    /// </summary>
    static void Trails(GameObject go)
    {
        Obj("rendererPoint_left", go).AddComponent<TrailRenderer>();
        Obj("rendererPoint_right", go).AddComponent<TrailRenderer>();
    }

    /// <summary>
    /// i must be 0 to 4, the five badge paths that RegisterResources registers.
    /// </summary>
    static Sprite Badge(int i) => Resources.Load<Sprite>("Badge/Badge" + i);

    public static void RegisterResources()
    {
        // Clips built before this point are dropped, so the next Animate for each name builds a
        // fresh clip holding only the event set here.
        clips.Clear();
        // Each sound is a prefab holding a single AudioSource, registered under its own name.
        foreach (var name in new[] { "ButtonAudioObj", "ErrorAudio", "LaohujiAudio", "AddMinuteAudio", "GoldAudioPlay", "Tree" })
        {
            var sound = Engine.Prefab(new GameObject(name));
            sound.AddComponent<AudioSource>();
            Resources.Register(name, sound);
        }
        // The coin pickup: it faces a random way and clears itself once its sparks have played.
        var gold = Engine.Prefab(new GameObject("GoldEffect"));
        gold.AddComponent<CFX_Demo_RandomDir>();
        gold.AddComponent<CFX_ShurikenThreadFix>();
        gold.AddComponent<CFX_AutodestructWhenNoChildren>();
        var sparks = Obj("Sparks", gold);
        // The sparks run for half a second, after which the stub ParticleSystem reports them as no
        // longer alive.
        sparks.AddComponent<ParticleSystem>().duration = 0.5f;
        sparks.AddComponent<CFX_AutoDestructShuriken>();
        Resources.Register("GoldEffect", gold);
        // A rival's smoke trail, turning as it drifts.
        var smoke = Engine.Prefab(new GameObject("SmokePoint"));
        smoke.AddComponent<CFX_ShurikenThreadFix>();
        smoke.AddComponent<CFX2_AutoRotate>();
        Obj("Smoke", smoke).AddComponent<ParticleSystem>().duration = 10;
        Resources.Register("SmokePoint", smoke);
        // The sprite name drops any folder. "Badge/Badge3" gives "Badge3", and for "Gold"
        // LastIndexOf returns -1, so Substring starts at 0 and keeps the whole string.
        foreach (var path in new[] { "Gold", "10", "25", "50", "Badge/Badge0", "Badge/Badge1", "Badge/Badge2", "Badge/Badge3", "Badge/Badge4" })
            Resources.Register(path, new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) });
    }

    /// <summary>Scene 0: start screen, character select, top-up, gift packs and gacha.</summary>
    public static void Start()
    {
        var manageObj = Obj("StartManage");
        var manage = manageObj.AddComponent<StartManage>();
        manageObj.AddComponent<AudioSource>();
        var startUI = Obj("StartUI");

        manage.dorrPanel = Panel(manageObj, "dorrPanel");
        // The door panel's script gets the start menu object so it can work on that menu.
        manage.dorrPanel.AddComponent<StartBuutonEvent>().startUI = startUI;
        Animate(manage.dorrPanel, 2, null, "DoorAnimationEvent", 1);

        manage.quitPanel = Panel(manageObj, "quitPanel");
        Txt(manage.quitPanel, "quitText", "退出游戏？");
        Btn(manage.quitPanel, "QuitButton", manage.OnQuitButton);
        Btn(manage.quitPanel, "QuitColseButton", manage.OnQuitColseButton);

        manage.awardPanel = Panel(manageObj, "awardPanel");
        manage.awardMessage = Txt(manage.awardPanel, "awardMessage");
        manage.awardGoldCountText = Txt(manage.awardPanel, "awardGoldCountText");
        Btn(manage.awardPanel, "ReceiveAwardButton", manage.ReceiveAwardButton);
        manage.awardBG = Obj("awardBG", manage.awardPanel);
        // This clip starts only when a script sets the bool "isPlay" to true. It does not start
        // when the object is enabled.
        Animate(manage.awardBG, 1, "isPlay");
        var award = manage.awardBG.AddComponent<OffBgAnimtor>();
        award.awadrPlane = manage.awardPanel;
        award.dyImage1 = Panel(manageObj, "dyImage1");
        Txt(award.dyImage1, "dyText", "点击屏幕以关闭奖励");

        manage.Sp_Panel = Panel(manageObj, "Sp_Panel");
        var sp = manage.Sp_Panel.AddComponent<Sp>();
        sp.startManage = manage;
        Txt(manage.Sp_Panel, "SpText", "闪屏");
        Btn(manage.Sp_Panel, "ColseSp", sp.ColseSp);

        // The gacha panel is a hidden root. The NiuDan button below shows it, and its contents are
        // added further down while it is still hidden.
        var niuDanPanel = Obj("NiuDanPanel", active: false);
        Btn(startUI, "ShowDorrAnimation", manage.OnShowDorrAnimation);
        Btn(startUI, "StartRanKingButton", manage.OnStartRanKingButton);
        Btn(startUI, "QuitGameButton", manage.OnQuitGameButton);
        // A lambda is used because the ShortManage component is only created further down. The
        // instance is looked up when the button is clicked, not when the scene is built.
        Btn(startUI, "StartShortShowButton", () => ShortManage._instance.OnStartShortShowButton());
        Btn(startUI, "NiuDan", () => niuDanPanel.SetActive(true));

        // Character select: five characters in a row, the camera facing them from z = -10.
        var selectObj = Obj("SelectPlayer");
        var select = selectObj.AddComponent<SelectPlayer>();
        select.CurrentPlayerModel = new PlayerModel();
        // The models are spaced 5 apart on x. Skier 3, for example, sits at x = 15, costs 3000,
        // has speed 38 and showSpeed 250. Only skier 0 starts usable, and its price is 0.
        for (int i = 0; i < 5; i++)
        {
            var model = Obj("Skier" + i, position: new Vector3(5 * i, 0, 0));
            // Each model gets a 2 by 4 by 2 box that Physics.Raycast can hit.
            model.AddComponent<BoxCollider>().size = new Vector3(2, 4, 2);
            select.PlayerPrefabsList.Add(new PlayerModel { Model = model, Price = 1000 * i, BadgeImage = Badge(i), BadgeCount = 10, isUsable = i == 0, speed = 35 + i, showSpeed = 100 + 50 * i, upgradeGold = 200 });
        }
        var camera = Obj("Main Camera", position: new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Forbidden, and the panels that are filled later, must exist before lines below use them.
        Fill(select, selectObj, "GoldText Forbidden BadgeSlider BuyPlane upPlayerPlane upGoldPlane");
        Img(select.BadgeSlider, "BadgeImage");
        // The slider has two BadgeImage images: one directly under the BadgeSlider panel and one
        // under its nested BadgeSlider child, next to BadgeText.
        var slider = Obj("BadgeSlider", select.BadgeSlider);
        Img(slider, "BadgeImage");
        Txt(slider, "BadgeText");
        select.BuyButton = Btn(selectObj, "BuyButton", select.OnBuyPlayer);
        // The label is created while the button is active; the button is hidden right after.
        select.BuyButtonText = Txt(select.BuyButton.gameObject, "BuyButtonText");
        select.BuyButton.gameObject.SetActive(false);
        select.Forbidden.gameObject.SetActive(false);
        Fill(select, select.BuyPlane, "BuyText WXtsText");
        select.BuyReturnButton = Btn(select.BuyPlane, "BuyReturnButton", select.OnBuyReturnButton);
        Btn(select.BuyPlane, "ChouZhi", select.On_ChouZhi);
        Btn(selectObj, "ClickLeftButton", select.OnClickLeftButton);
        Btn(selectObj, "ClickRightButton", select.OnClickRightButton);
        Tgl(selectObj, "PlayerUpgradePlaneShowToggle", false, select.OnPlayerUpgradePlaneShowToggle);
        Tgl(selectObj, "GoldUpgradePlaneShowToggle", false, select.OnGoldUpgradePlaneShowToggle);
        Fill(select, select.upPlayerPlane, "upBadge lvText speedText upgoldText playerUpHint");
        select.UpPlayerButton = Btn(select.upPlayerPlane, "UpPlayerButton", select.OnUpgradeButton);
        select.ShowLiBaoButton_UpPlayer = Btn(select.upPlayerPlane, "ShowLiBaoButton_UpPlayer", select.OnShwoLiBao_Button);
        Fill(select, select.upGoldPlane, "upGoldSystemGoldText upGoldSystemLvText upGoldSystemValueText goldUpHint");
        // These starting values replace the "0" that Fill wrote.
        select.upGoldSystemGoldText.text = "100金币";
        select.upGoldSystemLvText.text = "等级:0";
        select.upGoldSystemValueText.text = "100%";
        select.UpGoldButton = Btn(select.upGoldPlane, "UpGoldButton", select.OnUpgradeGoldSystemButton);
        select.ShowLiBaoButton_UpGold = Btn(select.upGoldPlane, "ShowLiBaoButton_UpGold", select.OnShwoLiBao_Button);
        // The award script and the select script share one gold label, so either one's write shows
        // there.
        award.showGoldText = select.GoldText;

        var seleObj = Obj("SeleManage");
        var sele = seleObj.AddComponent<SeleManage>();
        // The select manager reuses the same door panel and start menu objects instead of making
        // its own.
        sele.dorrPanel = manage.dorrPanel;
        sele.StartUI = startUI;
        Btn(seleObj, "Return", sele.OnReturn);
        Btn(seleObj, "StartGame", sele.OnStartGame);

        // Gift packs: six panels, pack 1 for 10000 gold at 10 and pack 2 for 30000 gold at 20.
        var liBaoCanvas = Obj("LiBaoCanvas", active: false);
        var liBao = liBaoCanvas.AddComponent<LiBaoManage>();
        manage.liBaoCanvas = liBaoCanvas;
        // The field names must match LiBaoManage's public fields exactly, or GetField returns null
        // and SetValue throws.
        foreach (var field in new[] { "CL2_liBao1", "CL2_liBao2", "CL3_liBao1", "CL3_liBao2", "CL4_liBao1", "CL4_liBao2" })
        {
            var panel = Panel(liBaoCanvas, field);
            typeof(LiBaoManage).GetField(field).SetValue(liBao, panel);
            // The text is chosen by suffix. Names ending in "1" get 10000 gold for 10, and those
            // ending in "2" get 30000 gold for 20.
            Txt(panel, field + "Text", field.EndsWith("1") ? "10000金币 10元" : "30000金币 20元");
            var x = Obj("X_Button", panel);
            // The close listener is bound to the X_Button component added to the same object
            // within the same expression.
            x.AddComponent<Button>().onClick.AddListener(x.AddComponent<X_Button>().OnClose_LiBaoUI);
            // All six buy buttons call the one LiBaoManage.
            Btn(panel, "Buy_Request", liBao.Buy_Request);
        }

        // Top-up panels, and the masks and payment tips that a tap closes.
        var otherCanvas = Obj("OtherCanvas", active: false);
        var shortManage = otherCanvas.AddComponent<ShortManage>();
        // One canvas object is shared by the gift-pack script and the start manager.
        liBao.caven = manage.otherCanvas = otherCanvas;
        shortManage.shortPanel1 = Panel(otherCanvas, "shortPanel1");
        shortManage.shortPanel2 = Panel(otherCanvas, "shortPanel2");
        // Both top-up panels get both buy buttons. Only their return buttons differ, and those are
        // added after the loop.
        foreach (var panel in new[] { shortManage.shortPanel1, shortManage.shortPanel2 })
        {
            Txt(panel, panel.name + "Text", "10000金币 10元 / 30000金币 20元");
            Btn(panel, "ShortButton1", shortManage.OnShortButton1);
            Btn(panel, "ShortButton2", shortManage.OnShortButton2);
        }
        Btn(shortManage.shortPanel1, "StartShortReturnButton", shortManage.OnStartShortReturnButton);
        Btn(shortManage.shortPanel2, "ShortReturnButton", shortManage.OnShortReturnButton);
        // Each pair is a LiBaoManage field and its label. The masks are parented under OtherCanvas
        // but are stored on the gift-pack script.
        foreach (var (field, text) in new[] { ("LiBao1_DaoJuK", "10000金币"), ("LiBao2_DaoJuK", "30000金币"), ("PaymentSuccessTs_Img", "支付成功"), ("PaymentFailure_Img", "支付失败") })
        {
            var mask = Panel(otherCanvas, field);
            mask.AddComponent<DJK_Close>();
            Txt(mask, field + "Text", text);
            typeof(LiBaoManage).GetField(field).SetValue(liBao, mask);
        }

        // Gacha: 10 gold a spin.
        var niuDan = niuDanPanel.AddComponent<NiuDanManage>();
        niuDan.PlayerNiuDanUIGold = Txt(niuDanPanel, "PlayerNiuDanUIGold");
        // The slot-machine clip waits for the bool "Play".
        Animate(Obj("LaoHuJi", niuDanPanel), 1, "Play");
        niuDan.light1 = Panel(niuDanPanel, "light1");
        niuDan.light2 = Panel(niuDanPanel, "light2");
        niuDan.light3 = Panel(niuDanPanel, "light3");
        Btn(niuDanPanel, "NiuDanButton", niuDan.OnNiuDanButton);
        Btn(niuDanPanel, "NiuDanReturnButton", niuDan.OnNiuDanReturnButton);
        niuDan.prizePanel = Panel(niuDanPanel, "prizePanel");
        niuDan.logoImage = Img(niuDan.prizePanel, "logoImage");
        niuDan.msgText = Txt(niuDan.prizePanel, "msgText");
        // The gold image starts hidden.
        niuDan.goldTextImage = Img(niuDan.prizePanel, "goldTextImage", active: false);
        Btn(niuDan.prizePanel, "NiuDanOKButton", niuDan.OnNiuDanOKButton);

        // One EventSystem per scene, made after all buttons and toggles.
        Obj("EventSystem").AddComponent<EventSystem>();
    }

    /// <summary>Scene 1: the run down the endless track.</summary>
    public static void Run()
    {
        var manageObj = Obj("MyGameManage");
        var game = manageObj.AddComponent<GameManage>();
        manageObj.AddComponent<AudioSource>();
        for (int i = 0; i < 5; i++)
            game.PlayerObj.Add(Engine.Prefab(new GameObject("Skier" + i)));
        game.gameOverAudio = new AudioClip { name = "gameOver" };
        game.gameSuccessAudio = new AudioClip { name = "gameSuccess" };
        game.Light = Obj("Directional Light");
        // Every name must match a public GameObjectManage field exactly, as spelled there. The
        // panels among them start hidden.
        Fill(game, manageObj, "Timetext1 Timetext2 Timetext3 Timetext4 currentDistanceText MaxMinuteText minuteImage GoldText currenPlayerMinureText goldText GuidancePanel StopUI SettngUI DieUI inputNameUI");
        Btn(manageObj, "StopButton", game.OnStopButton);
        Txt(game.GuidancePanel, "GuidanceText", "新手引导");
        Btn(game.GuidancePanel, "Guidance_OkButton", game.OnGuidance_OkButton);
        Btn(game.StopUI, "SetUIReturnButton", game.OnSetUIReturnButton);
        Btn(game.StopUI, "SetUIMuneButton", game.OnSetUIMuneButton);
        Btn(game.StopUI, "SetUIsettingButton", game.OnSetUIsettingButton);
        // All three settings toggles start on, and each is bound to its handler.
        game.musicToggle = Tgl(game.SettngUI, "musicToggle", true, game.OnSetMusic);
        game.audioToggle = Tgl(game.SettngUI, "audioToggle", true, game.OnSetAudio);
        game.snowToggle = Tgl(game.SettngUI, "snowToggle", true, game.OnSetShadow);
        Btn(game.SettngUI, "SettingUIReturn", game.OnSettingUIReturn);
        Fill(game, game.DieUI, "ovreTimetext1 overTimetext2 overTimetext3 overTimetext4 overGetMinuteText overGetGoldCountText overDistanceText shineImage");
        // shineImage is filled as an image but hidden until shown.
        game.shineImage.gameObject.SetActive(false);
        Btn(game.DieUI, "DieUIContinueButton", game.OnDieUIContinueButton);
        Btn(game.DieUI, "DieUIPlayButton", game.OnDieUIPlayButton);
        game.inputField = Obj("inputField", game.inputNameUI).AddComponent<InputField>();
        Btn(game.inputNameUI, "InputOKButton", game.OnInputOKButton);

        var player = Obj("Player");
        player.tag = "Player";
        // The player's solid 1 by 2 by 1 box plus its Rigidbody makes it one of the movers that
        // the stub's contact pass checks. Trees and coins are triggers and reach it through
        // OnTriggerEnter; walls are solid and reach it through OnCollisionEnter.
        var myPlayer = Box<MyPlayer>(player, new Vector3(1, 2, 1));
        player.AddComponent<AudioSource>();
        player.AddComponent<Rigidbody>();
        Trails(player);
        Obj("LongAudio", player).AddComponent<AudioSource>();
        Obj("ShortAudio", player).AddComponent<AudioSource>();

        var cameraPoint = Obj("CameraPoint");
        var camera = Obj("Main Camera", cameraPoint, new Vector3(0, 5, -10));
        camera.tag = "MainCamera";
        game.mCamera = camera.AddComponent<Camera>();
        // The camera shake is disabled until a script enables it. The stub Behaviour sends
        // OnEnable only when the component turns on.
        camera.AddComponent<CameraShake>().enabled = false;
        // The point labels and badge images are children of CameraPoint, so they follow the
        // camera.
        var points = Obj("Addminutetxet", cameraPoint);
        foreach (var n in new[] { "10", "25", "50", "100" })
            Txt(points, n, "+" + n, false);
        var badges = Obj("AddBadgeSprite", cameraPoint);
        for (int i = 0; i < 5; i++)
            Img(badges, "Badge" + i, Badge(i), false);

        // This scene smoke is separate from the registered SmokePoint prefab and lacks its
        // AutoRotate.
        var smoke = Obj("SmokePoint");
        smoke.AddComponent<CFX_ShurikenThreadFix>();
        Obj("Smoke", smoke).AddComponent<ParticleSystem>().duration = 10;

        // Two 400-long segments that leapfrog: trees, a coin and rivals as prefabs, walls at the sides.
        var trees = new List<GameObject>();
        for (int i = 0; i < 9; i++)
        {
            var tree = Engine.Prefab(new GameObject("Tree" + i) { tag = "Tree" });
            // The trigger box is raised by half its height. With center (0, 3, 0) and height 6, it
            // spans y 0 to 6 above the tree's base.
            Box<TreeAddMinute>(tree, new Vector3(1, 6, 1), true, new Vector3(0, 3, 0));
            trees.Add(tree);
        }
        var coin = Engine.Prefab(new GameObject("Gold") { tag = "Gold" });
        Box<GoldRotation>(coin, new Vector3(1, 1, 1), true);
        var rivals = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            var rival = Engine.Prefab(new GameObject("Emeny" + i));
            // Each rival gets the badge with its own index, from Badge0 to Badge4.
            Box<Emeny>(rival, new Vector3(1, 2, 1)).enemyBagde = Badge(i);
            rival.AddComponent<Rigidbody>();
            Trails(rival);
            rivals.Add(rival);
        }
        // Both segments are given the same tree, coin and rival lists, not copies.
        foreach (var (name, z) in new[] { ("May1", 0f), ("May2", 400f) })
        {
            var segment = Obj(name, position: new Vector3(0, 0, z));
            var map = segment.AddComponent<Map>();
            map.TreeList = trees;
            map.GoldPrefab = coin;
            map.EnemyList = rivals;
            foreach (var x in new[] { -90f, 110f })
            {
                var wall = Obj("Wall", segment, new Vector3(x, 0, 0));
                wall.tag = "Wall";
                // Each wall is 400 long and centred on its segment. The segment at z 0 is walled
                // from -200 to 200, and the one at 400 from 200 to 600, so the two meet with no
                // gap.
                wall.AddComponent<BoxCollider>().size = new Vector3(2, 10, 400);
            }
        }

        var snow = Obj("Snow", position: new Vector3(0, 0, -40));
        snow.tag = "Snow";
        // The snow is a wide trigger strip 40 behind the start.
        Box<SnowMove>(snow, new Vector3(400, 10, 2), true);
        game.particleEffect = Obj("particleEffect");
        // A MaxValue duration means the stub never reports this effect as finished. The player's
        // sonw field points at the same object.
        game.particleEffect.AddComponent<ParticleSystem>().duration = float.MaxValue;
        myPlayer.sonw = game.particleEffect;
    }

    /// <summary>Scene 2: the top ten distances.</summary>
    public static void Ranking()
    {
        var rankingObj = Obj("RanKingS");
        var ranking = rankingObj.AddComponent<RanKingS>();
        ranking.MinuteUI = Obj("MinuteUI", rankingObj);
        // Ten empty labels, Rank1 to Rank10, are left for the ranking script to fill.
        for (int i = 1; i <= 10; i++)
            Txt(ranking.MinuteUI, "Rank" + i);
        Btn(rankingObj, "RanKingRuturnButton", ranking.OnRanKingRuturnButton);
        var camera = Obj("Main Camera", position: new Vector3(0, 2, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The camera's rotation center is a new empty root at the origin.
        camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Obj("RankingStage").transform;
    }
}
