/*
 * Channel-specific SDKInstance subclasses that bind an Android Java class and forward calls to its
 * static methods. Baidu binds a class in Init and routes ExitGame to it. Qihoo does its setup only
 * on Android: it binds its API class, passes the current Unity activity to init, then forwards pay
 * and buy. Wandoujia runs its own initSDK lazily on the first ShowRank or SubmitScore, and
 * forwards those calls only on Android.
 */
using UnityEngine;

public class BaiduSDKInstance : SDKInstance
{
	//重写Init方法
	public override void Init()
	{
		mJavaClass = new AndroidJavaClass("com.duoku.platform.demo.single.MainActivity");
	}

	//重写退出游戏
	public override void ExitGame()
	{
		Debug.Log("Use Baidu Exit.");

		// The quit call is skipped when no Java class is bound.
		if(mJavaClass != null)
			mJavaClass.CallStatic("quitGame");
	}
}

public class QihooSDKInstance : SDKInstance
{
	//重写Init方法
	public override void Init()
	{
		//只有android平台才使用360SDK
		if(Application.platform == RuntimePlatform.Android)
		{

			Debug.Log("Init QihooSDK");
			mJavaClass = new AndroidJavaClass("com.aldenia.sdk360.sdk.QhAPI");
			Debug.Log("mJavaClass:" + mJavaClass);
			// The activity comes from UnityPlayer.currentActivity; both using blocks dispose their
			// Java references once init returns.
			using (AndroidJavaClass javaCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = javaCls.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					Debug.Log("Init QihooSDK Start");
					mJavaClass.CallStatic("init",activity);
					Debug.Log("Init QihooSDK End");
				}
			}
		}
	}

	//重写调用sdk的方法:Cash,Number,Props,Source 
	//				   cash 官方价格,Number 数量，Props 道具编号,Source 
    // 功能点来源,定义为： 1.无尽模式复活，2.无尽模式暂时记录本金额破记录 ，3.无尽模式暂停继续，4.无尽模式暂停重新开始，
    // 5.无尽模式暂停回到主菜单，6.无尽模式失败复活，7.无尽模式失败重新开始，8.无尽模式失败回到主菜单 ， 
    // 100.获取积木，101 礼包购买，102.金币购买，103.以后可能加的功能点。。
	public override void pay(int cash,int number,string props,int source = 1)
	{
		Debug.Log("QihooSDK pay: " + cash + " " + number + " " + props + " " + source  );
		// Off Android, Init leaves mJavaClass unset, so pay and buy only log there.
		if(mJavaClass != null)
			mJavaClass.CallStatic("pay",cash,number,props,source );
	}

	//重写调用sdk的方法 name 物品名称,number购买数量，coinType 可用币种('mobile','cmcard','cmpay','dianxin','cod','alipay','union','lighting','jd')
	//					coin 金币单价价格，建议直接传0(这里传0是sdk平台将全部金额存入账户，如果填写数量和单价sdk会按乘积存入账户)
	public override void buy(string name,int number,string coinType,int coin)
	{
		Debug.Log("QihooSDK buy: " + name + " " + number + " " + coinType + " " + coin  );
		if(mJavaClass != null)
			mJavaClass.CallStatic("buy",name,number,coinType,coin);
	}
}

public class WandoujiaSDKInstance : SDKInstance
{
	/// <summary>
	/// Set on the first initSDK call even off Android, so later rank and score calls do not retry
	/// initialisation.
	/// </summary>
	private bool isInit = false;
	public void initSDK()
	{
		// Marked before the platform check, so off Android the instance counts as initialised with
		// mJavaClass null.
		isInit = true;
		mJavaClass = null;
		if(Application.platform == RuntimePlatform.Android)
		{
			mJavaClass = new AndroidJavaClass("com.wdj.sdk.API");
			Debug.Log("mJavaClass:" + mJavaClass);
			using (AndroidJavaClass javaCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = javaCls.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaClass.CallStatic("init",activity);
				}
			}
		}
	}
	
	//重写显示排行榜
	public override void ShowRank()
	{
		if(!isInit)
			initSDK();
		
		// This check is what keeps the static call from running with a null class off Android.
		if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("ShowRankBySDK.");
			mJavaClass.CallStatic("ShowRank");
		}
	}

	//重写上传分数
	public override void SubmitScore (int score)
	{
		if(!isInit)
			initSDK();

		if(Application.platform == RuntimePlatform.Android)
		{
			// The Java side receives the score as a float.
			mJavaClass.CallStatic("Submit",((float)score));
		}
	}
}
