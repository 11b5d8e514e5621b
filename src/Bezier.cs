using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so the component does nothing.
/// </summary>
public class Bezier : MonoBehaviour 
{
	/// <summary>
	/// A convenient initialization point
	/// </summary>
	void Start () 
	{
 
	}
 

	/// <summary>
	/// The method that's called every frame
	/// </summary>
	void Update () 
	{
 
	}
}
