/*
 * Persistent singleton whose Start builds the SDKInstance for the Inspector-set type and calls
 * Init on it; sdkInstance stays null until Start has run.
 */
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    public static SDKManager instance;

    public SDKInstance sdkInstance;

    public SDKType type;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        SDKFactory factory = new SDKFactory();

        sdkInstance = factory.CreateSDKInstance(type);

        sdkInstance.Init();
    }
}
