/*
 * Drives the main menu: panel navigation, quality, volume, input mode, difficulty and outbound
 * links. Forward methods record previousMenu and currentMenu before swapping which panel is
 * active, and Back undoes only that last swap. One manager is kept across scene loads, so the
 * difficulty and control flags set here stay readable after the game scene loads.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {


	public GameObject mainMenu;
	public GameObject credits;
	public GameObject options;
	public GameObject gameModes;
	public GameObject carSelection;
	public GameObject qualityMenu;
	public bool easy;
	public bool medium;
	public bool hard;


	/// <summary>
	/// Back needs both of these set, so a forward method must run before it.
	/// </summary>
	public GameObject previousMenu;
	public GameObject currentMenu;

	public UIPopupList list;
	public UILabel qualText;
	string url = "http://www.publisher.example/?utm_source=cargames&utm_medium=games&utm_content=moregamesbtn&utm_campaign=motorway";
	string mitanorURL = "http://www.studio.example";
	string solvonoURL = "http://www.designer.example";
	string galmetraURL = " http://composer.example/portfolio";

	public UILabel inputText;

	public UISlider slider;

	public bool mouseControl;
	public bool keyboardControl;




	/// <summary>
	/// Index into QualitySettings.names; it starts at 0 whatever level is active and is cycled by
	/// GraphicsPlus.
	/// </summary>
	private int qual;

	static MenuManager kept;

	void Start()
	{
		// A reloaded menu scene brings a manager wired to its own panels, so the one kept from the
		// last visit goes.
		if(kept != null)
		{
			Destroy(kept.gameObject);
		}
		kept = this;
		DontDestroyOnLoad(this);
	}


	void GameModes()
	{
		previousMenu = mainMenu;
		currentMenu = gameModes;
		previousMenu.SetActive(false);
		currentMenu.SetActive(true);
		
	}
	
	/// <summary>
	/// Returns to the panel recorded last; after Arena, for example, it shows gameModes again and
	/// hides carSelection.
	/// </summary>
	void Back()
	{
		
		previousMenu.SetActive(true);
		currentMenu.SetActive(false);
		
	}

	/// <summary>
	/// Goes to the main menu rather than to the recorded previous panel, and re-records the pair so
	/// a later Back repeats this.
	/// </summary>
	void CarSelectionBack()
	{
		previousMenu = mainMenu;
		currentMenu = carSelection;
		
		previousMenu.SetActive(true);
		currentMenu.SetActive(false);
		
	}
	void OptionsBack()
	{
		previousMenu = mainMenu;
		currentMenu = qualityMenu;
		
		previousMenu.SetActive(true);
		currentMenu.SetActive(false);
		
	}

	void Options()
	{

		previousMenu = mainMenu;
		currentMenu = options;
		previousMenu.SetActive(false);
		currentMenu.SetActive(true);

	}

	void Credits()
	{		
		
		previousMenu = mainMenu;
		currentMenu = credits;
		previousMenu.SetActive(false);
		currentMenu.SetActive(true);
		
	}

	void Quality()
	{
		
		previousMenu = options;
		currentMenu = qualityMenu;
		previousMenu.SetActive(false);
		currentMenu.SetActive(true);
		qualText.text = "Graphics         " + QualitySettings.names[qual];

	}

	/// <summary>
	/// Steps through levels 0 to 5, wrapping from 5 back to 0, and applies the level with expensive
	/// changes allowed.
	/// </summary>
	void GraphicsPlus()
	{
		qual ++;
		if(qual > 5)
		{
			qual = 0;
		}

		qualText.text = string.Empty + QualitySettings.names[qual];
		QualitySettings.SetQualityLevel(qual, true);
	}

	void OnSliderChange()
	{
		AudioListener.volume = slider.sliderValue;
	}

	/// <summary>
	/// The label itself holds the state: "Keyboard" switches to mouse control, and any other text
	/// switches to keyboard.
	/// </summary>
	void Input()
	{
		if(inputText.text == "Keyboard")
		{
			mouseControl = true;
			keyboardControl = false;
			inputText.text = "Mouse";
		}

		else
		{
			mouseControl = false;
			keyboardControl = true;
			inputText.text = "Keyboard";
		}
	}
	void Arena()
	{
		
		previousMenu = gameModes;
		currentMenu = carSelection;
		previousMenu.SetActive(false);
		currentMenu.SetActive(true);

	}
	


	
	void CopsAndRobbers()
	{
		
		previousMenu = gameModes;
		currentMenu = carSelection;
		previousMenu.SetActive(false);
		currentMenu.SetActive(true);
	}
	
	void PlayAsRobbers()
	{
	
		Application.LoadLevel("HighWay");
	}

	void MoreGames()
	{
		Application.OpenURL(url);
	
	}

	/// <summary>
	/// Exactly one difficulty flag stays true before the game scene loads.
	/// </summary>
	void Easy()
	{
		easy = true;
		medium = false;
		hard = false;
		Application.LoadLevel("Highway");
	}

	void Medium()
	{
		easy = false;
		medium = true;
		hard = false;
		Application.LoadLevel("Highway");
	}

	void Hard()
	{
		easy = false;
		medium = false;
		hard = true;
		Application.LoadLevel("Highway");
	}

	void LoadWeltaNix()
	{
		Application.ExternalEval("window.open('http://www.studio.example','Studio')");	
	}
	
	void LoadSolvonoSite()
	{
		Application.OpenURL(solvonoURL);
	}

	void LoadGalmetraSite()
	{
		Application.OpenURL(galmetraURL);
	}

	void LoadWalkThrough()
	{
		Application.OpenURL("http://www.publisher.example/motorway-mayhem-walkthrough?utm_source=cargames&utm_medium=games&utm_content=walkthrough&utm_campaign=motorway");	
	}

	void TaldeMex()
	{
		Application.OpenURL("http://www.sponsor.example/police-games?isparkimp=1&isparksrc=PARTNER_ID&isparkch=DESERT.RUN&isparkdp=referral");	
	}
}
