using UnityEngine;

/// <summary>
/// Plays the background music on the AudioController object (kept across scenes). Music plays
/// only while the Music setting is on; switching it off stops it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour
{
	public enum SoundToPlay
	{
		MENU_BACKGROUND
	}

	public AudioClip menuBackgroundMusic;

	public void LoadBackgroundMusic(SoundToPlay sound)
	{
		AudioSource music = GetComponent<AudioSource>();
		if (music == null)
		{
			music = gameObject.AddComponent<AudioSource>();
		}

		AudioClip clip = menuBackgroundMusic;
		switch (sound)
		{
			case SoundToPlay.MENU_BACKGROUND:
				clip = menuBackgroundMusic;
				break;
		}

		if (music.clip != clip)
		{
			music.Stop();
			music.clip = clip;
		}
		music.loop = true;
		music.volume = Constants.MUSIC_VOLUME;

		if (PlayerPrefs.GetInt(Constants.PLAYER_PREFS_MUSIC) == Constants.VALUE_MUSIC_OPTION_ON)
		{
			if (!music.isPlaying)
			{
				music.Play();
			}
		}
		else
		{
			music.Stop();
		}
	}
}
