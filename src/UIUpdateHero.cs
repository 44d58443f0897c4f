using UnityEngine;

/// <summary>
/// The hero upgrade panel: the chosen hero's name, level and model, and its "!" mark while it can still level up.
/// </summary>
public class UIUpdateHero : MonoBehaviour
{
	const int MaxLevel = 10;

	public int curRoleId;

	public GameObject[] RolesAni;

	public UILabel heroName;

	public UILabel heroLevel;

	public GameObject gantanhao;

	public void FlushAll()
	{
		heroName.text = UIconfig.HeroUpdate_name[curRoleId];
		heroLevel.text = "Lv." + LTUIInterface.instance.getHeroLevel(curRoleId);
		for (int i = 0; i < RolesAni.Length; i++)
			RolesAni[i].SetActive(i == curRoleId);
	}

	public void ConditionToGantanhao()
	{
		gantanhao.SetActive(LTUIInterface.instance.getHeroLevel(curRoleId) < MaxLevel);
	}
}
