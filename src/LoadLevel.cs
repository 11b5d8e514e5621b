/*
 * After time seconds, loads the scene named by name. While another level is still loading it waits
 * another time seconds, so with time 3 it checks at 3, 6 and so on.
 */
using UnityEngine;
using System.Collections;
	
public class LoadLevel : MonoBehaviour {

	public string name;
	public int time;



	void Start () 
	{
		StartCoroutine(LoadNextLevel());
	}
	
	IEnumerator LoadNextLevel()
	{

		yield return new WaitForSeconds(time);

		if(Application.isLoadingLevel)
		{
		
			StartCoroutine(LoadNextLevel());
			
		}

		else
		{
		Application.LoadLevel(name);
		}
	}


	void LoadURL()
	{
		Application.OpenURL("http://www.publisher.example/?utm_source=cargames&utm_medium=games&utm_content=preloader&utm_campaign=motorway");
	}
}
