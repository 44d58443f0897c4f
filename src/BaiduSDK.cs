using UnityEngine;

/// <summary>
/// The Baidu channel SDK, through BaiduSDKInstance.
/// </summary>
public class BaiduSDK : BaseSDK
{
	private BaiduSDKInstance sdkInstance = new BaiduSDKInstance();

	public override void initSDK()
	{
		sdkInstance.Init();
	}

	public override void exitGame()
	{
		sdkInstance.ExitGame();
	}
}
