/*
 * Fires a bullet from the muzzle when Jump or Fire1 is pressed, playing the "getHit" animation
 * first. Awake loads the bullet prefab once, and attack starts DelayedShot, which spawns a copy at
 * the muzzle and launches it.
 */
using UnityEngine;
using System.Collections;

public class MachineGun : MonoBehaviour
{
	public Transform muzzleTransform ;

	GameObject bullet ;
	GameObject instantiatedBullet ;

	Quaternion bulletRotation = new Quaternion(0.7f,0.0f,0.0f,0.7f) ;
		
	void Awake() {
		bullet=Resources.Load("Bullet") as GameObject ;
		bullet.rigidbody.AddForce(transform.forward * 100000.0f) ;
	}

	void Update () {
		if(CFInput.GetButtonDown("Jump")) {
			attack(0);
		}
		
		if(CFInput.GetButtonDown("Fire1")) {		
			attack(1);
		}
	}

	IEnumerator DelayedShot(float delay) {
		yield return new WaitForSeconds(delay);

		instantiatedBullet = Instantiate(bullet,muzzleTransform.position,muzzleTransform.rotation * bulletRotation) as GameObject;
		// Velocity is assigned directly: 20 units per second along the muzzle's forward axis,
		// converted to world space.
		instantiatedBullet.rigidbody.velocity = muzzleTransform.TransformDirection(Vector3.forward * 20.0f);

		yield break;
	}

	void attack(int action)
	{
		if(action == 0) {
			animation.Play("getHit");
			StartCoroutine("DelayedShot",0);
		}
		
		if(action == 1) {
			animation.Play("getHit");
			StartCoroutine("DelayedShot",0);
		}
	}
}
