using UnityEngine;

/// <summary>
/// Holds the last run's score, its added score and its distance, handed over by the run.
/// </summary>
public class ActivityCenterManager : MonoBehaviour
{
	public static ActivityCenterManager instance;

	public int runScore;

	public int addScore;

	public int runDistance;

	void Awake()
	{
		instance = this;
	}

	public int GetPlayerRunScoreWithAdd()
	{
		return runScore + addScore;
	}

	public int GetPlayerRunDistance()
	{
		return runDistance;
	}
}
