/*
 * Checks the main menu and the panels it opens. Each test answers haveMoreGame and isSP with
 * "true" on the Java side and builds the scene for SDKType.Aldenia. It then drives the menu by
 * SendMessage with handler names, as the UI would. Results are read from the active state and
 * sprites of child objects, from what Called reports of the Java side, and from the audio and URL
 * lines in the captured output.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    GameObject menu;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from this freshly built
    /// scene. The answers are set ahead of BuildScene so they are in place when the scene is built.
    /// </summary>
    public MenuTests()
    {
        AndroidJavaObject.answers["haveMoreGame"] = "true";
        AndroidJavaObject.answers["isSP"] = "true";
        Program.BuildScene(SDKType.Aldenia);
        menu = Panel("MainMenuPanel");
    }

    [Fact]
    public void ToyExchangePanelShowsTheLabelOrTheButtonAndOpensTheExchangePage()
    {
        // Set after the scene is built but before the panel is shown. With it, the panel is
        // expected to show exchangeLabel and hide the exchange button.
        AndroidJavaObject.answers["IsCM"] = "true";
        LTUIManager.instance.ShowPanel(ToyExchangeUI.Name);
        GameObject panel = Panel(ToyExchangeUI.Name);
        Assert.True(Child(panel, "exchangeLabel").gameObject.activeSelf);
        Assert.False(Child(panel, "exchange").gameObject.activeSelf);
        panel.SendMessage("OnExchange");
        Assert.True(Called("openOldRank(\"\", \"exchange\")"));
        panel.SendMessage("OnClose");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void MainMenuStartsWithItsButtonsAndMusic()
    {
        Assert.Contains("[audio] plays welcome", output.ToString());
        Assert.Contains("[audio] loops menu_music", output.ToString());
        Assert.True(Child(menu, "topleft/btns/more").gameObject.activeSelf);
        Assert.False(Child(menu, "topleft/btns/kf").gameObject.activeSelf);
        Assert.False(Child(menu, "topleft/btns/baidu").gameObject.activeSelf);
        Assert.Equal("main_unmusic", Child(menu, "topleft/btns/setting/musicbtn/Background").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void FirstHeroPlaysItsIdleActionWhenTheMenuFirstOpens()
    {
        // The idle action is checked only after two frames have run, not right after the menu is
        // built.
        Frames(2);
        Assert.True(Child(menu, "roles/hero0").GetComponent<Animation>().IsPlaying(UIconfig.actionName[0]));
    }

    [Fact]
    public void HeroSelectionShowsTheHeroAndWrapsBothWays()
    {
        // From hero 0, onLeft wraps to hero 2 and onRight returns to 0, so the hero ids run from 0
        // to 2. The second onRight leaves hero 1 selected for every check below.
        menu.SendMessage("onLeft");
        Assert.Equal(2, LTUIInterface.instance.getHeroId());
        menu.SendMessage("onRight");
        Assert.Equal(0, LTUIInterface.instance.getHeroId());
        menu.SendMessage("onRight");

        Assert.Equal(1, LTUIInterface.instance.getHeroId());
        Assert.Equal(UIconfig.HeroUpdate_name[1], Label(menu, "heroname"));
        Assert.True(Child(menu, "text1").gameObject.activeSelf);
        Assert.False(Child(menu, "text0").gameObject.activeSelf);
        Assert.Equal("select_ok", Child(menu, "select1").GetComponent<UISprite>().spriteName);
        // star3 and star4 take different sprites for hero 1, which puts this hero's boundary
        // between the two stars.
        Assert.Equal("smallstart", Child(menu, "stars/star3").GetComponent<UISprite>().spriteName);
        Assert.Equal("smallxiaoxinxin", Child(menu, "stars/star4").GetComponent<UISprite>().spriteName);
        Assert.True(Child(menu, "roles/hero1").GetComponent<Animation>().IsPlaying("special"));
        Assert.False(Child(menu, "roles/hero0").gameObject.activeSelf);
        Assert.Contains("[audio] plays hero_voice2", output.ToString());
    }

    [Fact]
    public void PlayOpensTheUpgradePanelForTheHeroAndShowsTheGame()
    {
        // onRight first, so the upgrade panel opens for hero 1 and shows that hero's name and
        // model rather than hero 0's.
        menu.SendMessage("onRight");
        menu.SendMessage("onPlay");
        GameObject upgrade = Panel("UpdatePropertyPanel");
        Assert.True(upgrade.activeSelf);
        Assert.False(menu.activeSelf);
        Assert.Equal(UIconfig.HeroUpdate_name[1], Label(upgrade, "heroname"));
        Assert.Equal("Lv.1", Label(upgrade, "level"));
        Assert.True(Child(upgrade, "gantanhao").gameObject.activeSelf);
        Assert.True(Child(upgrade, "roles/hero1").gameObject.activeSelf);
        Assert.False(Child(upgrade, "roles/hero0").gameObject.activeSelf);
        Assert.True(GameObject.Find("World").activeSelf);
    }

    [Fact]
    public void MenuButtonsReachTheirPagesAndPanels()
    {
        menu.SendMessage("onSm");
        menu.SendMessage("onKf");
        menu.SendMessage("onClickActionA");
        menu.SendMessage("onClickActionB");
        menu.SendMessage("onBaidu1813");
        Assert.True(Called("PaymentAPI.startMoreGame()"));
        Assert.True(Called("AldeniaAPI.openKefu()"));
        Assert.True(Called("openOldRank(\"\", \"normal\")"));
        Assert.True(Called("openOldRank(\"\", \"activity\")"));
        Assert.False(Child(menu, "roles/hero0/fx").gameObject.activeSelf);
        Assert.Contains("[url] http://m.18183.com/xcmzxdkp/158201.html", output.ToString());

        menu.SendMessage("onClickSetting");
        GameObject musicButton = Child(menu, "topleft/btns/setting/musicbtn").gameObject;
        // The button object goes as the message value, which Engine.Call passes on to a handler
        // that takes one parameter. The first click mutes and sets the Background sprite to
        // main_music. The pause of menu_music is checked only after the second click.
        menu.SendMessage("onClickMusic", musicButton);
        Assert.True(LTUIInterface.instance.IsMute);
        Assert.Equal("main_music", Child(musicButton, "Background").GetComponent<UISprite>().spriteName);
        menu.SendMessage("onClickMusic", musicButton);
        Assert.Contains("[audio] pauses menu_music", output.ToString());

        menu.SendMessage("onClickHelp");
        menu.SendMessage("onClickAbout");
        // After five frames the help panel's x scale is expected to be 0.5, compared to three
        // decimal places.
        Frames(5);
        Assert.Equal(0.5f, Panel("MainHelpPanel").transform.localScale.x, 3);
        Assert.True(Panel("MainAboutPanel").activeSelf);

        LTUIManager.instance.HidePanel("MainHelpPanel", false);
        LTUIManager.instance.HidePanel("MainAboutPanel", false);
        // Escape is down only during this one Engine.Frame, which clears the key at its end.
        // quitGame is checked after the help and about panels have been hidden.
        Engine.Frame(KeyCode.Escape);
        Assert.True(Called("MainActivity.quitGame()"));
    }
}
