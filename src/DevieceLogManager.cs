/*
 * Lazily created singleton that sends step logs. Each call, and only within a fixed year and month
 * on the local clock, spawns a new GameObject named after the step, carrying a NetLoader that
 * sends that step.
 */
using UnityEngine;
using System;

public class DevieceLogManager
{
	private static DevieceLogManager _instance = null;

	public static DevieceLogManager instance
	{
		get
		{
			if(_instance == null)
				_instance = new DevieceLogManager();
			return _instance;
		}
	}
	
	public void sendStepLog(int step)
	{

		//封测用
		if (DateTime.Now.Year != 2014 || DateTime.Now.Month != 7)
		{
			return;
		}
		
		GameObject go = new GameObject();
		go.name = "sendLogObj"+step;
		NetLoader sender = go.AddComponent<NetLoader>();
        sender.startSendLog(step);

	}
	
}
