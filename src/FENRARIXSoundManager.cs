/*
 * Lazily creates one persistent manager that plays sounds as children of its own GameObject.
 * Background music uses a single looping FENRARIXSound that is reused and has its clip swapped.
 * Every other request gets a new effect object whose coroutine waits for playback to end, then
 * destroys it and drops it from the list. The two mute flags are pushed to listed sounds whenever
 * they are set, and to each new sound as it starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FENRARIXSoundManager : MonoBehaviour {

	public static FENRARIXSoundManager m_singleton;

	public static FENRARIXSoundManager GetInstance(){

		if (m_singleton == null) {
			GameObject go = new GameObject ("FENRARIXSoundManager");
			m_singleton = go.AddComponent<FENRARIXSoundManager> ();
			DontDestroyOnLoad (go);
		}

		return m_singleton;
	}

	List<FENRARIXSound> soundObjectList = new List<FENRARIXSound>();
	FENRARIXSound soundBGM;

	public bool bMuteSoundEffect {
		get { return m_muteSoundEffect; }
		set { 
			m_muteSoundEffect = value;
			applyEffectMute ();
		}
	}
	private bool m_muteSoundEffect;

	public bool bMuteSoundBgm {
		get { return m_muteSoundBgm; }
		set {
			m_muteSoundBgm = value;
			applyBGMMute ();
		}
	}
	private bool m_muteSoundBgm;
	public bool bVibrateEffect { get; set; }

	public void playSoundEffectByFileName(string effectToPlay, SoundType sType = SoundType.EFFECT) {
		if ( sType == SoundType.BGM ) {
			if ( soundBGM == null ) {
				soundBGM = createSound (effectToPlay, sType, true);
				// Listed so isAlreadyPlay finds the track that plays; the mute toggle skips it by type.
				soundObjectList.Add (soundBGM);
				soundBGM.play ();
			}else if ( ! isAlreadyPlay (effectToPlay) ) {
				soundBGM.setAudioClip (effectToPlay);
				soundBGM.play ();
			}
			soundBGM.mute = bMuteSoundBgm;
		} else {
			// Any type other than BGM is played as an effect.
			StartCoroutine (playSoundEffectByFileNameAndAutoDestroy (effectToPlay, SoundType.EFFECT));
		}
	}

	public IEnumerator playSoundEffectByFileNameAndAutoDestroy(string effectToPlay, SoundType sType = SoundType.EFFECT) {
		FENRARIXSound fenrarixSound = createSound (effectToPlay, sType);

		soundObjectList.Add (fenrarixSound);
		fenrarixSound.play ();
		fenrarixSound.mute = bMuteSoundEffect;
		// Checked once per frame end; the object and its list entry live until the clip stops.
		while ( fenrarixSound.isPlaying () ) {
			yield return new WaitForEndOfFrame();
		}
		Destroy (fenrarixSound.gameObject);
		soundObjectList.Remove (fenrarixSound);
	}

	public void applyBGMMute() {
		if ( soundBGM == null ) {
			return;
		}

		if ( m_muteSoundBgm ) {
			soundBGM.mute = true;
		} else {
			soundBGM.mute = false;
		}
	}

	public void applyEffectMute() {
		foreach ( FENRARIXSound s in soundObjectList ) {
			if ( s.type == SoundType.EFFECT ) {
				if ( m_muteSoundEffect ) {
					s.mute = true;
				} else {
					s.mute = false;
				}
			}
		}
	}

	private FENRARIXSound createSound (string effectToPlay, SoundType sType = SoundType.EFFECT, bool bLoop = false) {
		FENRARIXSound s = new FENRARIXSound (effectToPlay, sType, bLoop);
		s.gameObject.transform.parent = gameObject.transform;
		return s;
	}

	private bool isAlreadyPlay ( string effectToPlay ) {
		foreach ( FENRARIXSound s in soundObjectList ) {
			if ( s.gameObject.name == effectToPlay ) {
				return true;
			}
		}
		return false;
	}

	public IEnumerator playVibrate ( int playCount = 1 ) {
		// Vibrates only while bVibrateEffect is false. For playCount 3 it vibrates three times
		// with one-second waits between them and none after the last.
		if ( ! bVibrateEffect ) {	
			while ( playCount > 0 ) {
				Handheld.Vibrate ();
				
				playCount--;
				if ( playCount > 0 ) {
					yield return new WaitForSeconds (1);
				}
			}
		}
	}

	void Awake () {
		// Going through the setters also applies the flags to any sounds already listed.
		bMuteSoundEffect = false;
		bMuteSoundBgm = false;
	}
}
