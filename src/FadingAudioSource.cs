using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class FadingAudioSource : MonoBehaviour {
	
	public enum FadeState {
		None,
		FadingOut,
		FadingIn
	}
	
	public AudioClip Clip {
		get {
			return audioSource.clip;
		}
	}
	
	public bool IsPlaying {
		get {
			return audioSource.isPlaying;
		}
	}
		
	public bool Loop {
		get {
			return audioSource.loop;
		}
	}
	
	public float Volume {
		get {
			return audioSource.volume;
		}
	}
	
	public float FadeOutThreshold = 0.05f;
	public float FadeSpeed = 0.05f;

	private AudioSource audioSource;
	private FadeState fadeState;
	private AudioClip nextClip;
	private bool nextClipLoop;
	private float nextClipVolume;
	
	/// <summary>
	/// Ignores null or the current clip. A playing source fades out first; otherwise it switches at
	/// once.
	/// </summary>
	public void Fade (AudioClip clip, float volume, bool loop) {
		// only fade if we got a new clip
		if ((clip == null) || (clip == audioSource.clip)) {
			return;
		}
		nextClip = clip;
		nextClipVolume = volume;
		nextClipLoop = loop;
		
		if (audioSource.enabled) {
			if (IsPlaying) {
				fadeState = FadeState.FadingOut;			
			} else {
				FadeToNextClip();
			}
		} else {
			FadeToNextClip();
		}
	}
	
	public void Play () {
		fadeState = FadeState.FadingIn;
		audioSource.Play();
	}
	
	public void Stop () {
		audioSource.Stop();
		fadeState = FadeState.None;
	}
	
	private void Awake () {
		audioSource = GetComponent<AudioSource>();
	}
	
	private void FadeToNextClip () {
		audioSource.clip = nextClip;
		audioSource.loop = nextClipLoop;
		if (audioSource.volume > nextClipVolume) {
			audioSource.volume = nextClipVolume;
		}
		fadeState = FadeState.FadingIn;
		if (audioSource.enabled) {
			audioSource.Play();			
		}
	}
	
	/// <summary>
	/// With the source disabled, Update does nothing and Fade swaps clips without fading.
	/// </summary>
	private void OnDisable () {
		audioSource.enabled = false;
		Stop ();
	}
	
	private void OnEnable () {
		audioSource.enabled = true;
		Play ();
	}
	
	/// <summary>
	/// Used to change the sound being played. fadeState
	/// is set to the state in which out sound is
	/// at, either fading out the current clip, fading
	/// in the new clip or there is no fading needed
	/// (i.e. no sound is being played).
	/// In case we are fading out to a new clip, a new
	/// clip is selected at the end of fading out.
	/// </summary>	
	private void Update () {
		if (!audioSource.enabled) {
			return;
		}
		if (fadeState == FadeState.FadingOut) {
			// Fading stops at the threshold, not zero. With the defaults, going from volume 1 to
			// 0.05 at 0.05 per second takes 19 s.
			if (audioSource.volume > FadeOutThreshold) {
				audioSource.volume -= FadeSpeed * Time.deltaTime;				
			} else {
				FadeToNextClip();
			}
		} else if (fadeState == FadeState.FadingIn) {
			// nextClipVolume is 0 until Fade is called, so Play before any Fade ends the fade-in
			// at once. The last step may overshoot the target by one frame's increment.
			if (audioSource.volume < nextClipVolume) {
				audioSource.volume += FadeSpeed * Time.deltaTime;	
			} else {
				fadeState = FadeState.None;
			}			
		}	
	}
}
