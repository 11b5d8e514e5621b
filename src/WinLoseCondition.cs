/*
 * Decides how the run ends for the player car: touching a FinishLine trigger finishes it, and a
 * Fail trigger or staying near a cop too long busts it. arrestTime grows by a second per second
 * while a cop is in contact and shrinks when none is. The busted bar shows it as a fraction of 10
 * s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinLoseCondition : MonoBehaviour {


	public float arrestTime;
	public bool canArrest;
	public bool arrested;
	public GameObject busted;
	public GameObject finished;
	public UISlider bustedBar;
	public float distance;
	public GameObject[] copCars;
	public GameObject pauseMenu;

	private bool complete;



	void Start() 
	{ 
		complete = false;
		Camera.main.GetComponent<Spawner>().enabled = true;
		bustedBar = GameObject.Find("InGameMenu/Panel/Centre/BustedBar").GetComponent<UISlider>();

	}
	
	void Update() 
	{

		// An arrestTime of 5 fills the bar halfway, and 10 fills it.
		bustedBar.sliderValue = arrestTime/10;

		if(canArrest)
		{
			ArrestPlayer(10f);	
		}

		if(!canArrest && arrestTime > 0)
		{
			arrestTime -= 1 * Time.deltaTime;
		}




	}

	void OnTriggerStay(Collider hit)
	{
		if(hit.gameObject.collider.tag == "FinishLine")
		{
			Finished();
		}
		
		if(hit.gameObject.collider.tag == "Fail")
		{
			Busted();
		}

		if (hit.collider.tag == "cop")
		{
			canArrest = true;
		}
	}
	
	
	void OnTriggerExit(Collider hit)
	{
		// Leaving any trigger clears the flag, not only a cop's.
		canArrest = false;
	}
	
	void ArrestPlayer(float timeToBust)
	{
		// After finishing, arrestTime no longer grows.
		if(!complete)
		{
			arrestTime += 1 * Time.deltaTime;
			
			if(arrestTime > timeToBust)
			{

				Busted();
			}
		}
	}
	
	void Busted()

	{
		busted.SetActive(true);
		// Takes control away from the player and holds the brake and handbrake on.
		gameObject.GetComponent<CarControl>().readUserInput = false;
		gameObject.GetComponent<CarControl>().brakeInput = 1; 
		gameObject.GetComponent<CarControl>().handbrakeInput = 1; 

	}

	IEnumerator WaitToDisable()
	{
		yield return new WaitForSeconds(5);
		
		gameObject.GetComponent<CarControl>().enabled = false;
	}



	void Finished()
	{
		complete = true;
		finished.SetActive(true);
		Camera.main.GetComponent<Spawner>().enabled = false;
		gameObject.GetComponent<CarControl>().readUserInput = false;
		gameObject.GetComponent<CarControl>().steerInput = 0.65f;
		gameObject.GetComponent<CarControl>().handbrakeInput = 1;
	
	}
}
