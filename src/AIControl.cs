/*
 * Activates groups of cars when this object's trigger enters tagged colliders, and picks which
 * cars count as original for the chosen difficulty. Awake finds the menu manager before Start
 * reads its easy, medium and hard flags, so the lookup must stay in Awake. Start disables
 * CarControl on the first group. OnTriggerEnter then enables CarControl and CarSettings on the
 * group whose tag matches.
 */
using UnityEngine;


public class AIControl : MonoBehaviour {

	public GameObject[] firstCars;
	public GameObject[] secondCars;
	public GameObject[] thirdCars;
	public GameObject[] fourthCars;
	public GameObject[] fifthCars;
	public GameObject[] sixthCars;
	public GameObject[] seventhCars;
	public GameObject[] eighthCars;
	public GameObject[] ninthCars;
	public GameObject[] tenthCars;
	public GameObject[] beginCars;
	public GameObject[] beginSecondCars;
	public GameObject[] beginThirdCars;
	public GameObject[] easyCars;
	public GameObject[] mediumCars;
	public GameObject[] hardCars;

	/// <summary>
	/// Set in Awake from the object named "_MenuManager", so any inspector value is overwritten.
	/// </summary>
	public MenuManager mainMenuManager;
	
	void Awake()
	{
		mainMenuManager = GameObject.Find ("_MenuManager").GetComponent<MenuManager> ();
	}

	// Use this for initialization
	void Start () 
	{	
		for (int i = 0; i < firstCars.Length; i++)		
		firstCars[i].GetComponent<CarControl>().enabled = false;

		// Each flag is checked on its own, so if more than one is true, every matching group is
		// marked.
		if (mainMenuManager.easy) 
		{
			// origCar marks the cars that ask the spawner for a replacement in CarAI.DestroyCar.
			for (int i = 0; i < easyCars.Length; i++)		
				easyCars[i].GetComponent<CarAI>().origCar = true;
		}
		if (mainMenuManager.medium) 
		{
			for (int i = 0; i < mediumCars.Length; i++)		
				mediumCars[i].GetComponent<CarAI>().origCar = true;
		}
		if (mainMenuManager.hard) 
		{
			for (int i = 0; i < hardCars.Length; i++)		
				hardCars[i].GetComponent<CarAI>().origCar = true;
		}

	}

	void OnTriggerEnter(Collider hit)
	{
		// Tags are compared case-sensitively, and an unmatched tag does nothing. Entering the same
		// tagged collider again repeats the calls, which changes nothing for cars that are already
		// active and enabled.
		switch(hit.collider.tag)
		{
			case "One":
			for (int i = 0; i < firstCars.Length; i++){		
				// Numbered groups may start inactive, so each object is switched on along with its
				// CarControl and CarSettings.
				firstCars[i].SetActive(true);	
				firstCars[i].GetComponent<CarControl>().enabled = true;
				firstCars[i].GetComponent<CarSettings>().enabled = true;
			}
			break;

			case "Two":
			for (int i = 0; i < secondCars.Length; i++){		
				secondCars[i].SetActive(true);
				secondCars[i].GetComponent<CarControl>().enabled = true;
				secondCars[i].GetComponent<CarSettings>().enabled = true;
			}				
			break;

			case "Three":
			for (int i = 0; i < thirdCars.Length; i++){		
				thirdCars[i].SetActive(true);	
				thirdCars[i].GetComponent<CarControl>().enabled = true;
				thirdCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			case "Four":
			for (int i = 0; i < fourthCars.Length; i++){		
				fourthCars[i].SetActive(true);	
				fourthCars[i].GetComponent<CarControl>().enabled = true;
				fourthCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			case "Five":
			for (int i = 0; i < fifthCars.Length; i++){		
				fifthCars[i].SetActive(true);
				fifthCars[i].GetComponent<CarControl>().enabled = true;
				fifthCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;
				
			case "Six":
			for (int i = 0; i < sixthCars.Length; i++){		
				sixthCars[i].SetActive(true);	
				sixthCars[i].GetComponent<CarControl>().enabled = true;
				sixthCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			case "Seven":
			for (int i = 0; i < seventhCars.Length; i++){		
				seventhCars[i].SetActive(true);	
				seventhCars[i].GetComponent<CarControl>().enabled = true;
				seventhCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			case "Eight":
			for (int i = 0; i < eighthCars.Length; i++){		
				eighthCars[i].SetActive(true);
				eighthCars[i].GetComponent<CarControl>().enabled = true;
				eighthCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			// This case matches the lowercase tag "nine", unlike the capitalized tags around it,
			// so the collider must carry exactly that tag.
			case "nine":
			for (int i = 0; i < ninthCars.Length; i++){		
				ninthCars[i].SetActive(true);
				ninthCars[i].GetComponent<CarControl>().enabled = true;
				ninthCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			case "Ten":
			for (int i = 0; i < tenthCars.Length; i++){		
				tenthCars[i].SetActive(true);
				tenthCars[i].GetComponent<CarControl>().enabled = true;
				tenthCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			// The Begin groups are not activated here, only their components are enabled, so these
			// cars must already be active in the scene for the trigger to have a visible effect.
			case "BeginFirst":
			for (int i = 0; i < beginCars.Length; i++){		
				beginCars[i].GetComponent<CarControl>().enabled = true;
				beginCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			case "BeginSecond":
			for (int i = 0; i < beginSecondCars.Length; i++){		
				beginSecondCars[i].GetComponent<CarControl>().enabled = true;
				beginSecondCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;

			case "BeginThird":
			for (int i = 0; i < beginThirdCars.Length; i++){		
				beginThirdCars[i].GetComponent<CarControl>().enabled = true;
				beginThirdCars[i].GetComponent<CarSettings>().enabled = true;
			}					
			break;	
		}
	}
}
