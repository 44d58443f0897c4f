using UnityEngine;

/// <summary>
/// On the object named Game; Visible shows the game world under it.
/// </summary>
public class Game : MonoBehaviour
{
	public void Visible()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(true);
	}
}
