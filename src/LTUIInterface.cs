using UnityEngine;

/// <summary>
/// Lazy singleton with the UI state that the panels share: the current and the previous panel code, the
/// chosen hero and the music switch.
/// </summary>
public class LTUIInterface
{
	public class UI_STATE
	{
		public const int END = 0;//只有主菜单
		public const int PANEL = 1;
		public const int GAMEACCOUNT = 2;
		public const int RANK = 21;
	}

	private static LTUIInterface _instance = null;

	public static LTUIInterface instance
	{
		get
		{
			if(_instance == null)
				_instance = new LTUIInterface();
			return _instance;
		}
	}

	public bool IsMute;

	public int state = UI_STATE.END;

	public int preState = UI_STATE.END;

	private int heroId;

	public void setHeroId(int id)
	{
		heroId = id;
	}

	public int getHeroId()
	{
		return heroId;
	}

	public int getHeroLevel(int id)
	{
		return PlayerPrefs.GetInt("heroLevel" + id, 1);
	}

	public int getState()
	{
		return state;
	}

	public int getPreState()
	{
		return preState;
	}
}
