using UnityEngine;

public class AutoRotate: MonoBehaviour {
	public bool stop;
	public float speed = 270.0f;
	public Vector3 vetor = Vector3.forward;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotation is scaled by frame time, so speed is in degrees per second about vetor; 270
		// turns three quarters a second.
		if(stop == false){
			transform.Rotate(vetor * Time.deltaTime * speed);
		}
	}
}
