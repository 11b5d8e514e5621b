/*
 * Holds a single array of vertex positions named permaVerts.
 */
using UnityEngine;

public class VertexData
{
	public Vector3[] permaVerts;
}
