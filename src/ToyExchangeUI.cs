/*
 * Toy exchange panel. Each time it is enabled, it shows the exchange label when IsCM is true and
 * the exchange button otherwise. The button opens the SDK view with the exchange key; close hides
 * the panel.
 */
using UnityEngine;

public class ToyExchangeUI : MonoBehaviour {

    public UILabel toyCard1Num;
    public UILabel toyCard2Num;
    public UILabel toyCard3Num;
    public UILabel toyCard4Num;
    public UILabel exchangeLabel;
	public UIButton exchageButton;
    public static string Name = "ToyExchangePanel";

    void OnEnable()
    {
        exchangeLabel.gameObject.SetActive(AldeniaManager.instance.aldeniaSDK.IsCM());
		exchageButton.gameObject.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
    }

    public void OnExchange()
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("","exchange");
    }
    public void OnClose()
    {
        LTUIManager.instance.HidePanel(Name, false);
    }
}
