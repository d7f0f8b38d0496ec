/*
 * Deals damage when this spinning body part strikes an opponent part whose tag contains "Dead". It
 * knocks the opponent back, lowers its Balance health and spawns a hit effect at the contact
 * point, and canHit allows at most one hit per 0.3 seconds.
 */
using UnityEngine;

public class MainCharController : MonoBehaviour {

	public GameObject effect;
	private float lastPulse=0;

	private float explosionStrength = 25;
    	
    

	/// <summary>
	/// Returns true and restarts the cooldown only when more than 0.3 seconds have passed since the
	/// last accepted hit.
	/// </summary>
	public bool canHit(){
		if (Time.time - lastPulse > 0.3f) {
			lastPulse = Time.time;
			return true;
		}
		return false;
	}

	void OnCollisionEnter(Collision collision){
		var mover = collision.gameObject.GetComponentInParent<moveTowards> ();
		var bHealth = collision.gameObject.GetComponentInParent<Balance> ();
		var my = GetComponentInParent<Balance> ();

		if (mover != null) {
			var rb = GetComponent<Rigidbody> ();
			// Needs an angular speed of at least 5; the damage is half of it, so a speed of 8
			// deals 4. Parts named "Arm" only play sound 2.
			if (rb.angularVelocity.magnitude >= 5 && collision.gameObject.tag.Contains ("Dead")) {
				if (!collision.gameObject.name.Contains ("Arm")) {
					if (canHit ()) {
						mover.PunchedBackWard ();
						bHealth.ReduceHealth (rb.angularVelocity.magnitude/2);
						my.ReduceHealth (-1);
                        Debug.Log(this.gameObject.name + " Hit " + collision.gameObject.name);

                        Vector3 hitpos = collision.contacts[0].point;
                        SoundManager.current.Play(6, false);
                        ShowHitEffect(hitpos, collision.gameObject.transform);
					}
				} else {
                    SoundManager.current.Play(2, false);
                }
			}
		}
	}
    	
	/// <summary>
	/// The effect is parented to the struck object so it moves with it, and is destroyed after 1
	/// second.
	/// </summary>
	public void ShowHitEffect(Vector3 pos, Transform parent){
		GameObject hitEffect = Instantiate (effect);
		hitEffect.transform.SetParent (parent);
		hitEffect.transform.position = pos;
		Destroy (hitEffect, 1);
	}
	
}
