/*
 * Holds references for a car's avoidance of a target, but every method body is empty.
 */
using UnityEngine;

public class CarAvoidance : MonoBehaviour
{
	public GameObject currentCar;
	public CarControl control;
	public CarDamage damage;
	public Transform target;
	public float distance;

	public bool isAI;

	public void Start()
	{
	}


	public void Update()
	{
	}

	public void LocalAvoidance()
	{
	}
}
