/*
 * Tests the leaderboard panel by faking the platform's replies. RankReply builds the JSON that the
 * Java side passes to onGotGameRank, and OpenRank requests the rank and feeds that reply. Each
 * test then reads labels, sprites and active flags in the resulting panel. Other tests cover the
 * fallback when the reply lacks a user count or the player's own rank, and returning to the
 * account panel on close. The nickname prompt shown before a first rank view is covered too.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RankTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly built Aldenia
    /// scene.
    /// </summary>
    public RankTests()
    {
        Program.BuildScene(SDKType.Aldenia);
    }

    /// <summary>
    /// Row r gets uid ur, nickname Pr, score 10000 - r and rank r, so rows = 2 yields P1 with 9999
    /// and P2 with 9998. The count default carries its own trailing comma, so passing an empty
    /// string drops the key and keeps the JSON well formed. Passing false for myrank drops the
    /// player's own rank.
    /// </summary>
    static string RankReply(int rows, string myrank = "{\"score\":1200,\"rank\":7}", string count = "\"count\":5000,")
    {
        string list = string.Join(",", Enumerable.Range(1, rows).Select(r => "{\"uid\":\"u" + r + "\",\"nickname\":\"P" + r + "\",\"score\":" + (10000 - r) + ",\"rank\":" + r + "}"));
        return "{\"status\":1,\"data\":{\"time\":90061," + count + "\"images\":\"\",\"myrank\":" + myrank + ",\"rank\":[" + list + "]}}";
    }

    static GameObject OpenRank(int rows)
    {
        // Setting firstOpenRank skips the nickname prompt that a first opening shows, so ShowRank
        // goes straight to requesting the rank.
        PlayerPrefs.SetInt("firstOpenRank", 1);
        SDKManager.instance.sdkInstance.ShowRank();
        Reply("onGotGameRank", RankReply(rows));
        return Panel(RankUI.Name);
    }

    [Fact]
    public void RankPanelShowsTheRowsAndClosesOnEscape()
    {
        GameObject panel = OpenRank(2);
        Assert.True(Called("AldeniaAPI.getGameRank()"));
        Transform grid = Child(panel, "DragPanel/grid");
        Assert.Equal(2, grid.childCount);
        Assert.Equal("P2", Label(grid.GetChild(1).gameObject, "all/name"));
        Assert.Equal("9998", Label(grid.GetChild(1).gameObject, "all/score"));
        // Read as seconds, 90061 splits into 86400 + 3600 + 60 + 1. The label therefore shows one
        // day, one hour and one minute, and the leftover second is dropped.
        Assert.Equal("1天1时1分", Label(panel, "time"));
        Assert.Equal("7", Label(panel, "rank"));
        Assert.Equal("1200", Label(panel, "score"));
        Assert.True(Child(panel, "reward").gameObject.activeSelf);

        // GetReward is expected to call openOldRank with an empty first argument and the dailyRank
        // tag.
        panel.SendMessage("GetReward");
        Assert.True(Called("openOldRank(\"\", \"dailyRank\")"));
        // Escape is the key held during this frame; it must hide the panel and move the UI state
        // to END.
        Engine.Frame(KeyCode.Escape);
        Assert.False(panel.activeSelf);
        Assert.Equal(LTUIInterface.UI_STATE.END, LTUIInterface.instance.getState());
    }

    [Fact]
    public void TopThreeGetMedalsAndShortListsDoNotDrag()
    {
        GameObject panel = OpenRank(7);
        Transform grid = Child(panel, "DragPanel/grid");
        string[] medals = { "gold", "silver", "bronze" };
        for (int i = 0; i < 3; i++)
        {
            // Rows 1 to 3 show a medal sprite and hide the numeric label. From row 4 on, the medal
            // is hidden and the label reads the rank followed by a dot.
            Assert.Equal(medals[i], Child(grid.GetChild(i).gameObject, "all/rank1").GetComponent<UISprite>().spriteName);
            Assert.False(Child(grid.GetChild(i).gameObject, "all/Label").gameObject.activeSelf);
        }
        Assert.False(Child(grid.GetChild(3).gameObject, "all/rank1").gameObject.activeSelf);
        Assert.Equal("4.", Label(grid.GetChild(3).gameObject, "all/Label"));
        // The seventh row's first background child is expected inactive. Seven rows leave
        // disableDragIfFits off while six rows turn it on.
        Assert.False(Child(grid.GetChild(6).gameObject, "background").GetChild(0).gameObject.activeSelf);
        Assert.False(Child(panel, "DragPanel").GetComponent<UIScrollView>().disableDragIfFits);

        // Refreshing replaces the rows: six children remain, not thirteen, so old entries are
        // cleared before the new list is laid out.
        panel.SendMessage("GetGameRank");
        Reply("onGotGameRank", RankReply(6));
        Assert.Equal(6, grid.childCount);
        Assert.True(Child(panel, "DragPanel").GetComponent<UIScrollView>().disableDragIfFits);
    }

    [Fact]
    public void AReplyWithoutCountOrOwnRankFallsBackAndSubmitsTheBest()
    {
        // A best of 800 is saved first. The reply without count and with myrank false should set
        // userCount to 100000+, show rank 0 and upload 800 through addRankData.
        RankManager.instance.SaveScore(800);
        PlayerPrefs.SetInt("firstOpenRank", 1);
        SDKManager.instance.sdkInstance.ShowRank();
        Reply("onGotGameRank", RankReply(1, "false", ""));
        Assert.Equal("100000+", RankManager.instance.userCount);
        Assert.True(Called("AldeniaAPI.addRankData(800)"));
        Assert.Equal("0", Label(Panel(RankUI.Name), "rank"));
    }

    [Fact]
    public void ClosingReopensTheAccountPanelOnlyWhenEnteredFromIt()
    {
        // Opening the rank while GameAccountPanel is visible makes OnClose bring that panel back.
        // After hiding it and reopening the rank, OnClose only hides the rank panel.
        LTUIManager.instance.ShowPanel("GameAccountPanel");
        GameObject panel = OpenRank(1);
        panel.SendMessage("OnClose");
        Assert.True(Panel("GameAccountPanel").activeSelf);

        LTUIManager.instance.HidePanel("GameAccountPanel", false);
        SDKManager.instance.sdkInstance.ShowRank();
        panel.SendMessage("OnClose");
        Assert.False(panel.activeSelf);
        Assert.False(Panel("GameAccountPanel").activeSelf);
    }

    [Fact]
    public void FirstRankOpeningAsksTheNicknameThenShowsTheRank()
    {
        AndroidJavaObject.answers["getNickName"] = "Bob";
        // firstOpenRank is unset here, so ShowRank shows the nickname panel one frame later,
        // prefilled from the getNickName answer.
        SDKManager.instance.sdkInstance.ShowRank();
        Engine.Frame();
        GameObject nickname = Panel(UpdateNicknameUI.Name);
        Assert.True(nickname.activeSelf);
        Assert.Equal("Bob", Label(nickname, "input"));

        // OnEditor clears the input, and the name typed afterwards is what OnConfirm sends.
        nickname.SendMessage("OnEditor");
        Assert.Equal("", Label(nickname, "input"));
        Child(nickname, "input").GetComponent<UILabel>().text = "Ann";
        nickname.SendMessage("OnConfirm");
        Assert.True(Called("UpdateNickName(\"Ann\")"));

        // A reply of 1 to onUpdateNickName closes the prompt, opens the rank panel and requests
        // the rank.
        Reply("onUpdateNickName", "1");
        Assert.False(nickname.activeSelf);
        Assert.True(Panel(RankUI.Name).activeSelf);
        Assert.True(Called("AldeniaAPI.getGameRank()"));
    }

    [Fact]
    public void AnEmptyOrUneditedNicknameFallsBack()
    {
        AndroidJavaObject.answers["getNickName"] = "Bob";
        GameObject nickname = Panel(UpdateNicknameUI.Name);
        // Confirming without changes sends the prefilled name. Confirming after OnEditor has
        // emptied the input also falls back to that name. Clearing the calls makes the second
        // assert see only the new call.
        nickname.SendMessage("OnConfirm");
        Assert.True(Called("UpdateNickName(\"Bob\")"));
        AndroidJavaObject.calls.Clear();
        nickname.SendMessage("OnEditor");
        nickname.SendMessage("OnConfirm");
        Assert.True(Called("UpdateNickName(\"Bob\")"));
    }
}
