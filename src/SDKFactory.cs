/*
 * Maps an SDKType to its channel subclass; any other value gets the base SDKInstance with its
 * AldeniaSDK-based defaults.
 */
using UnityEngine;

public class SDKFactory
{
	public SDKInstance CreateSDKInstance(SDKType type)
	{
		switch(type)
		{
		case SDKType.Qihoo:
			return new QihooSDKInstance();
		case SDKType.Baidu:
			return new BaiduSDKInstance();
		case SDKType.WanDouJia:
			return new WandoujiaSDKInstance();
		default:
			return new SDKInstance();
		}
	}
}
