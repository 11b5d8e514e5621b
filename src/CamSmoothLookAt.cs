/*
 * Moves a camera toward a position steered by the Sideways, Upwards and Forwards axes, and turns
 * it smoothly to face a target, aiming at the target rigidbody's center of mass when it has one.
 * The scroll wheel sets a clamped field of view that the camera eases toward. Disabling the
 * component restores the field of view read at Start.
 */
using UnityEngine;

public class CamSmoothLookAt : MonoBehaviour {
	public Transform target;

	private Vector3 m_Pos;
	private float m_fov;
	private float m_savedFov;
	private Camera m_Camera;

    public float damping = 6; 
	public float minFov = 10;
	public float maxFov = 60;
	public float fovSensitivity = 20;
	public float fovDamping = 4;
	public float moveSpeed = 2;
	public float moveDamping = 5;
		
	// Use this for initialization
	void Start () {
		m_Pos = transform.position;
		m_Camera = GetComponent<Camera>();
		if (m_Camera) {
			m_fov = m_Camera.fieldOfView;
			m_savedFov = m_Camera.fieldOfView;
		}
		if (rigidbody) {
			rigidbody.freezeRotation = true;
		}
	}
	
	void OnEnable () {
		m_Pos = transform.position;
		if (m_Camera) {
			m_fov = m_Camera.fieldOfView;
		}
	}
	
	void OnDisable () {
		if (m_Camera) {
			m_Camera.fieldOfView = m_savedFov;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () 
    {
		if (!target) return;
		
		Vector3 look;
		
		if (target.rigidbody) {
			look = target.rigidbody.worldCenterOfMass;
		}
		else {
			look = target.position;
		}
		
		float spd = moveSpeed*Time.deltaTime;
		m_Pos += Input.GetAxis("Sideways") * transform.right * spd;
		m_Pos += Input.GetAxis("Upwards") * transform.up * spd;
		// Forward motion uses the forward vector flattened onto the horizontal plane, so pushing
		// forward never changes height.
		m_Pos += Input.GetAxis("Forwards") * new Vector3(transform.forward.x, 0, transform.forward.z).normalized * spd;
		
		// Lerping by moveDamping*deltaTime closes that fraction of the gap each frame, e.g. 5*0.02
		// covers 10% of the remaining distance.
		transform.position = Vector3.Lerp(transform.position, m_Pos, moveDamping*Time.deltaTime);
		var rotation = Quaternion.LookRotation(look - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
		
		if (m_Camera) {
			m_fov -= Input.GetAxis("Mouse ScrollWheel")*fovSensitivity;
			m_fov = Mathf.Clamp(m_fov, minFov, maxFov);
			m_Camera.fieldOfView = Mathf.Lerp(m_Camera.fieldOfView, m_fov, fovDamping*Time.deltaTime);
		}
	}
}
