/*
 * Xunit tests that play scenes 1 and 2 as a user would. Each test calls Boot, or Reboot with an
 * edit to the save, then feeds scripted steps to Do (click, wait, drag, type, toggle). It checks
 * the outcome through Find, Text, Shown, Saved and the static fields of AllManage. Go, Place,
 * Crash and CrashAndContinue chain the common steps, so one call reaches a running or crashed run.
 * Several tests also write AllManage fields or the skier's speed directly between steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scenes 1 and 2: the run, coins and near misses, the track, rivals, the crash, pause, ranking, effects.</summary>
public class RunSceneTests : Play
{
    /// <summary>
    /// Player, Skier and Track search by name on each use, so after a scene load they reach the new
    /// scene's objects.
    /// </summary>
    static Transform Player => Find("Player").transform;

    static MyPlayer Skier => Find("Player").GetComponent<MyPlayer>();

    static Map Track => Find("May1").GetComponent<Map>();

    /// <summary>Go on the select screen, then the guidance's OK.</summary>
    static void Go() => Do("click StartGame", "click Guidance_OkButton");

    /// <summary>
    /// Moves only the copy, so each call adds its own object and the prefab lists stay unchanged.
    /// </summary>
    static GameObject Place(GameObject prefab, Vector3 position)
    {
        var copy = Object.Instantiate(prefab);
        copy.transform.position = position;
        return copy;
    }

    /// <summary>A tree straight ahead, then the slide to a stop.</summary>
    static void Crash()
    {
        // Two ahead and three below the player puts the trunk in the path; the results panel is up
        // 2.6 seconds after a hit, so 3 seconds ends on it.
        Place(Track.TreeList[0], Player.position + new Vector3(0, -3, 2));
        Do("wait 3");
    }

    /// <summary>A run of two seconds to the crash, then Continue; the distance it ended at.</summary>
    static int CrashAndContinue()
    {
        Go();
        Do("wait 2");
        Crash();
        // Read while the results panel still shows it, before Continue leaves it.
        int distance = Number(Text("overDistanceText"));
        Do("click DieUIContinueButton");
        return distance;
    }

    static int Rivals => Engine.Scene().Count(g => g.GetComponent<Emeny>() != null);

    /// <summary>
    /// Strips trailing 米, so "57米" gives 57.
    /// </summary>
    static int Number(string text) => int.Parse(text.TrimEnd('米'));

    [Fact]
    public void The_run_starts_with_the_guidance_then_the_clock_and_distance_count()
    {
        // Until OK the guidance holds timeScale at 0, so the player stays at z 0.
        Boot();
        Do("click StartGame", "wait 1");
        Assert.True(Shown("GuidancePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Saved().SaveIsGuidance);
        Assert.Equal(0, Player.position.z);
        Assert.NotNull(Player.Find("Skier0(Clone)"));
        Do("click Guidance_OkButton", "wait 2");
        Assert.Equal(1, Time.timeScale);
        // Both come from z / 10 truncated: at z 57 the text is 5米 and the fill 0.05.
        Assert.Equal((int)(Player.position.z / 10) + "米", Text("currentDistanceText"));
        Assert.Equal((int)(Player.position.z / 10) / 100f, Find("minuteImage").GetComponent<UnityEngine.UI.Image>().fillAmount);
        // With skier and snow halted only the clock changes; the 2 + 63 = 65 seconds since OK read
        // 0, 1, 0, 5 across the four digit texts.
        Skier.MoveSpeed = 0;
        Find("Snow").GetComponent<SnowMove>().speed = 0;
        Do("wait 63");
        Assert.Equal("0 1 0 5", string.Join(" ", Text("Timetext1"), Text("Timetext2"), Text("Timetext3"), Text("Timetext4")));
    }

    [Fact]
    public void A_drag_turns_the_player_within_75_degrees_and_the_heading_eases_back()
    {
        Boot();
        Go();
        // A drag of 1 over half a second yaws left to 300–320, 40 to 60 degrees short of 360; the
        // wait then eases the angle back up.
        Do("drag 1 0.5");
        float turned = Player.eulerAngles.y;
        Assert.InRange(turned, 300, 320);
        Do("wait 0.5");
        Assert.True(Player.eulerAngles.y > turned);
        float z = Player.position.z;
        // A drag five times longer still ends at 275–300, near 360 − 75 = 285, while the player
        // keeps gaining z.
        Do("drag 5 0.4");
        Assert.InRange(Player.eulerAngles.y, 275, 300);
        Assert.True(Player.position.z > z);
    }

    [Fact]
    public void A_coin_adds_gold_and_plays_its_effect()
    {
        Boot();
        Go();
        int coins = Skier.GoldNum, gold = AllManage.PlayerGold;
        // The coin is reached within 0.2 seconds; the copy is destroyed and both counts rise by
        // exactly 1.
        var coin = Place(Track.GoldPrefab, Player.position + new Vector3(0, 0, 3));
        Do("wait 0.2");
        Assert.True(coin == null);
        Assert.Equal((coins + 1, gold + 1), (Skier.GoldNum, AllManage.PlayerGold));
        Assert.Equal((Skier.GoldNum + "", AllManage.PlayerGold + ""), (Text("GoldText"), Text("goldText")));
        Assert.True(Shown("GoldEffect(Clone)"));
    }

    [Fact]
    public void Passing_close_to_a_tree_adds_each_near_miss_once()
    {
        Boot();
        Go();
        // The tree is passed 2 to the side without contact: 185 is 10 + 25 + 50 + 100, so each
        // near-miss score counts once and all four labels show.
        Place(Track.TreeList[0], Player.position + new Vector3(2, -3, 10));
        Do("wait 0.5");
        Assert.Equal(185, Skier.playerMinute);
        Assert.True(new[] { "10", "25", "50", "100" }.All(Shown));
        Assert.False(Skier.isdie);
    }

    [Fact]
    public void A_segment_300_behind_the_player_moves_800_ahead_refilled_with_one_more_rival()
    {
        Boot();
        Go();
        int rivals = Rivals;
        // At z 301 the segment May1, at z 0, is over 300 behind; it jumps to z 800 with 91 trees
        // and 6 coins, and the scene gains 6 rivals.
        Player.position = new Vector3(0, 0, 301);
        Do("wait 0.1");
        var segment = Find("May1").transform;
        Assert.Equal(800, segment.position.z);
        var children = Enumerable.Range(0, segment.childCount).Select(i => segment.GetChild(i).gameObject).ToList();
        Assert.Equal(91, children.Count(c => c.tag == "Tree"));
        Assert.Equal(6, children.Count(c => c.tag == "Gold"));
        Assert.Equal(rivals + 6, Rivals);
    }

    [Fact]
    public void A_rival_waits_until_the_player_is_near_and_a_bump_gives_its_badge()
    {
        Boot();
        Go();
        // A rival 100 ahead stays parked across 0.2 seconds; moved to 20 ahead, it skis off more
        // than 10 in half a second.
        var rival = Place(Track.EnemyList[2], Player.position + new Vector3(0, 0, 100));
        Do("wait 0.1");
        var parked = rival.transform.position;
        Do("wait 0.2");
        Assert.Equal(parked, rival.transform.position);
        rival.transform.position = Player.position + new Vector3(0, 0, 20);
        float near = rival.transform.position.z;
        Do("wait 0.5");
        Assert.True(rival.transform.position.z > near + 10);
        // Four more seconds let the player catch it; the bump from EnemyList[2] adds one Badge2.
        Do("wait 4");
        Assert.Equal(1, AllManage.PlyaerBadgeCountList["Badge2"]);
        Assert.True(Shown("Badge2"));
        Assert.False(Skier.isdie);
    }

    [Fact]
    public void A_rival_turns_away_from_a_tree_and_once_crashing_knocks_the_player_out()
    {
        Boot();
        Go();
        var rival = Place(Track.EnemyList[0], Player.position + new Vector3(0, 0, 30));
        // A tree 1.2 to the right and 10 ahead of the rival turns it left, to a yaw of 270–359.
        Place(Track.TreeList[0], rival.transform.position + new Vector3(1.2f, -3, 10));
        Do("wait 0.2");
        Assert.InRange(rival.transform.eulerAngles.y, 270, 359);
        // A tree placed on the rival crashes it and is then removed, so the player's only contact
        // is the crashed rival, which kills without giving a badge.
        var tree = Place(Track.TreeList[0], rival.transform.position + new Vector3(0, -3, 0));
        Do("wait 0.1");
        Object.Destroy(tree);
        Do("wait 0.1");
        Skier.MoveSpeed = 0;
        Player.position = rival.transform.position;
        Do("wait 0.1");
        Assert.True(Skier.isdie);
        Assert.Equal(0, AllManage.PlyaerBadgeCountList["Badge0"]);
    }

    [Fact]
    public void A_crash_shakes_slides_and_shows_the_results_saving_a_new_best_and_offering_gift_pack_2_once_in_30_seconds()
    {
        Boot();
        // Any run beats the saved best of 1, and "3" sets offer strategy 3, which names the pack
        // CL3_liBao2.
        Reboot(s => s.SavePlayerMaxDistance = 1, "3");
        Go();
        Do("wait 2");
        Place(Track.TreeList[0], Player.position + new Vector3(0, -3, 2));
        Do("wait 0.1");
        // At the hit the player dies and the camera shakes, but the results wait for the slide and
        // show only 2.5 seconds later.
        Assert.True(Skier.isdie);
        Assert.True(Find("Main Camera").GetComponent<CameraShake>().enabled);
        Assert.False(Shown("DieUI"));
        Do("wait 2.5");
        Assert.True(Shown("DieUI"));
        Assert.Equal(new[] { "Timetext1", "Timetext2", "Timetext3", "Timetext4", "currenPlayerMinureText", "GoldText", "currentDistanceText" }.Select(Text),
            new[] { "ovreTimetext1", "overTimetext2", "overTimetext3", "overTimetext4", "overGetMinuteText", "overGetGoldCountText", "overDistanceText" }.Select(Text));
        int distance = Number(Text("overDistanceText"));
        Assert.True(distance > 1);
        Assert.Equal(distance, Saved().SavePlayerMaxDistance);
        Assert.True(Shown("shineImage"));
        Assert.True(Shown("CL3_liBao2"));
        // A second crash soon after the first offer shows neither the pack nor the best-distance
        // shine.
        Do("click X_Button", "click DieUIPlayButton", "click StartGame", "wait 1");
        Crash();
        Assert.True(Shown("DieUI"));
        Assert.False(Shown("CL3_liBao2"));
        Assert.False(Shown("shineImage"));
        // Writing CLID 4 directly switches strategy, and the next crash offers CL4_liBao2.
        AllManage.CLID = 4;
        Do("click DieUIPlayButton", "click StartGame", "wait 1");
        Crash();
        Assert.True(Shown("CL4_liBao2"));
    }

    [Fact]
    public void Pause_stops_the_run_and_settings_switch_music_sounds_and_snow()
    {
        Boot();
        // Character 0's saved speed of 50 becomes MoveSpeed once the run resumes.
        Reboot(s => s.SavespeedInfoList[0] = 50);
        Go();
        var rival = Place(Track.EnemyList[1], Player.position + new Vector3(5, 0, 20));
        var snow = Find("Snow").transform;
        Do("wait 1", "click StopButton");
        Assert.True(Shown("StopUI"));
        // Clock, player, snow and rival must stay equal over 2 paused seconds.
        var still = (Text("Timetext4"), Player.position, snow.position, rival.transform.position);
        Do("wait 2");
        Assert.Equal(still, (Text("Timetext4"), Player.position, snow.position, rival.transform.position));
        // Each toggle clears its AllManage flag; music off disables the AudioSource and snow off
        // hides particleEffect.
        Do("click SetUIsettingButton", "toggle musicToggle off", "toggle audioToggle off", "toggle snowToggle off");
        Assert.False(Find("MyGameManage").GetComponent<AudioSource>().enabled);
        Assert.False(Shown("particleEffect"));
        Assert.Equal((false, false, false), (AllManage.isplayMusic, AllManage.isPlayAudio, AllManage.isSnow));
        Do("click SettingUIReturn", "click SetUIReturnButton", "wait 1.1");
        Assert.Equal(50, Skier.MoveSpeed);
        Assert.NotEqual(still.Item1, Text("Timetext4"));
        Assert.True(snow.position.z > still.Item3.z);
        Do("click StopButton", "click SetUIMuneButton");
        Assert.NotNull(Find("StartManage"));
        Assert.False(Saved().SaveisshowLiBao && !AllManage.isSnow);
    }

    [Fact]
    public void Continue_ranks_the_distance_and_the_named_entry_shows_in_the_ranking()
    {
        Boot();
        Reboot(s =>
        {
            // Saved entries 9999 and 1 bracket the run's distance, so it ranks second and pushes
            // Cy to third.
            s.SaveRanKing10Array[0] = 9999;
            s.SaveRanKing10Array[1] = 1;
            s.SaveRankingStringMsgArrat[0] = "Ann:9999米";
            s.SaveRankingStringMsgArrat[1] = "Cy:1米";
        });
        int distance = CrashAndContinue();
        Assert.True(Shown("inputNameUI"));
        // The number is ranked at Continue, before any name is typed.
        Assert.Equal(new[] { 9999, distance, 1 }, AllManage.RanKing10Array.Take(3));
        Do("type inputField Bob", "click InputOKButton");
        Assert.Equal(new[] { "Ann:9999米", $"Bob:{distance}米", "Cy:1米" }, new[] { "Rank1", "Rank2", "Rank3" }.Select(Text));
        Assert.Equal($"Bob:{distance}米", Saved().SaveRankingStringMsgArrat[1]);
        Do("click RanKingRuturnButton");
        Assert.NotNull(Find("StartManage"));
    }

    [Fact]
    public void A_distance_that_beats_only_the_tenth_place_takes_it()
    {
        Boot();
        Reboot(s =>
        {
            // A full table ending at 1; the short run's distance falls between 1 and 2000, so only
            // J:1米 is replaced. Names run from A to J by index.
            s.SaveRanKing10Array = new[] { 10000, 9000, 8000, 7000, 6000, 5000, 4000, 3000, 2000, 1 };
            s.SaveRankingStringMsgArrat = Enumerable.Range(0, 10).Select(i => $"{(char)('A' + i)}:{s.SaveRanKing10Array[i]}米").ToArray();
        });
        int distance = CrashAndContinue();
        Assert.True(Shown("inputNameUI"));
        Do("type inputField Bob", "click InputOKButton");
        Assert.Equal(($"I:2000米", $"Bob:{distance}米"), (Text("Rank9"), Text("Rank10")));
        Assert.Equal(new[] { 10000, 9000, 8000, 7000, 6000, 5000, 4000, 3000, 2000, distance }, Saved().SaveRanKing10Array);
        Assert.Equal($"Bob:{distance}米", Saved().SaveRankingStringMsgArrat[9]);
    }

    [Fact]
    public void An_empty_name_ranks_as_the_default_and_no_place_goes_straight_to_the_ranking()
    {
        Boot();
        Go();
        Do("wait 2");
        Crash();
        // Pressing OK with nothing typed ranks the entry as 无名大神.
        Do("click DieUIContinueButton", "click InputOKButton");
        Assert.StartsWith("无名大神:", Text("Rank1"));
        Do("click RanKingRuturnButton", "click StartGame", "wait 1");
        // Ten entries of 99999 leave no place, so Continue skips the name input and goes to the
        // ranking scene.
        AllManage.RanKing10Array = Enumerable.Repeat(99999, 10).ToArray();
        Crash();
        Do("click DieUIContinueButton");
        Assert.NotNull(Find("RanKingS"));
    }

    [Fact]
    public void Effects_clear_themselves_smoke_turns_and_the_ranking_camera_circles()
    {
        Boot();
        Go();
        // GoldEffect still exists after 0.5 seconds and is gone by 1.1.
        var effect = Object.Instantiate((GameObject)Resources.Load("GoldEffect"));
        Do("wait 0.5");
        Assert.True(effect != null);
        Do("wait 0.6");
        Assert.True(effect == null);
        var smoke = Object.Instantiate((GameObject)Resources.Load("SmokePoint")).transform;
        Do("wait 0.5");
        Assert.Equal(20, smoke.eulerAngles.y, 0.5f);
        // The ranking camera moves but keeps its distance to the origin within 0.01, so it circles
        // the origin.
        Do("click StopButton", "click SetUIMuneButton", "click StartRanKingButton");
        var camera = Camera.main.transform;
        var start = camera.position;
        Do("wait 1");
        Assert.NotEqual(start, camera.position);
        Assert.Equal(Vector3.Distance(start, Vector3.zero), Vector3.Distance(camera.position, Vector3.zero), 0.01f);
    }

    [Fact]
    public void A_whole_game_keeps_the_gold_and_the_ranking_in_the_save()
    {
        Boot("2");
        // A whole pass under strategy 2, from the splash and award through the door, start and
        // guidance.
        Do("click ColseSp", "click ReceiveAwardButton", "wait 2.1", "click X_Button", "click ShowDorrAnimation", "wait 2", "click StartGame", "click Guidance_OkButton", "wait 2");
        Crash();
        Do("click DieUIContinueButton", "type inputField Ann", "click InputOKButton", "click RanKingRuturnButton");
        Assert.True(Shown("StartUI"));
        var save = Saved();
        Assert.Equal(AllManage.PlayerGold, save.SavePlyaerGoldCount);
        // The 500-gold first-visit award alone reaches this bound.
        Assert.True(save.SavePlyaerGoldCount >= 500);
        Assert.StartsWith("Ann:", save.SaveRankingStringMsgArrat[0]);
    }
}
