using UnityEngine;

/// <summary>
/// Destroy this game object in 3 seconds. Used for instantiated objects.
/// </summary>
public class DestroyIn3Secs : MonoBehaviour {
	

	
	/// <summary>
	/// Start this instance.
	///that the object gets destroyed in 3 seconds.
	/// </summary>
	void Start () {
	
		// The delay is in seconds, counted from Start.
		Destroy(this.gameObject, 3);
	}
	
	void OnCollisionEnter(){
		
	}
		
	
}
