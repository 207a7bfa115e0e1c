using UnityEngine;

/// <summary>
/// Controls the sounds on the main character.
/// </summary>
public class GoatScript : MonoBehaviour {
	
	
	private AudioSource[] player;
	
	
	// Use this for initialization
	void Start () {
		// Order matters: the first AudioSource plays on Jump, the second on Fire1, so the object
		// needs at least two.
		player = this.GetComponents<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () { 
		
		if(CFInput.GetButtonDown("Jump"))
		{
			player[0].Play();
		}
		
		if(CFInput.GetButtonDown("Fire1"))
		{
			player[1].Play();
		}
	}
}
