using UnityEngine;

public class TornadoCollision : MonoBehaviour {
	CharacterController controller;
	public Vector3 pushSpeed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		controller = other.gameObject.GetComponent<CharacterController>();
		
		if (controller) {
			// Move shifts by pushSpeed at once; SimpleMove treats it as a speed, dropping y and
			// adding gravity.
			controller.Move(pushSpeed);
			controller.SimpleMove(pushSpeed);
		}
	}
}
