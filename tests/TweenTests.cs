using System;
using System.Globalization;
using System.Linq;
using Xunit;

/// <summary>The tween demos: each tween moves its cube by +2,+8, turns it and makes it magenta, and back.</summary>
public class TweenTests : GameTest
{
	/// <summary>After the wait, each cube as ^ (at the top: moved, magenta), _ (where it started, white) or ~.</summary>
	string Cubes(string wait)
	{
		string[] lines = Shown("wait " + wait, "show Cube1", "show Cube2", "show Cube3").Split('\n', StringSplitOptions.RemoveEmptyEntries);
		return string.Concat(lines.Select((line, i) => line.Contains("position (" + (3 * i - 1).ToString("F2", CultureInfo.InvariantCulture) + ", 8.00, 0.00)")
			&& line.EndsWith("RGBA(1.00, 0.00, 1.00, 1.00)") ? '^'
			: line.Contains("position (" + (3 * i - 3).ToString("F2", CultureInfo.InvariantCulture) + ", 0.00, 0.00)")
			&& line.EndsWith("RGBA(1.00, 1.00, 1.00, 1.00)") ? '_' : '~'));
	}

	[Fact]
	public void ChainTweensTheCubesInTurnTwiceThenLogsItsEndOnce()
	{
		Boot("tweenChain");
		Assert.Contains("Cube1: position (-2.50, 2.00, 0.00) rotation (0.00, 90.00, 0.00) scale (1.00, 1.00, 1.00) colour RGBA(1.00, 0.75, 1.00, 1.00)",
			Shown("wait 0.25", "show Cube1"));
		Assert.Equal("^__ _^_ __^ ^__ _^_ __^", string.Join(" ", new[] { "0.25", "1", "1", "1", "1", "1" }.Select(Cubes)));
		Do("wait 0.45");
		Assert.DoesNotContain("complete", output.ToString());
		Assert.Equal("log: chain complete", Shown("wait 0.1", "wait 3").Trim());
	}

	[Fact]
	public void FlowOverlapsTheTweensOnItsTimelineTwiceThenLogsItsEndOnce()
	{
		Boot("tweenFlow");
		Assert.Equal("^__ ^~_ _^~ __^ ___ ^~_ _~^", string.Join(" ", new[] { "0.5", "1", "1.25", "1.25", "0.5", "1.5", "1.5" }.Select(Cubes)));
		Do("wait 1.45");
		Assert.DoesNotContain("complete", output.ToString());
		Assert.Equal("log: flow complete", Shown("wait 0.1", "wait 3").Trim());
	}
}
