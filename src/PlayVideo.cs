using UnityEngine;

public class PlayVideo : MonoBehaviour {

	public MovieTexture movTexture;


	// Use this for initialization
	void Start () 
	{
		// Goes to this renderer's own material instance before playback starts.
		renderer.material.mainTexture=movTexture;
		movTexture.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
