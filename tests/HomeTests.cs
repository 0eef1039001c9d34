/*
 * Checks the home scene: choosing a game fades in the blackout before loading it, and a mapped
 * gamepad button is saved for the next start.
 */
using UnityEngine;
using Xunit;

public class HomeTests
{
	[Fact]
	public void TappingSolitaireFadesInTheBlackoutAndLoadsIt()
	{
		using var play = new Play().Start("home").Do("wait 1.1");
		Assert.DoesNotContain(Commands.Show(), l => l.StartsWith("Blackout"));

		// The Checkers tap during the fade doesn't replace the first choice, so solitaire is the
		// scene that loads.
		play.Do("tap Solitaire", "tap Checkers", "wait 0.5");
		Assert.Contains(Commands.Show(), l => l.StartsWith("Blackout"));
		play.Do("wait 0.7");

		Assert.Equal("solitaire", Engine.ActiveScene);
	}

	[Fact]
	public void MappedGamepadButtonIsSavedAndBackAtTheNextStart()
	{
		string folder;
		using (var play = new Play().Start("home"))
		{
			play.Do("tap ConfigureGamepad", "key JoystickButton7");
			Assert.Contains(Commands.Show(), l => l.Contains("\"Successfully mapped!\""));
			play.Do("wait 2.1", "key JoystickButton2");
			Assert.Contains("button 1 mapped to JoystickButton2", play.Printed);
			folder = play.DataFolder;
		}
		// Reusing the folder means the mapping can only come from the saved data.
		using (new Play(folder).Start("home").Do("wait 0.1"))
		{
			KeyCode[] mapping = GameObject.Find("GSF_Home").GetComponent<controllerGamepadBridge>().buttonsKeyCodes;
			Assert.Equal(new[] { KeyCode.JoystickButton7, KeyCode.JoystickButton2 }, new[] { mapping[0], mapping[1] });
		}
	}
}
