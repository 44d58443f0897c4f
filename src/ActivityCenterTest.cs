/*
 * Opens the Aldenia old rank page with an empty url and the type "activity", through the SDK that
 * AldeniaManager.instance holds.
 */
using UnityEngine;

public class ActivityCenterTest : MonoBehaviour
{
	public void OnActivity()
	{
		AldeniaManager.instance.aldeniaSDK.openOldRank("", "activity");
	}
}
