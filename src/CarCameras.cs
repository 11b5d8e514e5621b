/*
 * Manages a car's cameras: at Start it disables every fixed camera, each assigned mirror and the
 * driver free-view script, and records the driver's view angles. Next steps through the fixed
 * cameras and then to index -1, meaning none. Update keeps the current camera's enabled state in
 * step with showFixedCams.
 */
using UnityEngine;

public class CarCameras : MonoBehaviour {
	
	public float viewDistance = 10.0f;
	public float viewHeight = 3.5f;
	public float viewDamping = 3.0f;
	public bool showFixedCams;
	
	public float viewMinDistance = 3.8f;
	public float viewMinHeight;
	
	public int startupFixedCam = 0;
	private int m_currentFixedCam;
	
	public Camera[] FixedCameras;
	public Camera MirrorLeft;
	public Camera MirrorRight;
	public Camera MirrorRear;
	public Transform CameraLookAtPoint;
	public Transform DriverFront;
	
	private Vector3 m_DriverViewAngles;
	
    public Vector3 getDriverViewAngles() {
		return m_DriverViewAngles;
	}
	
	// Use this for initialization
	void Start () {
		
		m_currentFixedCam = startupFixedCam;
		
		// An out-of-range startup index falls back to -1, which means no fixed camera is selected.
		if (m_currentFixedCam>=FixedCameras.Length)
			m_currentFixedCam=-1;
		
		
		for (int i=0; i<FixedCameras.Length; i++)
			FixedCameras[i].enabled = false;
		
		
		if (MirrorLeft)
			MirrorLeft.enabled = false;
		
		if (MirrorRight)
			MirrorRight.enabled = false;
		
		if (MirrorRear)
			MirrorRear.enabled = false;
		
		if (DriverFront)
		{
			CamFreeView script = DriverFront.GetComponent<CamFreeView>();
			if (script)
				script.enabled = false;
			
			m_DriverViewAngles = DriverFront.localEulerAngles;
		}
	}
	
	public void Next()
	{
		if (FixedCameras.Length==0) return;
		
		if (m_currentFixedCam>=0)
		{
			// Disables the current camera and advances the index. Past the last camera the cycle
			// returns to -1, e.g. with 3 cameras index 2 goes to -1, and the next call restarts at
			// 0.
			FixedCameras[m_currentFixedCam++].enabled = false;

			if (m_currentFixedCam<FixedCameras.Length)
				FixedCameras[m_currentFixedCam].enabled = true && showFixedCams;
			else
				m_currentFixedCam = -1;
		}
		else
		{
			m_currentFixedCam = 0;
			FixedCameras[m_currentFixedCam].enabled = true && showFixedCams;
		}
	}
	
	void Update()
	{
		if (m_currentFixedCam>=0)
		{
			if (showFixedCams && !FixedCameras[m_currentFixedCam].enabled)
				FixedCameras[m_currentFixedCam].enabled = true;
				
			if (!showFixedCams && FixedCameras[m_currentFixedCam].enabled)
				FixedCameras[m_currentFixedCam].enabled = false;
			
		}
	}
}
