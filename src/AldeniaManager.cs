/*
 * Persistent component that Awake publishes as the static instance. InitAldeniaManager fetches the
 * sibling AldeniaSDK and LogSender and initialises the SDK. It then adds a BaiduSDK channel
 * component and initialises it, and initialises the log sender last.
 */
using UnityEngine;

[RequireComponent(typeof(AldeniaSDK), typeof(LogSender))]

public class AldeniaManager : MonoBehaviour {


	public AldeniaSDK aldeniaSDK;

	public static AldeniaManager instance;

	
	public LogSender logSender;

	public BaseSDK channelSDK;

	// Use this for initialization
	void Awake () 
	{
		DontDestroyOnLoad (gameObject);	
		instance = this;


	}
	public void InitAldeniaManager()
	{
		
		DontDestroyOnLoad (gameObject);	

		logSender = GetComponent<LogSender> ();

		aldeniaSDK = GetComponent<AldeniaSDK>();

		aldeniaSDK.initSDK();

    	initChannelSDK();

		logSender.Initialize();
	}

    void initChannelSDK()
    {
        channelSDK = gameObject.AddComponent<BaiduSDK>();

        if (channelSDK != null)
        {
            channelSDK.initSDK();
        }
    }
}
