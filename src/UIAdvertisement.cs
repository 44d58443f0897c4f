using UnityEngine;

/// <summary>
/// The ad panel's component. There is no ad service, so no scene holds this panel and instance stays null.
/// </summary>
public class UIAdvertisement : MonoBehaviour
{
	public static UIAdvertisement instance;

	public static string UIAdsName = "UIAdvertisementPanel";

	void Awake()
	{
		instance = this;
	}
}
