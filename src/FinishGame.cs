/*
 * Sets finished to true when this object enters a trigger whose collider is tagged FinishLine.
 */
using UnityEngine;

public class FinishGame : MonoBehaviour {

	public bool finished;

	public CarControl m_carControl;



	public void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.collider.tag == "FinishLine")
		{
			finished = true;
		}
	}

	void Update ()
	{

	}
}
