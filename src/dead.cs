/*
 * Marks the entering object's Balance dead when a Dead-tagged collider enters a MustGameOver
 * trigger.
 */
using UnityEngine;

public class dead : MonoBehaviour {	
	
	void OnTriggerEnter(Collider col) {
		if(gameObject.tag.Equals("MustGameOver") && col.gameObject.tag.Contains("Dead")) {
			Balance b = col.gameObject.GetComponentInParent<Balance>();
			b.isDead = true;	
		}			
	}		
}
