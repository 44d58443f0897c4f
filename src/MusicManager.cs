/*
 * Awake adds an AudioSource to this object and publishes the component in the static self, so
 * Awake must run before any call. Each public method loads a clip from "Sounds/" by a fixed name
 * and plays it once, over any sound still playing. For example, PlayPlayerChoose(2) loads
 * "Sounds/hero_voice2".
 */
using UnityEngine;

/// <summary>
/// Plays the short sounds of the menus, one clip a call.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public static MusicManager self;

	private AudioSource source;

	void Awake()
	{
		self = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	void Play(string clip)
	{
		source.PlayOneShot(Resources.Load("Sounds/" + clip, typeof(AudioClip)) as AudioClip);
	}

	public void playButtonClick()
	{
		Play("button_click");
	}

	public void PlayWelcomeToDota()
	{
		Play("welcome");
	}

	public void PlayPlayerChoose(int heroId)
	{
		Play("hero_voice" + heroId);
	}

	public void PlayChooseHero()
	{
		Play("choose_hero");
	}

	public void PlayDialogOut_In()
	{
		Play("dialog_in_out");
	}
}
