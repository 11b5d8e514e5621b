/*
 * Drives MenuManager by sending the names of its button handlers as messages. It checks which menu
 * panels are active, the quality and input labels, the volume, the difficulty flags, the level
 * each start button loads, and the address each link handler opens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests : EngineTest
{
	MenuManager menu;

	public MenuTests()
	{
		menu = Make("_MenuManager").AddComponent<MenuManager>();
	}

	MenuManager Panels()
	{
		menu.mainMenu = Make("Main");
		menu.credits = Make("Credits");
		menu.options = Make("Options");
		menu.gameModes = Make("GameModes");
		menu.carSelection = Make("CarSelection");
		menu.qualityMenu = Make("Quality");
		// Only the main panel starts visible.
		foreach (GameObject panel in new[] { menu.credits, menu.options, menu.gameModes, menu.carSelection, menu.qualityMenu })
			panel.SetActive(false);
		menu.qualText = Make("QualityLabel").AddComponent<UILabel>();
		return menu;
	}

	string Press(string button)
	{
		menu.gameObject.SendMessage(button);
		var panels = new[] { menu.mainMenu, menu.credits, menu.options, menu.gameModes, menu.carSelection, menu.qualityMenu };
		// Joins the names of the active panels with commas, so one string checks that exactly the
		// expected panels are shown.
		return string.Join(",", panels.Where(p => p.activeSelf).Select(p => p.name));
	}

	[Fact]
	public void ButtonsSwapThePanels()
	{
		Panels();
		Assert.Equal("Credits", Press("Credits"));
		Assert.Equal("Main", Press("Back"));
		Assert.Equal("Options", Press("Options"));
		Assert.Equal("Quality", Press("Quality"));
		// The quality label keeps its spaces exactly as written.
		Assert.Equal("Graphics         Fastest", menu.qualText.text);
		Assert.Equal("Main", Press("OptionsBack"));
		Assert.Equal("GameModes", Press("GameModes"));
		Assert.Equal("Main", Press("Back"));
		Press("GameModes");
		Assert.Equal("CarSelection", Press("CopsAndRobbers"));
		Assert.Equal("Main", Press("CarSelectionBack"));
		Press("GameModes");
		Assert.Equal("CarSelection", Press("Arena"));
		// Back from a car selection reached through Arena returns to the game modes, while
		// CarSelectionBack returns to the main menu.
		Assert.Equal("GameModes", Press("Back"));
	}

	[Fact]
	public void OptionsCycleQualitySetVolumeAndToggleInput()
	{
		Panels();
		Press("GraphicsPlus");
		Assert.Equal("Fast", menu.qualText.text);
		// Fastest goes to Fast in one press, and five more bring it back to Fastest, so the
		// quality names run in a loop.
		for (int i = 0; i < 5; i++)
			Press("GraphicsPlus");
		Assert.Equal("Fastest", menu.qualText.text);

		menu.slider = Make("Volume").AddComponent<UISlider>();
		menu.slider.sliderValue = 0.3f;
		Press("OnSliderChange");
		// The slider's value becomes the listener volume unchanged.
		Assert.Equal(0.3f, AudioListener.volume);

		menu.inputText = Make("InputLabel").AddComponent<UILabel>();
		menu.inputText.text = "Keyboard";
		// Each press swaps between mouse and keyboard and writes the matching label.
		Press("Input");
		Assert.True(menu.mouseControl && !menu.keyboardControl);
		Assert.Equal("Mouse", menu.inputText.text);
		Press("Input");
		Assert.True(menu.keyboardControl && !menu.mouseControl);
		Assert.Equal("Keyboard", menu.inputText.text);
	}

	[Fact]
	public void EasyStartsTheRaceAndTheManagerSurvivesTheLoad()
	{
		// One frame lets the manager start before the button is pressed.
		Engine.Frame(0.02f);
		menu.gameObject.SendMessage("Easy");
		Engine.Frame(0.02f);
		Assert.True(menu.easy);
		Assert.False(menu.medium || menu.hard);
		Assert.Equal("Highway", Application.loadedLevelName);
		// The manager outlives the load of the race level.
		Assert.True(GameObject.Find("_MenuManager"));

		Application.levels["MainMenu"] = () => Make("_MenuManager").AddComponent<MenuManager>();
		Application.LoadLevel("MainMenu");
		Run(0.04f);
		// Loading MainMenu builds a new manager; after two frames the old one is gone and only one
		// remains.
		Assert.False(menu);
		Assert.Single(Object.FindObjectsOfType(typeof(MenuManager)));
	}

	[Fact]
	public void EachDifficultySetsOnlyItsFlagAndRobbersLoadsHighWay()
	{
		menu.gameObject.SendMessage("Medium");
		Assert.True(menu.medium && !menu.easy && !menu.hard);
		menu.gameObject.SendMessage("Hard");
		Assert.True(menu.hard && !menu.easy && !menu.medium);
		menu.gameObject.SendMessage("PlayAsRobbers");
		Engine.Frame(0.02f);
		Assert.Equal("HighWay", Application.loadedLevelName);
	}

	[Fact]
	public void LinkHandlersOpenTheirAddresses()
	{
		GameObject inGame = Make("InGame"), sponsor = Make("Sponsor"), splash = Make("Splash"), loading = Make("Loading");
		inGame.AddComponent<InGameManager>();
		sponsor.AddComponent<LoadTaldeMex>();
		splash.AddComponent<LoadLevel>();
		loading.AddComponent<LoadingScreen>();
		// Each row names the object, the handler sent to it, and a piece of the address that
		// handler is expected to open.
		var links = new (GameObject on, string handler, string address)[]
		{
			(menu.gameObject, "MoreGames", "content=moregamesbtn"),
			(menu.gameObject, "LoadWeltaNix", "window.open('http://www.studio.example','Studio')"),
			(menu.gameObject, "LoadSolvonoSite", "http://www.designer.example"),
			(menu.gameObject, "LoadGalmetraSite", "composer.example/portfolio"),
			(menu.gameObject, "LoadWalkThrough", "mayhem-walkthrough?"),
			(menu.gameObject, "TaldeMex", "police-games?"),
			(sponsor, "TaldeMex", "window.open('http://www.studio.example','_blank')"),
			(sponsor, "JalteMex", "content=in_game"),
			(inGame, "WalkThrough", "mayhem-walkthrough?"),
			(splash, "LoadURL", "content=preloader"),
			(loading, "LoadURL", "content=preloader"),
		};
		foreach (var link in links)
		{
			link.on.SendMessage(link.handler);
			Assert.Contains(link.address, Application.opened.Last());
		}
		// The count shows that each handler opened exactly one address.
		Assert.Equal(links.Length, Application.opened.Count);
	}
}
