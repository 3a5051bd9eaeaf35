/*
 * Mirrors GameCore's audioOn flag into a mute toggle and a set of audio sources at start, and
 * writes toggle changes back to that flag and to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioControl : MonoBehaviour {

	public Toggle audioToggle;

	public AudioSource[] audios;
	// Use this for initialization
	void Start () {
		if(GameCore.Instancia.audioOn == true){
			// The toggle is inverted: checked means muted, so audioOn true leaves it unchecked.
			audioToggle.isOn = false;
			foreach(AudioSource audio in audios){
				audio.mute = false;
			}
		}else{
			audioToggle.isOn = true;
			foreach(AudioSource audio in audios){
				audio.mute = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void toggleAudioMute(){
		
		if(audioToggle.isOn){
			foreach(AudioSource audio in audios){
				audio.mute = true;
			}
			GameCore.Instancia.audioOn = false;
			PlayerPrefs.SetInt("audioOn", 0);
		}else{
			foreach(AudioSource audio in audios){
				audio.mute = false;
			}
			GameCore.Instancia.audioOn = true;
			PlayerPrefs.SetInt("audioOn", 1);
		}
		PlayerPrefs.Save();
	}

}
