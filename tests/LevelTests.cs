/*
 * Runs the loading screen, the timed level loader, the splash video and the in-game pause menu
 * through engine frames, then checks the level name Application reports, the label and bar values,
 * and the time scale.
 */
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
	[Fact]
	public void PreloaderShowsStreamProgressAndLoadsFirstWhenDone()
	{
		LoadingScreen loading = Make("Loading").AddComponent<LoadingScreen>();
		loading.label = Make("Label").AddComponent<UILabel>();
		loading.progressBar = Make("Bar").AddComponent<UISlider>();
		Application.streamProgress["HighWay"] = 0.456f;
		Engine.Frame(0.02f);
		// 0.456 shows as a rounded whole percentage, while the bar takes the raw fraction.
		Assert.Equal("46%", loading.label.text);
		Assert.Equal(0.456f, loading.progressBar.sliderValue);
		Assert.Equal("", Application.loadedLevelName);
		// At a progress of 1 the preloader loads the level First.
		Application.streamProgress["HighWay"] = 1;
		Engine.Frame(0.02f);
		Assert.Equal("First", Application.loadedLevelName);
	}

	static LoadLevel Timed()
	{
		LoadLevel load = Make("Splash").AddComponent<LoadLevel>();
		load.name = "MainMenu";
		load.time = 1;
		// Kept across loads, so the second test can watch it finish after another level has
		// loaded.
		Object.DontDestroyOnLoad(load);
		return load;
	}

	[Fact]
	public void LoadLevelLoadsItsLevelAfterItsTime()
	{
		Timed();
		// Two half-second frames reach the one-second time without loading; the third frame loads.
		Run(1, 0.5f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Frame(0.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadLevelWaitsWhileAnotherLoadIsGoing()
	{
		Timed();
		Run(1, 0.5f);
		// The test expects the timed loader to wait for this load: Other stays for one more frame,
		// then MainMenu loads.
		Application.LoadLevel("Other");
		Engine.Frame(0.5f);
		Assert.Equal("Other", Application.loadedLevelName);
		Run(0.5f, 0.5f);
		Assert.Equal("Other", Application.loadedLevelName);
		Engine.Frame(0.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SplashVideoPlaysOnItsOwnMaterial()
	{
		GameObject splash = Make("Splash");
		Renderer screen = splash.AddComponent<Renderer>();
		MovieTexture movie = new MovieTexture();
		splash.AddComponent<PlayVideo>().movTexture = movie;
		Engine.Frame(0.02f);
		Assert.Same(movie, screen.material.mainTexture);
		Assert.True(movie.isPlaying);
	}

	InGameManager manager;

	void Escape()
	{
		if (!manager)
		{
			manager = Make("InGameMenu").AddComponent<InGameManager>();
			manager.pauseMenu = Make("PauseMenu");
			manager.pauseMenu.SetActive(false);
			// One frame lets the manager start before any key is pressed.
			Engine.Frame(0.02f);
		}
		Input.PressKey(KeyCode.Escape);
		Engine.Frame(0.02f);
	}

	[Fact]
	public void EscapeTogglesPauseAndMainMenuLeavesIt()
	{
		Escape();
		Assert.True(manager.pauseMenu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Escape();
		Assert.False(manager.pauseMenu.activeSelf);
		Assert.Equal(1, Time.timeScale);

		Escape();
		manager.gameObject.SendMessage("MainMenu");
		Engine.Frame(0.02f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ContinueStaysUnpausedAndRestartKeepsTimeStopped()
	{
		Escape();
		manager.gameObject.SendMessage("Continue");
		Engine.Frame(0.02f);
		Assert.False(manager.paused || manager.pauseMenu.activeSelf);
		Assert.Equal(1, Time.timeScale);

		Escape();
		manager.gameObject.SendMessage("Restart");
		Engine.Frame(0.02f);
		Assert.Equal("HighWay", Application.loadedLevelName);
		// Restart loads HighWay but leaves Time.timeScale at 0, unlike MainMenu.
		Assert.Equal(0, Time.timeScale);
	}
}
