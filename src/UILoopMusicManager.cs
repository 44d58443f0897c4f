/*
 * Awake adds its own AudioSource that loops "Sounds/menu_music" and sets self. PlayUIBackMusic and
 * PauseUIBackMusic then start or pause that one source.
 */
using UnityEngine;

/// <summary>
/// Loops the menu music.
/// </summary>
public class UILoopMusicManager : MonoBehaviour
{
	public static UILoopMusicManager self;

	private AudioSource source;

	void Awake()
	{
		self = this;
		source = gameObject.AddComponent<AudioSource>();
		source.clip = Resources.Load("Sounds/menu_music", typeof(AudioClip)) as AudioClip;
		source.loop = true;
	}

	public void PlayUIBackMusic()
	{
		source.Play();
	}

	public void PauseUIBackMusic()
	{
		source.Pause();
	}
}
