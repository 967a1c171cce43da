/*
 * Xunit tests of scene 0, driven like the run tests through Boot or Reboot, scripted Do steps and
 * checks on texts, panels, AllManage and the save. The string given to Boot picks the offer
 * strategy seen in AllManage.CLID, which is 1 when none is given, and that decides which gift
 * packs appear. Paying goes through the stubbed Android activity, which always answers unpaid, so
 * in these tests pack gold arrives only through direct calls to LiBaoManage.DownDJ or
 * StartManage.ReissueDaoJu. Offline rewards compare saved minute counts, built here with Minutes,
 * against the clock.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 0: boot, offline reward, gift offers, paying, quit, start, character select, buying, upgrades, gacha.</summary>
public class StartSceneTests : Play
{
    /// <summary>
    /// Whole minutes since DateTime.MinValue, the unit the save's SaveTimeValue is written in, as
    /// the quit test checks.
    /// </summary>
    static int Minutes(DateTime t) => (int)(t.Ticks / TimeSpan.TicksPerMinute);

    static SelectPlayer Select => SelectPlayer._instance;

    /// <summary>
    /// True if any of the six pack panels of strategies 2 to 4 shows.
    /// </summary>
    static bool AnyGiftShown => new[] { "CL2_liBao1", "CL2_liBao2", "CL3_liBao1", "CL3_liBao2", "CL4_liBao1", "CL4_liBao2" }.Any(Shown);

    [Fact]
    public void Boot_loads_the_save_into_AllManage()
    {
        Boot();
        // Reboot edits the save and reloads it, so AllManage must mirror every edited field.
        Reboot(s => { s.SavePlyaerGoldCount = 1234; s.SavePlyaerBadgeCountList["Badge2"] = 3; s.SaveRanKing10Array[0] = 321; });
        Assert.Equal(1234, AllManage.PlayerGold);
        Assert.Equal(3, AllManage.PlyaerBadgeCountList["Badge2"]);
        Assert.Equal(321, AllManage.RanKing10Array[0]);
    }

    [Fact]
    public void First_visit_shows_the_splash_and_the_award_and_closing_the_splash_turns_music_on()
    {
        Boot();
        Assert.True(Shown("Sp_Panel"));
        Assert.Equal("嗨！初次见面，这是滑雪小伙伴们的一点心意，赶快收下吧！", Text("awardMessage"));
        Assert.Equal("500金币", Text("awardGoldCountText"));
        // A fresh save holds the five badge keys, and music stays off until the splash closes.
        Assert.Equal(new[] { "Badge0", "Badge1", "Badge2", "Badge3", "Badge4" }, AllManage.PlyaerBadgeCountList.Keys);
        Assert.False(Find("StartManage").GetComponent<AudioSource>().enabled);
        Do("click ColseSp");
        Assert.False(Shown("Sp_Panel"));
        Assert.True(Find("StartManage").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void Claiming_the_first_visit_award_adds_500_gold_and_saves()
    {
        Boot();
        Do("click ReceiveAwardButton", "wait 1");
        Assert.Equal(500, AllManage.PlayerGold);
        Assert.Equal("500", Text("GoldText"));
        Assert.False(Shown("awardPanel"));
        // The claim adds 500 and saves at once; dyImage1 shows briefly and is gone 4 seconds
        // later.
        Assert.True(Shown("dyImage1"));
        Assert.Equal(500, Saved().SavePlyaerGoldCount);
        Do("wait 3");
        Assert.False(Shown("dyImage1"));
        // Moving the saved time back 45 minutes and leaving through the ranking scene makes the
        // return to scene 0 offer the away reward, whose amount is then added.
        AllManage.TimeValue -= 45;
        StartManage._instance.SaveJson();
        Do("click StartRanKingButton", "click RanKingRuturnButton");
        Assert.True(Shown("awardPanel"));
        Do("click ReceiveAwardButton", "wait 1");
        Assert.Equal(500 + StartManage._instance.awardGoldCount, AllManage.PlayerGold);
    }

    [Fact]
    public void A_return_after_45_minutes_offers_the_band_gold_times_the_bonus_and_after_10_nothing()
    {
        Boot();
        int now = Minutes(DateTime.Now);
        // 45 minutes away with a gold bonus of 150 gives 15 to 28; 10 minutes gives no panel; a
        // year away is capped at 2000.
        Reboot(s => { s.SaveTimeValue = now - 45; s.SavegoldUpValue = 150; });
        Assert.Equal("嗨！欢迎回来！您不在的这段时间里系统为您增加收益", Text("awardMessage"));
        Assert.InRange(StartManage._instance.awardGoldCount, 15, 28);
        Assert.Equal(StartManage._instance.awardGoldCount + "金币", Text("awardGoldCountText"));
        Reboot(s => s.SaveTimeValue = now - 10);
        Assert.False(Shown("awardPanel"));
        Reboot(s => s.SaveTimeValue = Minutes(DateTime.Now.AddYears(-1)));
        Assert.Equal("2000金币", Text("awardGoldCountText"));
    }

    [Fact]
    public void Gift_pack_2_follows_the_claim_and_not_again_within_30_seconds()
    {
        // Boot("2") uses strategy 2: the pack follows the claim after 2.1 seconds, but the door
        // shortly after offers nothing.
        Boot("2");
        Do("click ReceiveAwardButton", "wait 2.1");
        Assert.True(Shown("CL2_liBao2"));
        Do("click X_Button");
        Assert.False(Shown("CL2_liBao2"));
        Do("click ShowDorrAnimation", "wait 3.6");
        Assert.False(AnyGiftShown);
    }

    [Fact]
    public void Strategy_4_offers_after_every_claim_and_door_and_is_set_only_once()
    {
        Boot("4");
        // A later SetBillingNum of 2 leaves CLID at 4, and the door then offers CL4_liBao2.
        Find("StartManage").SendMessage("SetBillingNum", "2");
        Assert.Equal(4, AllManage.CLID);
        Do("click ReceiveAwardButton", "wait 2.1", "click X_Button");
        Do("click ShowDorrAnimation", "wait 3.6");
        Assert.True(Shown("CL4_liBao2"));
    }

    [Fact]
    public void Strategy_1_offers_no_gift()
    {
        Boot();
        Do("click ReceiveAwardButton", "wait 2.1");
        Assert.Equal(1, AllManage.CLID);
        Assert.False(AnyGiftShown);
    }

    [Fact]
    public void Paying_answers_unpaid_and_only_delivery_adds_gold()
    {
        Boot("2");
        // Buy_Request reaches the stubbed Pay, which reports unpaid: the failure image shows, gold
        // stays 500, and a tap hides the image.
        Do("click ReceiveAwardButton", "wait 2.1", "click Buy_Request");
        Assert.True(Shown("PaymentFailure_Img"));
        Assert.Equal(500, AllManage.PlayerGold);
        Do("tap");
        Assert.False(Shown("PaymentFailure_Img"));
        // Delivery is separate from paying: DownDJ("1") adds 30000, giving 30500 and the item
        // panel while closing the pack; DownDJ("0") from the top-up adds 10000 to 40500, saved at
        // once.
        LiBaoManage._instance.DownDJ("1");
        Assert.Equal(30500, AllManage.PlayerGold);
        Assert.True(Shown("LiBao2_DaoJuK"));
        Assert.False(Shown("CL2_liBao2"));
        Do("click StartShortShowButton", "click ShortButton1");
        Assert.True(Shown("PaymentFailure_Img"));
        Assert.Equal(30500, AllManage.PlayerGold);
        LiBaoManage._instance.DownDJ("0");
        Assert.Equal(40500, AllManage.PlayerGold);
        Assert.Equal(40500, Saved().SavePlyaerGoldCount);
        // ReissueDaoJu("1") grants 30000 again, so the save reaches 70500.
        StartManage._instance.ReissueDaoJu("1");
        Assert.Equal(70500, Saved().SavePlyaerGoldCount);
        Do("click StartShortReturnButton");
        Assert.False(Shown("shortPanel1"));
    }

    [Fact]
    public void Quit_panel_opens_and_closes_and_yes_saves_the_time_and_ends_the_game()
    {
        Boot();
        Do("click QuitGameButton");
        Assert.True(Shown("quitPanel"));
        Do("click QuitColseButton");
        Assert.False(Shown("quitPanel"));
        int before = Minutes(DateTime.Now);
        // Yes saves the current minute count, between the counts read before and after, and the
        // stubbed onDestroye call sets Engine.quit.
        Do("click QuitGameButton", "click QuitButton");
        Assert.True(Engine.quit);
        Assert.InRange(Saved().SaveTimeValue, before, Minutes(DateTime.Now));
    }

    [Fact]
    public void The_door_hides_the_start_UI_return_shows_it_go_runs_and_ranking_loads_its_scene()
    {
        Boot();
        Do("click ShowDorrAnimation", "wait 1");
        Assert.False(Shown("StartUI"));
        Do("click Return", "wait 2");
        Assert.True(Shown("StartUI"));
        // StartGame loads the run scene and clears an IsStop left true; a second Boot returns to
        // scene 0 for the ranking check.
        AllManage.IsStop = true;
        Do("click StartGame");
        Assert.NotNull(Find("MyGameManage"));
        Assert.False(AllManage.IsStop);
        Boot();
        Do("click StartRanKingButton");
        Assert.NotNull(Find("RanKingS"));
    }

    [Fact]
    public void Arrows_and_drags_move_between_characters_and_the_texts_follow()
    {
        Boot();
        // The camera's x follows the choice in steps of 5, reaching 5 for Skier1 and 10 for
        // Skier2; a drag of −10 from Skier0 advances two characters, and only the shown character
        // keeps PlayerRotate enabled.
        Do("wait 0.1");
        Assert.Equal("Skier0", AllManage.SelectPlayerModelName);
        Assert.Equal("100滑力", Select.speedText.text);
        Assert.True(Find("Skier0").GetComponent<PlayerRotate>().enabled);
        Do("click ClickRightButton", "wait 0.6");
        Assert.Equal("Skier1", AllManage.SelectPlayerModelName);
        Assert.Equal("150滑力", Select.speedText.text);
        Assert.Equal(5f, Camera.main.transform.position.x);
        Assert.False(Find("Skier0").GetComponent<PlayerRotate>().enabled);
        Do("click ClickLeftButton", "wait 0.6");
        Assert.Equal("Skier0", AllManage.SelectPlayerModelName);
        Do("drag -10 0.2", "wait 1");
        Assert.Equal("Skier2", AllManage.SelectPlayerModelName);
        Assert.Equal(10f, Camera.main.transform.position.x);
    }

    [Fact]
    public void Buying_unlocks_with_enough_gold_else_offers_gift_pack_2_and_the_top_up()
    {
        Boot("2");
        // With 1500 gold, Skier1 costs 1000, leaving 500 and saving its unlock under Badge1;
        // Skier2 is then unaffordable, which offers gift pack 2, and ChouZhi swaps the buy panel
        // for the top-up.
        AllManage.PlayerGold = 1500;
        Do("click ClickRightButton", "wait 0.6");
        Assert.Equal("1000", Text("BuyButtonText"));
        Do("click BuyButton");
        Assert.Equal("恭喜您解锁成功！", Text("BuyText"));
        Assert.Equal(500, AllManage.PlayerGold);
        Assert.True(Saved().SavePlayerModelIsUsing["Badge1"]);
        Do("click BuyReturnButton", "click ClickRightButton", "wait 0.6", "click BuyButton");
        Assert.Equal("金币不足！", Text("BuyText"));
        Assert.True(Shown("CL2_liBao2"));
        Do("click ChouZhi");
        Assert.True(Shown("shortPanel2"));
        Assert.False(Shown("BuyPlane"));
    }

    [Fact]
    public void Enough_badges_unlock_a_character_when_viewed_and_a_gift_unlocks_by_index()
    {
        Boot();
        // Ten Badge3 badges unlock Skier3 just by viewing it, hiding BuyButton; LiBaoDebLocking(4)
        // unlocks and saves the character keyed Badge4.
        Reboot(s => s.SavePlyaerBadgeCountList["Badge3"] = 10);
        Do("click ClickRightButton", "wait 0.6", "click ClickRightButton", "wait 0.6", "click ClickRightButton", "wait 0.6");
        Assert.Equal("Skier3", AllManage.SelectPlayerModelName);
        Assert.True(AllManage.PlayerModelIsUsing["Badge3"]);
        Assert.False(Shown("BuyButton"));
        Select.LiBaoDebLocking(4);
        Assert.True(Saved().SavePlayerModelIsUsing["Badge4"]);
    }

    [Fact]
    public void Upgrades_spend_gold_and_raise_the_character_and_the_gold_bonus()
    {
        Boot();
        AllManage.PlayerGold = 1000;
        // The first character upgrade costs 200 (1000 to 800), reaching level 1 with inner speed
        // 36 shown as 150 and a next cost of 300; the gold upgrade costs 100 and lifts the bonus
        // to 120%, with a next cost of 250.
        Do("toggle PlayerUpgradePlaneShowToggle on", "click UpPlayerButton", "wait 0.1");
        Assert.Equal(800, AllManage.PlayerGold);
        Assert.Equal("等级:1", Text("lvText"));
        Assert.Equal("150滑力", Text("speedText"));
        Assert.Equal("300金币", Text("upgoldText"));
        var save = Saved();
        Assert.Equal((1, 36, 150, 300), (save.SavelVInfoList[0], save.SavespeedInfoList[0], save.SaveshowSpeedInfoList[0], save.SaveupGoldInfoList[0]));
        Do("toggle GoldUpgradePlaneShowToggle on", "click UpGoldButton");
        Assert.Equal(700, AllManage.PlayerGold);
        Assert.Equal(("250金币", "等级:1", "120%"), (Text("upGoldSystemGoldText"), Text("upGoldSystemLvText"), Text("upGoldSystemValueText")));
        Assert.Equal((250, 120, 1), (Saved().SavegoldSystemUpGold, Saved().SavegoldUpValue, Saved().SaveGoldUpSystemLv));
        // With no gold the upgrade button is disabled and the pack buttons replace the hint.
        AllManage.PlayerGold = 0;
        Do("wait 0.1");
        Assert.False(Select.UpPlayerButton.interactable);
        Assert.False(Shown("playerUpHint"));
        Assert.True(Shown("ShowLiBaoButton_UpPlayer"));
        Assert.True(Shown("ShowLiBaoButton_UpGold"));
    }

    [Fact]
    public void At_the_caps_upgrades_show_full_level_and_offer_no_gift()
    {
        Boot();
        // At level 30 and gold level 200 both read 满级, the click spends nothing, and no pack is
        // offered.
        Reboot(s => { s.SavelVInfoList[0] = 30; s.SaveGoldUpSystemLv = 200; s.SavePlyaerGoldCount = 100000; });
        Do("toggle PlayerUpgradePlaneShowToggle on", "toggle GoldUpgradePlaneShowToggle on", "click UpPlayerButton");
        Assert.Equal("满级:30", Text("lvText"));
        Assert.Equal("满级:200", Text("upGoldSystemLvText"));
        Assert.False(Select.UpPlayerButton.interactable);
        Assert.False(Shown("ShowLiBaoButton_UpPlayer"));
        Assert.False(Shown("ShowLiBaoButton_UpGold"));
        Assert.Equal(100000, AllManage.PlayerGold);
    }

    [Fact]
    public void Gacha_takes_10_gold_and_gives_a_prize_after_5_3_seconds_or_says_not_enough()
    {
        Boot();
        AllManage.PlayerGold = 100;
        int badges = AllManage.PlyaerBadgeCountList.Values.Sum();
        // A draw costs 10 and its prize appears after 5.3 seconds, not at 5; with 100 gold, gold
        // ends at 90 plus 0, 10, 25 or 50, or a badge is won.
        Do("click NiuDan", "click NiuDanButton", "wait 5");
        Assert.False(Shown("prizePanel"));
        Do("wait 0.3");
        Assert.True(Shown("prizePanel"));
        var prize = (AllManage.PlayerGold - 90, AllManage.PlyaerBadgeCountList.Values.Sum() - badges);
        Assert.Contains(prize, new[] { (0, 0), (10, 0), (25, 0), (50, 0), (0, 1) });
        Assert.Equal(AllManage.PlayerGold, Saved().SavePlyaerGoldCount);
        Do("click NiuDanOKButton");
        Assert.False(Shown("prizePanel"));
        AllManage.PlayerGold = 5;
        // With 5 gold the draw shows the shortage message and charges nothing.
        Do("click NiuDanButton", "wait 5.3");
        Assert.Equal("您 的 金 币 不 足  ！", Text("msgText"));
        Assert.Equal(5, AllManage.PlayerGold);
        Do("click NiuDanReturnButton");
        Assert.False(Shown("NiuDanPanel"));
        Assert.True(Shown("StartUI"));
    }
}
