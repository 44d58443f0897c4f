using UnityEngine;

/// <summary>
/// Sends one step's log through the Aldenia Java class, then removes its own object.
/// </summary>
public class NetLoader : MonoBehaviour
{
	public void startSendLog(int step)
	{
		AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass().CallStatic("sendLog", "step" + step);
		Destroy(gameObject);
	}
}
