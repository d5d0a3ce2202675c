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

	[Fact]
	public void StartOnAndroidPreloadsAdsAndSetsUpTheSdkOnce()
	{
		string output = Run("click play\nclick backbtn");
		Assert.Equal(2, Count(output, "MoPub initBanner banner TopLeft"));
		Assert.Contains("MoPub loadAd interstitial-exit\nMoPub loadAd interstitial-selection\nMoPub initializeRewardVideo rewarded-video\nMoPub requestRewardVideo rewarded-video", output);
		Assert.Equal(1, Count(output, "TenlogixAds setConfig com.solsario.floating.police.car 1"));
		Assert.Contains("setConfig com.solsario.floating.police.car 1\nTenlogixAds init null\nMoPub showBanner\nMoPub showAd interstitial-selection", output);
	}

	[Fact]
	public void OtherPlatformsSkipTheAndroidAds()
	{
		string output = Run("key Escape\nshow dialogexit", "IPhonePlayer");
		Assert.Contains("MoPub requestRewardVideo", output);
		Assert.DoesNotContain("setConfig", output);
		Assert.DoesNotContain("showBanner", output);
		Assert.Equal(0, Count(output, "MoPub showAd interstitial-exit"));
		Assert.Contains("dialogexit active", output);
	}

	[Fact]
	public void MenuTapsOpenTheStorePages()
	{
		string output = Run("click moreapps\nclick feedback\nclick Add1\nclick Add2");
		Assert.Equal(new[] {
			"OpenURL https://play.google.com/store/apps/developer?id=TheSolsario!",
			"OpenURL https://play.google.com/store/apps/details?id=com.solsario.floating.police.car",
			"OpenURL https://play.google.com/store/apps/details?id=com.solsario.flying.fire.dragon.simulator",
			"OpenURL https://play.google.com/store/apps/details?id=com.solsario.flying.school.bus.simulator" },
			output.Split('\n').Where(l => l.StartsWith("OpenURL")));
	}

	[Theory]
	[InlineData("click exit")]
	[InlineData("key Escape")]
	public void ExitDialogHidesTheMenuUntilNoAndYesQuits(string open)
	{
		string output = Run(open + "\nshow play\nshow mini\nclick no\nshow play\nshow dialogexit\n" + open + "\nclick yes\nclick play");
		Assert.Contains("MoPub showAd interstitial-exit", output);
		Assert.Contains("play inactive", output);
		Assert.Contains("mini inactive", output);
		Assert.Contains("play active", output);
		Assert.Contains("dialogexit inactive", output);
		Assert.EndsWith("Quit\n", output);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(3, 3)]
	[InlineData(6, 5)]
	public void SavedProgressOpensLevels(int saved, int open)
	{
		Run("click play", null, saved);
		Assert.Equal(open, PlayerPrefs.GetInt("LevelOpen"));
		for (int level = 1; level <= 5; level++)
		{
			GameObject button = Host.Find("Level" + level);
			Assert.Equal(level <= open, button.GetComponent<BoxCollider>().enabled);
			Assert.Equal(level > open, button.GetComponent<SpriteRenderer>().enabled);
		}
	}

	[Fact]
	public void MistakesChangeNothing()
	{
		string output = Run("click play\nclick Level2\nclick nowhere\nfly\nkey Space\nwait soon");
		Assert.Contains("no object named nowhere", output);
		Assert.Contains("unknown command: fly", output);
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Active("loading"));
	}

	[Fact]
	public void LevelSelectionLoadsOpenLevelsAndGoesBack()
	{
		string output = Run(Level1);
		Assert.Contains("LoadLevel 1 LevelSelection\n0\nMoPub showAd interstitial-gameplay-end", output);
		Assert.Equal(2, Application.loadedLevel);
		Run("click play\nclick backbtn");
		Assert.Equal(0, Application.loadedLevel);
		Run("click play\nkey Escape");
		Assert.Equal(0, Application.loadedLevel);
		output = Run("click play\nclick Add1\nclick Add2\nclick Add3\nclick Add4");
		Assert.Equal(new[] { "OpenURL ",
			"OpenURL https://play.google.com/store/apps/details?id=com.solsario.flying.school.bus.simulator",
			"OpenURL https://play.google.com/store/apps/details?id=com.solsario.flying.car.racing.police.chase",
			"OpenURL https://play.google.com/store/apps/details?id=com.solsario.flying.car.transporter.truck" },
			output.Split('\n').Where(l => l.StartsWith("OpenURL")));
	}

}
