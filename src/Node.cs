/*
 * A waypoint in a graph of nodes. NextNodes and MaxSpeedMultiplier are parallel lists, kept
 * index-aligned by AddNextNode and CleanUpNodes, so entry i of each describes the same link. Start
 * caches the position and drops destroyed links.
 */
using UnityEngine;
using System.Collections.Generic;

public class Node : MonoBehaviour
{

	private Vector3 position;
	public float nodeRadius;

	public List<Node> NextNodes;

	public const int BRAKE_DISTANCE_MAX=225;
	public List<float> MaxSpeedMultiplier = new List<float>();
	
	

	public Vector3 Position
	{
		get
		{
			return position;
		}
	}

	/// <summary>
	/// One link gives 0 and several give a random index from 0 to Count−1; no links logs an error
	/// and gives -1.
	/// </summary>
	public int FindSingleNextNodeIndex														
	{
		get
		{
			if (NextNodes.Count == 1)
			{
				return 0;
			}

			if (NextNodes.Count > 1)
			{
				return Random.Range(0, NextNodes.Count);
			}

			// Otherwise
			Debug.LogError("Looking for next node but none exists!", gameObject);
			return -1;
		}
	}

	// Use this for initialization
	void Start()
	{
		position = transform.position;
		CleanUpNodes();
	}

	public bool AddNextNode(Node nextNode)
	{
		if (!NextNodes.Contains(nextNode))
		{
			NextNodes.Add(nextNode);
			MaxSpeedMultiplier.Add(DetermineMaxSpeedMultiplier(nextNode));
			return true;
		}
		return false;
	}

	public void CleanUpNodes()
	{

		for (int index = 0; index<NextNodes.Count; index++)
		{
			if (NextNodes[index]==null)
			{
				NextNodes.RemoveAt(index);
				MaxSpeedMultiplier.RemoveAt(index);
				// Steps back so that the element shifted into this slot is checked too.
				index--;
			}

		}
	}

	public float DetermineMaxSpeedMultiplier(Node newNode)

	{
		float distanceToNode = Vector3.Distance(transform.position, newNode.transform.position);

		// A link 90 away gives 0.4, and anything beyond 225 gives 1.
		if (distanceToNode>BRAKE_DISTANCE_MAX)
		{
			distanceToNode = BRAKE_DISTANCE_MAX;										
		}

		distanceToNode = distanceToNode / BRAKE_DISTANCE_MAX;
		return distanceToNode;
	}
}
