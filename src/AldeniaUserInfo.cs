using UnityEngine;

/// <summary>
/// One row of the leaderboard, or the player's own entry when mySelf is set.
/// </summary>
public class AldeniaUserInfo
{
	public string userId;
	public string nickName;
	public string score;
	public int rank;
	public bool mySelf;

	public void LogShow()
	{
		Debug.Log("userId:" + userId + " nickName:" + nickName + " score:" + score + " rank:" + rank + " mySelf:" + mySelf);
	}
}
