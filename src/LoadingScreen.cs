/*
 * Each frame shows how much of the HighWay scene has streamed, as a rounded percent label and a
 * slider, then loads the First scene once streaming is complete.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {


		public UISlider progressBar;
		public UILabel label;
		public float percentage;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		// Progress runs from 0 to 1, so 0.426 becomes 42.6 and the label shows 43%.
		percentage = Application.GetStreamProgressForLevel("HighWay") * 100;
		int percent = Mathf.RoundToInt(percentage);
		
		label.text = percent + "%";
		
		progressBar.sliderValue = Application.GetStreamProgressForLevel("HighWay");
		
		Debug.Log(Application.streamedBytes.ToString());
		
		if(percentage == 100)
		{
			
			Application.LoadLevel("First");
		}
	}


	void LoadURL()
	{
		Application.OpenURL("http://www.publisher.example/?utm_source=cargames&utm_medium=games&utm_content=preloader&utm_campaign=motorway");
	}
}
