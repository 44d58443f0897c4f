/*
 * Plain data holders for an activity: a status defaulting to -1, plus its type, image and value.
 */
using UnityEngine;
using LitJson;


public class AldeniaActivity
{
    public AldeniatActivityData data;

	public int status = - 1;
}


public class AldeniatActivityData{

	public int type = -1;
	public string image = string.Empty;
	public string value = string.Empty;
}
