// The start: plays Unity's part and no more. It builds the first scene, calls InitAldeniaManager, shows the
// main menu and runs the first frame.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        BuildScene(args.Length > 0 ? (SDKType)Enum.Parse(typeof(SDKType), args[0], true) : SDKType.Aldenia);
    }

    /// <summary>The first scene, as the game's scene file holds it.</summary>
    public static void BuildScene(SDKType type)
    {
        GameObject manager = new GameObject("AldeniaManager");
        AldeniaManager aldeniaManager = manager.AddComponent<AldeniaManager>();
        manager.AddComponent<RankManager>();
        manager.AddComponent<SDKManager>().type = type;
        manager.AddComponent<PaymentManager>();
        manager.AddComponent<ActivityCenterManager>();
        manager.AddComponent<ActivityCenterTest>();
        manager.AddComponent<MusicManager>();
        manager.AddComponent<UILoopMusicManager>();
        new GameObject("UIRoot").AddComponent<LTUIManager>();
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();
        GameObject world = new GameObject("World");
        world.transform.parent = game.transform;
        world.SetActive(false);
        foreach (string bar in new[] { "enemyBlood", "enemyBloodPlane" })
            ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/" + bar, typeof(GameObject)))).name = bar;

        aldeniaManager.InitAldeniaManager();
        LTUIManager.instance.ShowPanel("MainMenuPanel");
        Engine.Frame();
    }
}
