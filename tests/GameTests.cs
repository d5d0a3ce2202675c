using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the README does and types commands into it.
/// </summary>
public class GameTests
{
	const string Level1 = "click play\nclick Level1\n";

	static string Run(string commands, string platform = null, int savedLevel = 0)
	{
		Host.Reset();
		if (savedLevel > 0) PlayerPrefs.SetInt("LevelOpen", savedLevel);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader(commands));
		try { Program.Main(platform == null ? new string[0] : new[] { platform }); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static bool Active(string name) { return Host.Find(name).activeSelf; }

	static int Count(string output, string line) { return Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count; }

	[Fact]
	public void PlayLoadsTheLevelSelection()
	{
		Assert.Contains("LoadLevel 1 LevelSelection", Run("click play"));
		Assert.Equal(1, Application.loadedLevel);
	}

}
