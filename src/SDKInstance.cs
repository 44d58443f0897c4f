/*
 * Base channel wrapper whose defaults route to shared game services. Init borrows AldeniaSDK's
 * Java class, ShowRank opens the in-game rank panel, SubmitScore adds rank data through
 * AldeniaSDK, and ExitGame goes through PaymentManager. pay and buy do nothing unless overridden.
 */
using LitJson;
using UnityEngine;

public class SDKInstance
{
    protected UnityEngine.AndroidJavaClass _mJavaClass;

    public virtual void Init()
    {
        _mJavaClass = AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass();
    }

	public AndroidJavaClass mJavaClass
	{
		get { return _mJavaClass; }
		set { _mJavaClass = value; }
	}

    public virtual void pay(int cash, int number, string props, int source = 1)
    {

    }

    public virtual void buy(string name, int number, string coinType, int coin)
    {
    
    }

    public virtual void ShowRank()
    {
        // Same panel name as RankUI.Name.
        LTUIManager.instance.ShowPanel("UIRankPanel", 1210);
    }

    public virtual void SubmitScore( int score )
    {
        AldeniaManager.instance.aldeniaSDK.addRankData(score);
    }

    public virtual void ExitGame()
    {
        PaymentManager.instance.paymentSdk.exitGame();
    }


}
