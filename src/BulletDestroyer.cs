/*
 * Destroys its GameObject about 0.3 seconds after its first Update.
 */
using UnityEngine;

public class BulletDestroyer : MonoBehaviour {
	
	void Update () {
		// The guard stops Update from queuing another Invoke every frame.
		if(!IsInvoking("AutoDestruct")) {
			Invoke("AutoDestruct" , 0.3f);
		}
	}
	
	void AutoDestruct() {
		Destroy(gameObject);
	}
}
