/*
 * Pauses and resumes play on Escape and switches scenes. Update reapplies the paused flag every
 * frame: it shows the pause menu with time scale 0, or hides it with scale 1. The other methods
 * therefore only need to change the flag.
 */
using UnityEngine;

public class InGameManager : MonoBehaviour {

	public GameObject pauseMenu;

	public bool paused;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			paused =! paused;

		}
		
		if(paused)
		{
			
			
			PauseGame();
		}
		
		else
		{
			
			
			UnPause();
			
		}

	}


	void Restart()
	{
		Application.LoadLevel("HighWay");
	}

	void MainMenu()
	{


		Application.LoadLevel("MainMenu");
		// Time scale is global and survives the scene load, so it is restored here.
		Time.timeScale = 1;
        paused = false;

	}

	void Continue()
	{
        pauseMenu.SetActive(false);
		Time.timeScale = 1;
		paused = false;
    }      
	
	void PauseGame()
	{       
        pauseMenu.SetActive(true);
		Time.timeScale = 0;

	}
	
	void UnPause()
	{

		pauseMenu.SetActive(false);	
		Time.timeScale = 1;	

	}

	void WalkThrough()
	{
		Application.OpenURL("http://www.publisher.example/motorway-mayhem-walkthrough?utm_source=cargames&utm_medium=games&utm_content=walkthrough&utm_campaign=motorway");
	}
}
