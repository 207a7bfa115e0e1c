using UnityEngine;

public class ChangeScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Unity calls this only when this object has a Collider.
	/// </summary>
	void OnMouseDown() {
		Application.LoadLevel ("town");
	}
}
