/*
 * Nickname panel that reads the SDK's nickname in Awake and shows it when enabled. The field is
 * cleared on the first edit, and OnConfirm sends the chosen name to AldeniaSDK.UpdateNickName.
 * UpdateName(true) hides this panel, shows the rank panel and sends it GetGameRank.
 */
using UnityEngine;

public class UpdateNicknameUI : MonoBehaviour
{
    public static string Name = "UpdateNicknamePanel";
    public UILabel inputText;

    public static UpdateNicknameUI self;

    /// <summary>
    /// Never reset, so only the first OnEditor on this instance clears the field.
    /// </summary>
    private bool isEditor;

    private string nickName = string.Empty;

    public void OnEditor()
    {
        if (!isEditor)
        {
            isEditor = true;
            inputText.text = string.Empty;
        }
    }

    void Awake()
    {
        self = this;
        nickName = AldeniaManager.instance.aldeniaSDK.getNickName();
    }

    void OnEnable()
    {
        if (nickName != string.Empty)
        {
            inputText.text = nickName;
        }
    }

    public void OnConfirm()
    {
        MusicManager.self.playButtonClick();
        string name = nickName;
		// If the field was never edited, the shown current nickname is sent.
		if(isEditor){
        	name = inputText.text;
			// An edited but empty field falls back to the nickname read from the SDK at this
			// moment.
			if(inputText.text == string.Empty)
			{
				name = AldeniaManager.instance.aldeniaSDK.getNickName();
			}
		}

        Debug.Log(name);

        AldeniaManager.instance.aldeniaSDK.UpdateNickName(name);
    }

    public void UpdateName(bool isOk)
    {
        if (isOk)
        {

            LTUIManager.instance.HidePanel(Name, false);

            LTUIManager.instance.ShowPanel(RankUI.Name, 0);

            LTUIManager.instance.GetPanel(RankUI.Name).SendMessage("GetGameRank");
        }
    }
}
