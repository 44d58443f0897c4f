/*
 * Drives the game's platform layer through a built scene whose Java bridge records each call as a
 * string. Each test builds the scene for one SDKType and then asserts either on the strings in
 * AndroidJavaObject.calls or on objects in the scene. The tests cover start-up order and how each
 * store SDK instance routes pay, buy, score, exit and rank calls. They also cover the two enemy
 * health bar kinds and a step log that must stay unsent.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    [Fact]
    public void StartUpInitsTheAldeniaSdkTheChannelSdkTheLogAndTheStoreSdk()
    {
        Program.BuildScene(SDKType.Qihoo);

        // Indices 0 and 1 pin the order: the Aldenia init on the current activity must come before
        // the launch log.
        Assert.Equal("com.aldenia.sdk.AldeniaAPI.init(com.unity3d.player.UnityPlayer.currentActivity)", AndroidJavaObject.calls[0]);
        Assert.Equal("com.aldenia.sdk.AldeniaAPI.sendLog(\"launch\")", AndroidJavaObject.calls[1]);
        // The channel SDK is expected to be BaiduSDK while the store instance is the Qihoo one, so
        // the two are picked separately.
        Assert.IsType<BaiduSDK>(AldeniaManager.instance.channelSDK);
        Assert.IsType<QihooSDKInstance>(SDKManager.instance.sdkInstance);
        Assert.True(Called("QhAPI.init(com.unity3d.player.UnityPlayer.currentActivity)"));
    }

    [Fact]
    public void EachStoreSdkTakesItsOwnCalls()
    {
        Program.BuildScene(SDKType.Aldenia);
        SDKInstance plain = SDKManager.instance.sdkInstance;
        // Assert.Same checks reference identity: the plain instance is expected to hold the very
        // Java class object of the Aldenia SDK.
        Assert.Same(AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass(), plain.mJavaClass);
        // Taking the count before pay and buy and comparing it afterwards shows that these two
        // make no Java calls on this instance.
        int calls = AndroidJavaObject.calls.Count;
        plain.pay(6, 1, "gift", 101);
        plain.buy("coin", 1, "mobile", 0);
        Assert.Equal(calls, AndroidJavaObject.calls.Count);
        plain.SubmitScore(5);
        plain.ExitGame();
        plain.ShowRank();
        Assert.True(Called("AldeniaAPI.addRankData(5)"));
        Assert.True(Called("PaymentAPI.exitGame()"));
        Assert.True(Panel(RankUI.Name).activeSelf);

        SDKFactory factory = new SDKFactory();
        SDKInstance qihoo = factory.CreateSDKInstance(SDKType.Qihoo);
        qihoo.Init();
        qihoo.pay(6, 1, "gift", 101);
        qihoo.buy("coin", 2, "alipay", 0);
        Assert.True(Called("QhAPI.pay(6, 1, \"gift\", 101)"));
        Assert.True(Called("QhAPI.buy(\"coin\", 2, \"alipay\", 0)"));

        SDKInstance baidu = factory.CreateSDKInstance(SDKType.Baidu);
        baidu.Init();
        baidu.ExitGame();
        Assert.True(Called("MainActivity.quitGame()"));

        // No Init is called here, yet the wdj init call is expected below, so creating or using
        // this instance issues it.
        SDKInstance wandoujia = factory.CreateSDKInstance(SDKType.WanDouJia);
        wandoujia.SubmitScore(7);
        wandoujia.ShowRank();
        Assert.True(Called("com.wdj.sdk.API.init(com.unity3d.player.UnityPlayer.currentActivity)"));
        Assert.True(Called("com.wdj.sdk.API.Submit(7)"));
        Assert.True(Called("com.wdj.sdk.API.ShowRank()"));
    }

    [Fact]
    public void EnemyHealthBarsShrinkWithDamageAndHideAtZero()
    {
        Program.BuildScene(SDKType.Aldenia);
        GameObject barObject = GameObject.Find("enemyBlood");
        enemyBlood bar = barObject.GetComponent<enemyBlood>();
        bar.Reset(100, 3);
        bar.curValue = 50;
        // Bar changes are read only after stepping frames, and the zero-health hide is expected
        // within a single frame.
        Frames(7);
        Assert.Equal("3", Label(barObject, "hp/level"));
        Assert.Equal(100, Child(barObject, "hp/blood").GetComponent<UISprite>().width);
        bar.curValue = 0;
        Engine.Frame();
        Assert.False(Child(barObject, "hp").gameObject.activeSelf);

        GameObject planeObject = GameObject.Find("enemyBloodPlane");
        enemyBloodPlane plane = planeObject.GetComponent<enemyBloodPlane>();
        plane.Reset(100, 2);
        plane.curValue = 25;
        Frames(7);
        Assert.Equal("2", Child(planeObject, "hp/level").GetComponent<TextMesh>().text);
        // 25 of 100 health gives an x scale of 0.25, compared to three decimal places; Reset then
        // brings it back to 1.
        Assert.Equal(0.25f, Child(planeObject, "hp/blood").localScale.x, 3);
        plane.Reset(100, 2);
        Frames(7);
        Assert.Equal(1f, Child(planeObject, "hp/blood").localScale.x, 3);
        plane.curValue = 0;
        Engine.Frame();
        Assert.False(Child(planeObject, "hp").gameObject.activeSelf);
    }

    [Fact]
    public void StepLogStaysBehindItsDateGate()
    {
        Program.BuildScene(SDKType.Aldenia);
        // Step 1 is expected to leave no sendLogObj1 object and to send no step1 log.
        DevieceLogManager.instance.sendStepLog(1);
        Assert.Null(GameObject.Find("sendLogObj1"));
        Assert.False(Called("sendLog(\"step1\")"));
    }
}
