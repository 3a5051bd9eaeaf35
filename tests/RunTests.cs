using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	/// <summary>Plays from the main menu for the given seconds, then the hero dies and the end screen shows.</summary>
	string RunAndDie(float seconds)
	{
		Do("press HUDMainMenu.PressedPlay", "wait 4", "press Player.StartGame", "wait " + seconds);
		Object.FindObjectsOfType<Player>()[0].hp = 0;
		return Shown("wait 4", "show");
	}

	[Fact]
	public void AShorterRunLaterInTheSameLaunchKeepsTheDistanceRecord()
	{
		PlayerPrefs.SetInt("initialLevel", 30);
		PlayerPrefs.Save();
		Boot();
		Assert.Contains("DistanceRecord: New distance record:\\n20m", RunAndDie(20.5f));
		Do("press Gameplay.BackToMenu", "wait 1");
		Assert.Contains("DistanceRecord: Distance record:\\n20\\nThis time: 10m", RunAndDie(10.5f));
		Assert.Equal(20, PlayerPrefs.GetInt("distanceRecord"));
		Core.SetBossRecord(2);
		Assert.Equal(2, Core.GetBossRecord());
	}
}
