/*
 * Marks the colliding body's parent Balance dead: a Ground object needs the exact PlayerDead tag,
 * and a MustGameOver object accepts any tag containing Dead.
 */
using UnityEngine;

public class CheckDead : MonoBehaviour {

	public string tag;

	void OnCollisionEnter (Collision col) {
		if(this.gameObject.tag.Equals("Ground") && col.gameObject.tag.Equals("PlayerDead")) {
			Balance b = col.gameObject.GetComponentInParent<Balance>();
			b.isDead =true;
		}	
		if(this.gameObject.tag.Equals("MustGameOver") && col.gameObject.tag.Contains("Dead")) {
			Balance b = col.gameObject.GetComponentInParent<Balance>();
			b.isDead =true;
		}		
	}
}
