/*
 * Opens external pages: one through script evaluated in the hosting web page, the other through
 * Application.OpenURL.
 */
using UnityEngine;
public class LoadTaldeMex : MonoBehaviour { 

	void TaldeMex()
	{
		Application.ExternalEval("window.open('http://www.studio.example','_blank')");	
	}

	void JalteMex()
	{
				Application.OpenURL("http://www.publisher.example/?utm_source=cargames&utm_medium=games&utm_content=in_game&utm_campaign=motorway");
	}

}
