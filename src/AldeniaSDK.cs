using UnityEngine;

/// <summary>
/// C# side of the Aldenia Android SDK. Calls go to its Java class; the Java side answers by SendMessage to
/// this object (onGotGameRank, onUpdateNickName). The beat-rate answer goes to RankManager on the same object.
/// </summary>
public class AldeniaSDK : MonoBehaviour
{
	public delegate void OnGotGameRankCallback(string data);

	private AndroidJavaClass mJavaClass;

	private OnGotGameRankCallback gameRankCallback;

	public void initSDK()
	{
		mJavaClass = new AndroidJavaClass("com.aldenia.sdk.AldeniaAPI");
		using (AndroidJavaClass javaCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = javaCls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("init", activity);
			}
		}
	}

	public AndroidJavaClass GetSDKJavaClass()
	{
		return mJavaClass;
	}

	public bool IsHaveInternet
	{
		get { return mJavaClass.CallStatic<bool>("IsHaveInternet"); }
	}

	public bool IsCM()
	{
		return mJavaClass.CallStatic<bool>("IsCM");
	}

	public string getNickName()
	{
		return mJavaClass.CallStatic<string>("getNickName");
	}

	public void addRankData(int score)
	{
		mJavaClass.CallStatic("addRankData", score);
	}

	public void getBeatRat(int score)
	{
		mJavaClass.CallStatic("getBeatRat", score);
	}

	public void openOldRank(string url, string type)
	{
		mJavaClass.CallStatic("openOldRank", url, type);
	}

	public void openKefu()
	{
		mJavaClass.CallStatic("openKefu");
	}

	public void UpdateNickName(string name)
	{
		mJavaClass.CallStatic("UpdateNickName", name);
	}

	public void getGameRank(OnGotGameRankCallback callback)
	{
		gameRankCallback = callback;
		mJavaClass.CallStatic("getGameRank");
	}

	void onGotGameRank(string data)
	{
		if (gameRankCallback != null) gameRankCallback(data);
	}

	void onUpdateNickName(string result)
	{
		UpdateNicknameUI.self.UpdateName(result == "1");
	}
}
