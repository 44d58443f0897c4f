using UnityEngine;

/// <summary>
/// Sits on the UI root; opens each panel from its view "UI/" + name once, under the root, and keeps the
/// UI state in LTUIInterface.
/// </summary>
public class LTUIManager : MonoBehaviour
{
	public static LTUIManager instance;

	void Awake()
	{
		instance = this;
	}

	public GameObject GetPanel(string name)
	{
		Transform panel = transform.FindChild(name);
		if (panel != null)
			return panel.gameObject;

		GameObject go = Instantiate(Resources.Load("UI/" + name, typeof(GameObject))) as GameObject;
		go.name = name;
		go.transform.parent = transform;
		return go;
	}

	public void ShowPanel(string name, int depth = 0)
	{
		GameObject panel = GetPanel(name);
		panel.SetActive(true);
		if (depth != 0)
			panel.GetComponent<UIPanel>().depth = depth;

		LTUIInterface.instance.preState = LTUIInterface.instance.state;
		LTUIInterface.instance.state = StateOf(name);
	}

	/// <summary>
	/// The previous state is kept, so a caller can still read where the panel was entered from.
	/// </summary>
	public void HidePanel(string name, bool destroy)
	{
		Transform panel = transform.FindChild(name);
		if (panel == null)
			return;

		panel.gameObject.SetActive(false);
		if (destroy)
			Destroy(panel.gameObject);

		if (LTUIInterface.instance.state == StateOf(name))
			LTUIInterface.instance.state = LTUIInterface.UI_STATE.END;
	}

	static int StateOf(string name)
	{
		switch (name)
		{
		case "MainMenuPanel":
			return LTUIInterface.UI_STATE.END;
		case "GameAccountPanel":
			return LTUIInterface.UI_STATE.GAMEACCOUNT;
		case RankUI.Name:
			return LTUIInterface.UI_STATE.RANK;
		default:
			return LTUIInterface.UI_STATE.PANEL;
		}
	}
}
