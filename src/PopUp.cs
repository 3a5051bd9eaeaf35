using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {

	public Text msg;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Desactive(){
		gameObject.SetActive (false);
	}

	void OnEnable(){
		
	}

	/// <summary>
	/// Sets the text before activating, so the popup is never shown with the previous message.
	/// </summary>
	public void ShowMensg(string str){
		msg.text = str;
		gameObject.SetActive (true);
	}
}
