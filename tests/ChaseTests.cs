/*
 * Drives the police-chase scripts through whole engine frames and asserts on what they leave
 * behind: which cars wake or explode, the inputs the police drive with, when the spawner places a
 * car, where the checkpoint puts the player back, and how the busted bar and the finish line end a
 * race. The constructor builds a player car and a main camera that carries a disabled Spawner.
 * Helpers add police cars, a MenuManager that sets the difficulty before AIControl starts, and the
 * in-game menu nesting that WinLoseCondition reads.
 */
using UnityEngine;
using Xunit;

public class ChaseTests : EngineTest
{
	GameObject player;
	Spawner spawner;

	public ChaseTests()
	{
		// currentWait is static, so without this reset it would keep the value an earlier test
		// left; the spawner and checkpoint tests below set and read it.
		Spawner.currentWait = 0;
		player = Make("_Mustang");
		player.AddComponent<Rigidbody>();
		// CarControl writes the Rigidbody's velocity every frame, so the Rigidbody must be there;
		// the collider gives the player a body that trigger zones can overlap.
		player.AddComponent<Collider>().radius = 2;
		player.AddComponent<CarControl>();
		GameObject camera = Make("Main Camera", 0, 2, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		spawner = camera.AddComponent<Spawner>();
		// Kept off so no car is spawned unless a test turns it on; the race tests expect
		// WinLoseCondition to enable it and the finish line to disable it.
		spawner.enabled = false;
	}

	/// <summary>
	/// Builds a police car at ground level; with active false it starts switched off, as the groups
	/// woken by zones do.
	/// </summary>
	static GameObject Police(float x, float z, bool active = true)
	{
		GameObject car = Make("Police", x, 0, z);
		car.AddComponent<CarControl>();
		// Disabled so a test can tell when the AI wakes the car, which enables it again.
		car.AddComponent<CarSettings>().enabled = false;
		car.AddComponent<CarAI>().explosion = Make("Explosion");
		// The explosion is only a template and stays inactive; the explosion test looks for its
		// clone.
		car.GetComponent<CarAI>().explosion.SetActive(false);
		car.AddComponent<Rigidbody>();
		car.SetActive(active);
		return car;
	}

	/// <summary>
	/// The MenuManager must exist before AIControl is added, because the difficulty test expects
	/// AIControl to read the medium flag on start-up.
	/// </summary>
	AIControl Waves(bool medium)
	{
		MenuManager menu = Make("_MenuManager").AddComponent<MenuManager>();
		menu.medium = medium;
		return player.AddComponent<AIControl>();
	}

	[Fact]
	public void FirstGroupWaitsIdleUntilItsZoneAndSecondGroupWakesInItsZone()
	{
		AIControl ai = Waves(false);
		ai.firstCars = new[] { Police(0, -50) };
		ai.secondCars = new[] { Police(0, -80, false) };
		ai.beginCars = new[] { Police(5, -50) };
		// Disabled by hand, so the test shows that the BeginFirst zone enables it, not start-up.
		ai.beginCars[0].GetComponent<CarControl>().enabled = false;
		Engine.Frame(0.02f);
		// The first group is idled on the first frame and waits that way until the player enters
		// zone One.
		Assert.False(ai.firstCars[0].GetComponent<CarControl>().enabled);

		// Each zone is a trigger sphere of radius 5 at the player's position, so the player is
		// inside it on the next frame.
		Trigger("One", player.transform.position);
		Engine.Frame(0.02f);
		Assert.True(ai.firstCars[0].GetComponent<CarControl>().enabled && ai.firstCars[0].GetComponent<CarSettings>().enabled);
		Assert.False(ai.secondCars[0].activeSelf);

		Trigger("Two", player.transform.position);
		Trigger("BeginFirst", player.transform.position);
		Engine.Frame(0.02f);
		Assert.True(ai.secondCars[0].activeSelf && ai.secondCars[0].GetComponent<CarControl>().enabled);
		Assert.True(ai.beginCars[0].GetComponent<CarControl>().enabled && ai.beginCars[0].GetComponent<CarSettings>().enabled);
	}

	[Fact]
	public void OnlyLowerCaseNineWakesTheNinthGroup()
	{
		AIControl ai = Waves(false);
		ai.ninthCars = new[] { Police(0, -50, false) };
		// Tags are matched exactly, so Nine with a capital letter is ignored.
		Trigger("Nine", player.transform.position);
		Engine.Frame(0.02f);
		Assert.False(ai.ninthCars[0].activeSelf);
		Trigger("nine", player.transform.position);
		Engine.Frame(0.02f);
		Assert.True(ai.ninthCars[0].activeSelf);
	}

	[Fact]
	public void TheChosenDifficultyMarksOnlyItsOwnList()
	{
		AIControl ai = Waves(true);
		ai.easyCars = new[] { Police(0, -50) };
		ai.mediumCars = new[] { Police(0, -60) };
		ai.hardCars = new[] { Police(0, -70) };
		Engine.Frame(0.02f);
		Assert.True(ai.mediumCars[0].GetComponent<CarAI>().origCar);
		Assert.False(ai.easyCars[0].GetComponent<CarAI>().origCar || ai.hardCars[0].GetComponent<CarAI>().origCar);
	}

	[Fact]
	public void PoliceChaseAtFullThrottleBrakeOutsideTheConeAndPushHarderClose()
	{
		// The player at (20, 0, 200) is far ahead and a little to the right of the car, which sits
		// at the origin facing along z.
		CarControl car = Police(0, 0).GetComponent<CarControl>();
		player.transform.position = new Vector3(20, 0, 200);
		Run(1.1f);
		Assert.Equal(1, car.motorInput);
		Assert.True(car.steerInput > 0 && car.forwardSpeed > 5);
		Assert.Equal(0, car.brakeInput);
		// 13 is the throttle strength expected while the player is far off; with the player ten
		// units straight ahead it becomes 14.
		Assert.Equal(13, car.motorPerformancePeak);

		// A hundred units to the car's left puts the player at 90 degrees, outside the cone the
		// police chase within, so they brake fully.
		player.transform.position = car.transform.position + new Vector3(-100, 0, 0);
		Engine.Frame(0.02f);
		Assert.Equal(1, car.brakeInput);

		player.transform.position = car.transform.position + car.transform.forward * 10;
		Engine.Frame(0.02f);
		Assert.Equal(14, car.motorPerformancePeak);
	}

	[Fact]
	public void StalledPoliceFarAwayExplodeAfterTheGraceAndAskForAnother()
	{
		GameObject police = Police(0, 0);
		police.GetComponent<CarAI>().origCar = true;
		player.transform.position = new Vector3(0, 0, -100);
		// Frames of 0.1 second: 29 frames reach 2.9 seconds with the car still there, and five
		// more, to 3.4 seconds, pass the grace period.
		Run(2.9f, 0.1f);
		Assert.True(police);
		Run(0.5f, 0.1f);
		Assert.False(police);
		Assert.True(GameObject.Find("Explosion(Clone)"));
		// The car was marked origCar, so losing it asks the spawner for a replacement.
		Assert.True(spawner.spawnCar);
	}

	[Fact]
	public void StalledPoliceCloseByStayAndOnlyOrigCarsAskForAnother()
	{
		// The close car is 15 units from the player at z = -30 and stays; the far one, 130 units
		// off, is removed. Neither is origCar, so no replacement is asked for.
		GameObject close = Police(0, -15), far = Police(0, 100);
		player.transform.position = new Vector3(0, 0, -30);
		Run(4, 0.1f);
		Assert.True(close);
		Assert.False(far);
		Assert.False(spawner.spawnCar);
	}

	[Fact]
	public void SpawnerPlacesAReadyCarAtTheCheckpointOnceTheWaitDrains()
	{
		CheckPoint checkPoint = player.AddComponent<CheckPoint>();
		// Disabled so the marker stays at (7, 0, 40) instead of following the player.
		checkPoint.enabled = false;
		checkPoint.checkPoint = Make("Marker", 7, 0, 40);
		spawner.checkpoint = checkPoint;
		spawner.player = player;
		// The template is inactive, so FindObjectsOfType finds no CarAI until the spawner places a
		// copy.
		spawner.carToSpawn = Police(0, 0, false);
		spawner.carToSpawn.GetComponent<CarControl>().enabled = false;
		spawner.carToSpawn.AddComponent<CarVisuals>().enabled = false;
		spawner.enabled = true;
		spawner.spawnCar = true;
		Spawner.currentWait = 1;
		// Four frames of 0.25 second take the one-second wait down to zero, yet no car appears
		// until the fifth frame.
		Run(1, 0.25f);
		Assert.Empty(Object.FindObjectsOfType(typeof(CarAI)));
		Engine.Frame(0.25f);

		CarAI car = (CarAI)Object.FindObjectsOfType(typeof(CarAI))[0];
		Assert.Equal(new Vector3(7, 0, 40), car.transform.position);
		Assert.True(car.origCar && car.hasSpawned);
		Assert.True(car.GetComponent<CarControl>().enabled && car.GetComponent<CarVisuals>().enabled && car.GetComponent<CarSettings>().enabled);
		// The spawned car sets off at 30 units a second along its own forward axis, and the wait
		// goes back to one second.
		Assert.Equal(car.transform.forward * 30, car.rigidbody.velocity);
		Assert.Equal(1, Spawner.currentWait);
	}

	[Fact]
	public void CheckpointFollowsTheCarAndRPutsItBack()
	{
		// With CarControl off, the player stays exactly where the test puts it.
		player.GetComponent<CarControl>().enabled = false;
		CheckPoint checkPoint = player.AddComponent<CheckPoint>();
		checkPoint.checkPoint = Make("Marker");
		checkPoint.timeToSet = 1;
		player.transform.position = new Vector3(3, 0, 50);
		player.transform.rotation = Quaternion.Euler(0, 30, 0);
		// Two frames of 0.5 second reach the timeToSet of 1, so the marker takes the player's
		// position and rotation, and the checkpoint leaves Spawner.currentWait at 0.5.
		Run(1, 0.5f);
		Assert.Equal(player.transform.position, checkPoint.checkPoint.transform.position);
		Assert.Equal(player.transform.rotation, checkPoint.checkPoint.transform.rotation);
		Assert.Equal(0.5f, Spawner.currentWait);

		player.transform.position = new Vector3(30, 0, 90);
		player.transform.rotation = Quaternion.identity;
		// R puts the player back at the marker's position and its 30-degree yaw.
		Input.PressKey(KeyCode.R);
		Engine.Frame(0.25f);
		Assert.Equal(new Vector3(3, 0, 50), player.transform.position);
		Assert.Equal(30, player.transform.rotation.eulerAngles.y, 3);
	}

	WinLoseCondition Race()
	{
		// The nesting InGameMenu, Panel, Centre, BustedBar with a UISlider on the bar is what the
		// tests later read back as race.bustedBar.
		GameObject centre = Make("Centre");
		centre.transform.parent = Make("Panel").transform;
		centre.transform.parent.parent = Make("InGameMenu").transform;
		Make("BustedBar").transform.parent = centre.transform;
		GameObject.Find("BustedBar").AddComponent<UISlider>();
		WinLoseCondition race = player.AddComponent<WinLoseCondition>();
		race.busted = Make("Busted");
		race.finished = Make("Finished");
		// Both result panels start hidden, so the tests can tell when one is shown.
		race.busted.SetActive(false);
		race.finished.SetActive(false);
		return race;
	}

	[Fact]
	public void PoliceContactFillsTheBustedBarAndBustsAfterTenSeconds()
	{
		WinLoseCondition race = Race();
		Engine.Frame(0.02f);
		Assert.True(spawner.enabled);
		Trigger("cop", player.transform.position);
		Run(9.5f);
		// The bar fills by a tenth each second: 9.5 seconds of contact give 0.95, and 10.1 seconds
		// bust the player.
		Assert.Equal(0.95f, race.bustedBar.sliderValue, 2);
		Assert.False(race.busted.activeSelf);
		Run(0.6f);
		Assert.True(race.busted.activeSelf);
		CarControl car = player.GetComponent<CarControl>();
		// Busting takes the car away from the player and holds both brakes.
		Assert.True(!car.readUserInput && car.brakeInput == 1 && car.handbrakeInput == 1);
	}

	[Fact]
	public void FailTriggerBustsAtOnce()
	{
		WinLoseCondition race = Race();
		Trigger("Fail", player.transform.position);
		Engine.Frame(0.02f);
		Assert.True(race.busted.activeSelf);
	}

	[Fact]
	public void BarDrainsAfterContactAndAnyTriggerExitStopsTheCount()
	{
		WinLoseCondition race = Race();
		GameObject cop = Trigger("cop", player.transform.position);
		GameObject zone = Trigger("One", player.transform.position);
		Run(2);
		float filled = race.arrestTime;
		// Moving the zone away makes the player leave a trigger that is not a cop. The test
		// expects that exit to stop the count, so the bar starts to drain at once.
		zone.transform.position = new Vector3(0, 0, 500);
		Engine.Frame(0.02f);
		Assert.True(race.arrestTime < filled);
		cop.transform.position = new Vector3(0, 0, 500);
		Run(1);
		// With the cop gone too, one second drains about one second of arrest time.
		Assert.Equal(filled - 1, race.arrestTime, 1);
	}

	[Fact]
	public void FinishLineShowsThePanelStopsSpawningSkidsToAStopAndEndsTheArrest()
	{
		WinLoseCondition race = Race();
		// Full throttle for two seconds builds up speed for the skid to shed.
		Input.SetAxis("Vertical", 1);
		Run(2);
		// A radius of 1000 keeps the player inside the finish zone, and later the cop zone, all
		// through the skid.
		Trigger("FinishLine", player.transform.position, 1000);
		Engine.Frame(0.02f);
		Assert.True(race.finished.activeSelf);
		Assert.False(spawner.enabled);
		CarControl car = player.GetComponent<CarControl>();
		Assert.True(!car.readUserInput && car.handbrakeInput == 1 && car.steerInput == 0.65f);
		Trigger("cop", player.transform.position, 1000);
		// Eleven seconds is longer than the ten that bust the player, yet after the finish no bust
		// comes and the car has come to a stop.
		Run(11);
		Assert.Equal(0, car.forwardSpeed);
		Assert.False(race.busted.activeSelf);
	}

	[Fact]
	public void FinishLineTriggerSetsFinished()
	{
		FinishGame finish = player.AddComponent<FinishGame>();
		Trigger("Fail", player.transform.position);
		Engine.Frame(0.02f);
		// A Fail trigger does not count as finishing for FinishGame.
		Assert.False(finish.finished);
		Trigger("FinishLine", player.transform.position);
		Engine.Frame(0.02f);
		Assert.True(finish.finished);
	}
}
