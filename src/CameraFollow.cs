using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	
	public Transform target;
	public float distance; // 3 Distance between camera and character
	public float height; // 1
	
	public float positionDamping; // 6
	public float rotationDamping; // 60
	
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; these are the defaults
	/// noted beside the fields.
	/// </summary>
	public void Reset()
	{
		distance = 3.0f;
		height = 1.0f;
		positionDamping = 6.0f;
		rotationDamping = 60.0f;
	}
	
	
	public void LateUpdate()
	{
		// With no target this logs once and disables the component, so LateUpdate stops running
		// until it is enabled again.
		ensureReferencesAreIntact();
		if (target == null)
		{
			return;
		}
		// Always calculate the ideal position based on the target’s position and rotation times the distance 
		// it should be at from the target and plus the height it should be off the ground
		Vector3 realPosition = target.position + target.up * height - target.forward * distance;
		// The rotation aims from the current position, not realPosition, so the camera turns
		// toward the target while it is still moving.
		Quaternion realRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
		
		// Apply the changes to our transform based on the realPosition and positionDamping / rotationDamping.
		transform.position = Vector3.MoveTowards(transform.position, realPosition, positionDamping * Time.deltaTime);
		transform.rotation = Quaternion.RotateTowards(transform.rotation, realRotation, rotationDamping * Time.deltaTime);
	}
	
	
	void ensureReferencesAreIntact()
	{
		if (target == null)
		{
			Debug.LogError("No target is set in the SmoothFollow Script attached to " + name);
			enabled = false;
		}
	}
}
