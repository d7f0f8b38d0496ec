/*
 * Turns this object each physics step so its forward axis points at the sphere.
 */
using UnityEngine;

public class Lookat : MonoBehaviour {

	public GameObject sphere;
	public float angle;
	public Rigidbody rb;



	 void FixedUpdate () {
		FollowTargetWithRotation (sphere.transform, 1, 1);
	}

	void FollowTargetWithRotation(Transform target, float distanceToStop, float speed){
		this.transform.LookAt (target);
	}
}
