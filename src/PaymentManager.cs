using UnityEngine;

/// <summary>
/// Holds the carrier billing SDK; its answers come from the Java side.
/// </summary>
public class PaymentManager : MonoBehaviour
{
	public static PaymentManager instance;

	public PaymentSdk paymentSdk;

	void Awake()
	{
		instance = this;
		paymentSdk = new PaymentSdk();
	}

	public bool isSP()
	{
		return paymentSdk.mJavaClass.CallStatic<bool>("isSP");
	}
}

/// <summary>
/// C# side of the carrier billing SDK.
/// </summary>
public class PaymentSdk
{
	public AndroidJavaClass mJavaClass = new AndroidJavaClass("com.aldenia.payment.PaymentAPI");

	public bool isMusic()
	{
		return mJavaClass.CallStatic<bool>("isMusic");
	}

	public bool haveMoreGame()
	{
		return mJavaClass.CallStatic<bool>("haveMoreGame");
	}

	public void startMoreGame()
	{
		mJavaClass.CallStatic("startMoreGame");
	}

	public void exitGame()
	{
		mJavaClass.CallStatic("exitGame");
	}
}
