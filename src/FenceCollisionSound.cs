using UnityEngine;

/// <summary>
/// Needs an AudioSource on this GameObject.
/// </summary>
public class FenceCollisionSound : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each new hit restarts the clip from its start.
	/// </summary>
	void OnCollisionEnter () {
		// When something hits the fence,
		// play the attached sound effect.
		audio.Play ();  
	}
}
