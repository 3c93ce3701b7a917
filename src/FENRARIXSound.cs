/*
 * Wraps one AudioSource on its own new GameObject, named after the clip key, whose clip comes from
 * the resources manager; background music starts at half volume.
 */
using UnityEngine;

public class FENRARIXSound {

	public SoundType type {
		get;
		private set;
	}

	private bool m_mute;

	public bool mute {
		get { return m_mute; }
		set {
			m_mute = value;
			audioMute ();
		}
	}

	public GameObject gameObject {
		get;
		private set;
	}
	
	AudioSource m_audioSource;

	public FENRARIXSound (string effectToPlay, SoundType sType = SoundType.EFFECT, bool isLoop = false) {

		gameObject = new GameObject(effectToPlay);
		m_audioSource = gameObject.AddComponent<AudioSource> ();

		if ( sType == SoundType.BGM )
			m_audioSource.volume = 0.5f;

		m_audioSource.rolloffMode = AudioRolloffMode.Linear;
		m_audioSource.loop = isLoop;
		type = sType;

		setAudioClip (effectToPlay);

	}

	public void setAudioClip (string effectToPlay) {
		// Setting a component's name renames its GameObject, so the object's name tracks the
		// current clip, which the sound manager's isAlreadyPlay compares against.
		m_audioSource.name = effectToPlay;
		m_audioSource.clip = FENRARIXResourcesManager.GetInstance().GetAudioClip(effectToPlay);
	}

	public void audioMute() {
		// The mute setter calls this, so each change of the flag reaches the AudioSource.
		m_audioSource.mute = mute;
	}

	public AudioSource play () {
		m_audioSource.Play ();
		return (m_audioSource);
	}

	public void stop () {
		m_audioSource.Stop ();
	}

	/// <summary>
	/// Returns true while the clip is still playing.
	/// </summary>
	public bool isPlaying () {
		return ( m_audioSource.isPlaying );
	}
}
