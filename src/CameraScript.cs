using UnityEngine;

public class CameraScript : MonoBehaviour {

	public float speed;
	Transform player;

	// Use this for initialization
	void Start() {
		player = GameObject.Find("CenterObject").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits CenterObject at speed degrees per second, only after cameraReached.
		if (GlobalValues.cameraReached) {
			this.transform.RotateAround (player.transform.position, Vector3.up, speed * Time.deltaTime);
		}
	}
}
