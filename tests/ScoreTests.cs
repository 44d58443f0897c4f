/*
 * Checks how RankManager keeps the daily best score and distance in PlayerPrefs, and what it sends
 * to the platform at game over and at death. Reload adds a second RankManager and steps a frame so
 * that it reads the stored values again. The death tests capture shown messages through a callback
 * and answer the beat-rate request with Reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
    public ScoreTests()
    {
        Program.BuildScene(SDKType.Aldenia);
    }

    static RankManager Reload()
    {
        // A fresh component on a new object, after one stepped frame, reads the stored prefs the
        // way a restart would.
        RankManager manager = new GameObject("reload").AddComponent<RankManager>();
        Engine.Frame();
        return manager;
    }

    [Fact]
    public void DailyBestScoreAndDistanceAreStoredEncodedAndReadBack()
    {
        Assert.True(RankManager.instance.SaveScore(120));
        Assert.True(RankManager.instance.SaveDistance(45));
        // The stored string is not the plain number, yet MD5Code.Decode turns it back into 120.
        Assert.NotEqual("120", PlayerPrefs.GetString("highestScore"));
        Assert.Equal("120", MD5Code.Decode(PlayerPrefs.GetString("highestScore")));

        RankManager reloaded = Reload();
        Assert.Equal(120, reloaded.highestScore);
        Assert.Equal(45, reloaded.highestDistance);
    }

    [Fact]
    public void ATieIsNoRecordAndANewDayStartsFromZero()
    {
        RankManager.instance.SaveScore(120);
        RankManager.instance.SaveDistance(45);
        // Only a strictly greater value counts as a record, so saving the same 120 and 45 again
        // returns false.
        Assert.False(RankManager.instance.SaveScore(120));
        Assert.False(RankManager.instance.SaveDistance(45));

        // Day % 28 + 1 always falls in 1 to 28 and never equals today's day. Days 1 to 27 move one
        // ahead, and days 28 to 31 map to 1 to 4.
        PlayerPrefs.SetInt("highestScoreDay", DateTime.Now.Day % 28 + 1);
        RankManager reloaded = Reload();
        Assert.Equal(0, reloaded.highestScore);
        Assert.Equal(0, reloaded.highestDistance);
    }

    [Fact]
    public void GameOverUploadsTheBestScoreOnlyWhenTheRunReachesIt()
    {
        RankManager.instance.SaveScore(300);
        // With a best of 300, a run of 299 uploads nothing, while a run of 300 uploads the best.
        RankManager.instance.HandlePlayerScoreOnGameOver(299);
        Assert.False(Called("addRankData(300)"));
        RankManager.instance.HandlePlayerScoreOnGameOver(300);
        Assert.True(Called("addRankData(300)"));
    }

    [Fact]
    public void DeathAsksTheBeatRateForANewRecordAndShowsTheReply()
    {
        List<string> shown = new List<string>();
        RankManager.instance.HandlePlayerScoreOnDie(shown.Add);
        // Without an IsHaveInternet answer, the handler shows the offline message at once.
        Assert.Equal("[000000]网络不通!\n无法获取您的排行信息！[-]", shown[0]);

        AndroidJavaObject.answers["IsHaveInternet"] = "true";
        ActivityCenterManager.instance.runScore = 900;
        ActivityCenterManager.instance.addScore = 100;
        ActivityCenterManager.instance.runDistance = 40;
        // The beat-rate request uses runScore plus addScore, 900 + 100 = 1000, and the run
        // distance of 40 becomes the new best.
        RankManager.instance.HandlePlayerScoreOnDie(shown.Add);
        Assert.True(Called("AldeniaAPI.getBeatRat(1000)"));
        Assert.Equal(40, RankManager.instance.highestDistance);

        // The reply is split at the underscore, and both 35% and 1200 appear in the shown text.
        Reply("onGotBeatOver", "35%_1200");
        Assert.Equal("[000000]你已经超过了全国[ff0000]35%[-]的玩家。\n距离第一名还差1200积分。", shown[shown.Count - 1]);
    }

    [Fact]
    public void BeatRateTextForFirstPlaceAndWithoutANewRecord()
    {
        List<string> shown = new List<string>();
        AndroidJavaObject.answers["IsHaveInternet"] = "true";
        ActivityCenterManager.instance.runScore = 600;
        RankManager.instance.HandlePlayerScoreOnDie(shown.Add);
        // A gap of 0 after the underscore selects the first-place text instead.
        Reply("onGotBeatOver", "40%_0");
        Assert.Equal("[000000]恭喜你成功打败全国[ff0000]所有玩家[-]。\n成为第一名！", shown[shown.Count - 1]);

        int asked = AndroidJavaObject.calls.FindAll(c => c.Contains("getBeatRat")).Count;
        // 300 is below the 600 just recorded, so no new getBeatRat call is made and a fixed text
        // is shown.
        ActivityCenterManager.instance.runScore = 300;
        RankManager.instance.HandlePlayerScoreOnDie(shown.Add);
        Assert.Equal(asked, AndroidJavaObject.calls.FindAll(c => c.Contains("getBeatRat")).Count);
        Assert.Equal("[000000]恭喜你成功打败全国[ff0000]100.00%的玩家。", shown[shown.Count - 1]);
    }
}
