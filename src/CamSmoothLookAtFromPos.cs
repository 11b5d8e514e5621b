/*
 * Turns the camera smoothly toward a target's center of mass or position. When pos is set, it
 * places the camera positionY above pos and positionZ along its freshly turned forward axis, so a
 * negative value sits behind.
 */
using UnityEngine;

public class CamSmoothLookAtFromPos : MonoBehaviour 
{
	public Transform pos;
	public Transform target;
	public float damping = 6;
    public float positionZ = -10;
    public float positionY = 2;
		
	void LateUpdate () 
	{
		if (!target) return;
		
		Vector3 look;
		
		if (target.rigidbody)
			look=target.rigidbody.worldCenterOfMass;
		else
			look=target.position;
		
		var rotation = Quaternion.LookRotation (look-transform.position);
		transform.rotation=Quaternion.Slerp (transform.rotation,rotation,Time.deltaTime*damping);
		
		if (pos)
            transform.position = pos.transform.position + Vector3.up * positionY + transform.forward * positionZ;
	}
	
	void Start () 
	{
		if (rigidbody)
			rigidbody.freezeRotation=true;
	}
}
