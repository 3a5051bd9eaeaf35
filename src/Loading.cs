using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	public Slider progressBar;
	private AsyncOperation async;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (async != null){
			// Progress runs from 0 to 1, so the slider expects a range of 0 to 100.
			progressBar.value = async.progress * 100;
			Debug.Log("progress: " + async.progress * 100);
		}
	}

	public IEnumerator GoToScene(string sceneName){
		// The operation is stored before yielding, so Update can track it while it loads.
		async = Application.LoadLevelAsync (sceneName);
		yield return async;
	}
}
