using UnityEngine;

/// <summary>
/// Sends the launch log through the Aldenia Java class.
/// </summary>
public class LogSender : MonoBehaviour
{
	public void Initialize()
	{
		GetComponent<AldeniaSDK>().GetSDKJavaClass().CallStatic("sendLog", "launch");
	}
}
