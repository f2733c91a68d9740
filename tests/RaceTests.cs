/*
 * Loads the Tutorial scene and steps one 0.05 second frame before each test. Each test then
 * presses a race button and checks the time scale, the layers, the loaded scene or the truck's
 * transform.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	public RaceTests()
	{
		Application.LoadLevel("Tutorial");
		// One frame is stepped so that the loaded scene is running before any button is pressed.
		EngineHost.Frame(0.05f);
	}

	[Fact]
	public void PauseStopsTimeAndResumeUndoesIt()
	{
		Play("GamePlayController.ButtonController Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("Controls"));
		Assert.True(Shown("pauseLayer"));
		Play("GamePlayController.ButtonController Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Controls"));
		Assert.False(Shown("pauseLayer"));
	}

	[Fact]
	public void RestartReloadsTheRaceAndMainMenuLeavesIt()
	{
		var race = Script<GamePlayController>();
		Play("GamePlayController.ButtonController Restart");
		Assert.Equal("Tutorial", EngineHost.sceneName);
		// A different controller instance shows the scene really reloaded, not just that the name
		// stayed the same.
		Assert.NotSame(race, Script<GamePlayController>());
		Play("GamePlayController.ButtonController MainMenu");
		Assert.Equal("MainMenu", EngineHost.sceneName);
	}

	[Theory]
	[InlineData("Rhino", "Rhino")]
	[InlineData("Hound", "Hound")]
	[InlineData("Juggernaut", "JuggerNaut")]
	[InlineData("Meister", "Meister")]
	[InlineData("ForceZ", "ForceZ")]
	public void SwitchingTruckLoadsItsSceneASecondLater(string truck, string scene)
	{
		Play("GamePlayController.ButtonController " + truck);
		// Until a second passes, only the loading layer shows and Tutorial stays the loaded scene.
		Assert.True(Shown("loading"));
		Assert.Equal("Tutorial", EngineHost.sceneName);
		Play("wait 1");
		Assert.Equal(scene, EngineHost.sceneName);
	}

	[Fact]
	public void RespawnSetsTheTruckUprightAndLiftsIt()
	{
		var truck = Obj("currentCar").transform;
		truck.eulerAngles = new Vector3(0, 90, 170);
		Play("GamePlayController.ButtonController Respawn");
		Assert.Equal(new Vector3(0, 0, 0), truck.eulerAngles);
		// Starting from a tilt of 90 and 170 degrees, respawn zeroes all three angles and sets the
		// height to 4.
		Assert.Equal(4, truck.position.y);
	}
}
