/*
 * Draws a light icon at this object's position in the Scene view while it is selected.
 */
using UnityEngine;

public class RadiusGizmo : MonoBehaviour {

	void OnDrawGizmosSelected()
	{
		Gizmos.DrawIcon(transform.position,"Light Gizmo.tiff",true);
	}
}
