/*
 * Plays the "car" clip when the object collides. Update then destroys the AudioSource once the
 * clip ends, so a later collision can create and play a new one.
 */
using UnityEngine;

public class SoundCar : MonoBehaviour {
	AudioSource player;
	public float distanceSound;
	public float setVolume;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (player && !player.isPlaying)
			Destroy (player);
	}
	
	void OnCollisionEnter(Collision collision) {
		player = gameObject.GetComponent<AudioSource> ();
		// If an AudioSource already exists, this collision plays nothing.
		if (player == null) {
			player = gameObject.AddComponent<AudioSource> ();
			
			player.clip = Resources.Load ("car") as AudioClip;
			player.maxDistance = distanceSound;
			player.volume = setVolume;
			player.Play ();
		}
	}
}
