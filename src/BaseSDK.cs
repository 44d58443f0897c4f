using UnityEngine;

/// <summary>
/// The channel SDK that AldeniaManager starts and that the main menu asks to leave the game.
/// </summary>
public abstract class BaseSDK : MonoBehaviour
{
	public abstract void initSDK();

	public abstract void exitGame();
}
