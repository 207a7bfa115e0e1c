/*
 * Spawns the explosion prefab, and for some tags the afterEffect prefab, at offsets from this
 * object's position when instantiate is called with a tag. Each tag also sets its own destroy
 * delays for this object or for the spawned copies. The exploded flag stops the gas_station,
 * powerbox, barrel1 and gas_bottle cases from firing twice; the hydrant, Untagged and gas_tank
 * cases do not check it.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {


	public GameObject explosion;
	public GameObject afterEffect;
	
	/// <summary>
	/// Only four tag cases set this flag and nothing resets it, so each of those fires at most once
	/// per component.
	/// </summary>
	bool exploded = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter (Collision collision)
	{
		if(collision.gameObject.tag == "Player"){
		}
	}
	
	/// <summary>
	/// The ifs are not chained, but a tag can equal only one of the strings, so at most one case
	/// runs. Any other tag does nothing.
	/// </summary>
	public void instantiate(string tag){
		if(tag == "hydrant")
		{
			// The hydrant case spawns at this object's own height, while every other case raises
			// the explosion by 1.5 units.
			Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z), new Quaternion(0,1,1,0));
			Destroy (this.gameObject);
		}
		if(tag == "Untagged")
		{
			Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y+1.5f, transform.position.z), new Quaternion(0,1,1,0));
			Destroy (this.gameObject);
		}
		if(tag == "gas_tank")
		{
			Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y+1.5f, transform.position.z), new Quaternion(0,1,1,0));
			// The cast is needed because Instantiate returns Object. The after-effect is removed
			// after 20 seconds, this object after 3.
			GameObject spawnedAfterEffect = (GameObject) Instantiate (afterEffect, new Vector3 (transform.position.x, transform.position.y+1, transform.position.z), new Quaternion(0,1,1,0));
			Destroy (this.gameObject, 3);
			Destroy(spawnedAfterEffect, 20);
		}
		if(tag == "gas_station" && exploded == false)
		{
			Debug.Log("drinnen");
			Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y+1.5f, transform.position.z), new Quaternion(0,1,1,0));
			// This after-effect is shifted 6 units along z. The gas_station object is never
			// destroyed, so only the flag blocks a repeat.
			Instantiate (afterEffect, new Vector3 (transform.position.x, transform.position.y+1, transform.position.z+6), new Quaternion(0,1,1,0));
			exploded = true;
		}
		if(tag == "powerbox" && exploded == false)
		{
			GameObject spawnedExplosion = (GameObject) Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y+1.5f, transform.position.z), new Quaternion(0,1,1,0));
			exploded = true;
			// Only the spawned explosion is removed, after 10 seconds; the powerbox object stays.
			Destroy (spawnedExplosion, 10);

		}
		if(tag == "barrel1" && exploded == false)
		{
			Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y+1.5f, transform.position.z), new Quaternion(0,1,1,0));
			
			Destroy (this.gameObject, 1);
			exploded = true;
		}
		if(tag == "gas_bottle" && exploded == false)
		{
			Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y+1.5f, transform.position.z), new Quaternion(0,1,1,0));
			
			Destroy (this.gameObject, 1);
			exploded = true;
		}
	}
}
