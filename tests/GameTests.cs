/*
 * Plays the example through Game.Do and checks the prompt text, the printed scene state and saved
 * values. xUnit makes a fresh instance for each test, so the constructor redirects Console to a
 * StringWriter, rebuilds the scene and runs one frame before every test. Assertions match
 * substrings of Game.Do's printout, so they rest on its wording, on the one-decimal rounding of
 * Vector3.ToString and on the 0.02 second frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static HorrorEventTrigger;

// Plays the example; one class, so its static scene is never shared in parallel.
public class GameTests
{
	readonly StringWriter output = new();

	public GameTests()
	{
		Console.SetOut(output);
		Game.Build();
		Game.Do("wait 0");
	}

	static string Prompt => Game.prompt.text;

	// The last command's output.
	string Do(params string[] commands)
	{
		foreach (var c in commands)
		{
			output.GetStringBuilder().Clear();
			Game.Do(c);
		}
		return output.ToString();
	}

	[Fact]
	public void LookingAtThingsShowsTheirPrompt()
	{
		// Facing +z, the player sees the door; after turn 180 and then -90 it faces +x and the
		// drawer, which shows the same prompt.
		Assert.Equal("E to Open", Prompt);
		Do("turn 180");
		Assert.Equal("", Prompt);
		Do("turn -90");
		Assert.Equal("E to Open", Prompt);
	}

	[Fact]
	public void DoorsAndDrawersOpenAndClose()
	{
		Do("e");
		Assert.Equal("E to Close", Prompt);
		// Opening turns the door by -90, printed as the wrapped yaw 270.
		Assert.Contains("Door at (0.0, 1.0, 2.0) rotation (0.0, 270.0, 0.0)", Do("wait 1"));
		Do("turn 90");
		Assert.Equal("E to Open", Prompt);
		Assert.Contains("Drawer at (1.5, 1.0, 0.0)", Do("e", "wait 1"));
		Assert.Contains("Drawer at (2.0, 1.0, 0.0)", Do("e", "wait 1"));
		Assert.Contains("Door at (0.0, 1.0, 2.0) rotation (0.0, 316.8, 0.0)", Do("turn -90", "e", "wait 0.5"));
		Assert.Contains("Door at (0.0, 1.0, 2.0) rotation (0.0, 0.0, 0.0)", Do("wait 0.5"));
		Assert.Equal("E to Open", Prompt);
	}

	[Fact]
	public void InspectingAnItemAndPuttingItBack()
	{
		Assert.Contains("inspecting True, controller False, blur True", Do("turn -90", "e"));
		Assert.Contains("Item at (0.0, -50.0, 1.0) rotation (0.0, 30.0, 0.0)", Do("wait 1"));
		// The turn is ignored while inspecting, so the player keeps yaw 270.
		Assert.Contains("Player at (0.0, 1.0, 0.0) rotation (0.0, 270.0, 0.0)", Do("turn 90"));
		Assert.Contains("Item at (0.0, -50.0, 1.0) rotation (0.0, 29.4, 0.0)", Do("mouse 10 0"));
		var back = Do("esc");
		Assert.Contains("inspecting False, controller True, blur False", back);
		Assert.Contains("Item at (-2.0, 1.0, 0.0) rotation (0.0, 30.0, 0.0)", back);
		Do("wait 0");
		Assert.Equal("E to Inspect", Prompt);
		Assert.Contains("Item at (-2.0, 1.0, 0.0)", Do("e", "esc", "wait 1"));
	}

	[Fact]
	public void HorrorZoneFiresOnceThePlayerLooksAway()
	{
		Assert.Contains("TRIGGERD", Do("walk 0 7"));
		// While the player still faces the zone, nothing fires, even after leaving, returning and
		// waiting two seconds; turning away fires the events.
		Assert.DoesNotContain("Turn around", Do("walk 0 -7", "walk 0 7", "wait 2"));
		Assert.Contains("Turn around", Do("turn 180"));
		var state = Do("wait 1");
		foreach (var effect in new[] { "Ghost at (0.0, 1.0, 4.0) rotation (0.0, 0.0, 0.0)\n", "Painting at (-2.0, 2.0, 6.0)",
			"Chair at (3.0, 0.5, 5.0)", "Candle at (1.0, 1.0, 9.0) rotation (0.0, 0.0, 0.0) inactive" })
			Assert.Contains(effect, state);
		// Once fired, the zone does not fire again when re-entered.
		Assert.DoesNotContain("TRIGGERD", Do("walk 0 3", "walk 0 -3"));
	}

	[Fact]
	public void ZoneWaitsItsDelayAndWithoutWaitUntilUnseenFiresInView()
	{
		Game.zone.waitUntilUnseen = false;
		Assert.Contains("Ghost at (0.0, 1.0, 20.0) rotation (0.0, 0.0, 0.0) inactive", Do("walk 0 7", "wait 0.9"));
		Assert.Contains("Ghost at (0.0, 1.0, 4.0) rotation (0.0, 0.0, 0.0)\n", Do("wait 0.2"));
	}

	// TRIGGERD counted on entering, staying, leaving and entering again.
	[Theory]
	[InlineData(Trigger.Enter, "1001")]
	[InlineData(Trigger.Stay, "0100")]
	[InlineData(Trigger.Exit, "0010")]
	public void ZoneFiresOnItsTriggerSetting(Trigger trigger, string fired)
	{
		Game.zone.trigger = trigger;
		Game.zone.once = false;
		// Each digit is how many times one command's output holds TRIGGERD.
		Assert.Equal(fired, string.Concat(new[] { "walk 0 7", "wait 0", "walk 0 -7", "walk 0 7" }.Select(c => Do(c).Split("TRIGGERD").Length - 1)));
	}

	[Fact]
	public void InspectorAddsAndDeletesHorrorEvents()
	{
		var events = Game.zone.horrorEvents.horrorEvents;
		Assert.Equal(5, Do("inspector").Split("[-]").Length - 1);
		// A click at (380, 30) deletes the first event, so Move moves to index 0; four events give
		// height 155.
		Assert.Contains("height = 155 }", Do("inspector 380 30", "inspector"));
		Assert.Equal(HorrorEffect.Move, events[0].horrorEffect);
		// Five events give height 178, 23 more than four, and the count is back to five.
		Assert.Contains("height = 178 }", Do("inspector 300 120", "inspector 10 10"));
		Assert.Equal(5, events.Count);
	}

	[Fact]
	public void SavedScoreAndCurrencyComeBack()
	{
		PlayerPrefs.DeleteAll();
		SaveLoad.highScore = 5;
		// With the prefs cleared, LoadData leaves highScore at 5, so missing keys do not overwrite
		// values.
		SaveLoad.LoadData();
		Assert.Equal(5, SaveLoad.highScore);
		Do("save 120 35");
		SaveLoad.highScore = SaveLoad.currency = 0;
		Assert.Contains("high score 120, currency 35", Do("load"));
	}
}
