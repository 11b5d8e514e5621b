using UnityEngine;

/// <summary>
/// Viewport camera works together with UIViewport to keep a camera-sized rectangle of the UI pointing at the
/// appropriate portion of the screen. Use it on a camera that's a child of a perspective camera that's facing
/// the UI which is a child of another orthographic camera.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera is the camera used to determine the screen space coordinates.
	/// If left alone, it will default to the main camera.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// When set, it defines the camera's top-left corner. Takes priority over
	/// the 'clipping' parameter.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// When set, it defines the camera's bottom-right corner. Takes priority
	/// over the 'clipping' parameter.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Cache camera.
	/// </summary>

	Camera mCam;

	/// <summary>
	/// Full size of the UI in respect to the camera's upper edge if the world.
	/// For example, if using a camera of height 1, this value will represent the orthographic size.
	/// </summary>

	public float fullSize = 1f;

	/// <summary>
	/// Cache initial values.
	/// </summary>

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	/// <summary>
	/// Update the camera's orthographic size.
	/// </summary>

	void LateUpdate ()
	{
		// Runs only when both corners are set. Otherwise rect and size stay as they were.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 p0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 p1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Pixels become normalized viewport units, and y comes from the bottom-right corner
			// because screen y grows upward. On 800x600, p0 (200,450) and p1 (600,150) give (0.25,
			// 0.25, 0.5, 0.5).
			Rect rect = new Rect(p0.x / Screen.width, p1.y / Screen.height,
				(p1.x - p0.x) / Screen.width, (p0.y - p1.y) / Screen.height);

			// With fullSize 1 and a rect half the screen high, the size is 0.5.
			float size = fullSize * rect.height;

			// Assigns only on change.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
