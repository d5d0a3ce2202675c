/*
 * Runs the whole game through Program.Main with console input and output redirected, then asserts
 * on the printed lines and on the scene Host still holds afterwards. Run gives each test a fresh
 * start with Host.Reset, optionally seeds the saved LevelOpen value, and restores standard output
 * even if Main throws. Host, PlayerPrefs, Time and the game's static fields are shared by the
 * whole process, so parallel test runs are switched off. GameDialogs.cash is not cleared by Reset,
 * so tests compare it before and after a run.
 */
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
	/// <summary>
	/// Menu, then selection, then the Level1 button, ending in build index 2; with no saved
	/// progress one level is open, so Level1 is clickable.
	/// </summary>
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

	/// <summary>
	/// Uses activeSelf, so a shown child of a hidden parent still counts; a missing name throws a
	/// NullReferenceException.
	/// </summary>
	static bool Active(string name) { return Host.Find(name).activeSelf; }

	/// <summary>
	/// Counts whole lines only: the Multiline anchors stop a line from matching inside a longer
	/// one, and Escape keeps dots and brackets literal.
	/// </summary>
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
		// Three loads happen here (0, 1, 0); tenlogixAdsSdk_initialized is cleared only by
		// Host.Reset, and setConfig must appear once among them.
		Assert.Equal(2, Count(output, "MoPub initBanner banner TopLeft"));
		Assert.Contains("MoPub loadAd interstitial-exit\nMoPub loadAd interstitial-selection\nMoPub initializeRewardVideo rewarded-video\nMoPub requestRewardVideo rewarded-video", output);
		Assert.Equal(1, Count(output, "TenlogixAds setConfig com.solsario.floating.police.car 1"));
		// NetworkHandler.SendRequest reports failure before setConfig returns, so "init null"
		// follows the setConfig line directly.
		Assert.Contains("setConfig com.solsario.floating.police.car 1\nTenlogixAds init null\nMoPub showBanner\nMoPub showAd interstitial-selection", output);
	}

	[Fact]
	public void OtherPlatformsSkipTheAndroidAds()
	{
		// On iPhone, Escape on the menu still opens the exit dialog, but without the exit
		// interstitial.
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
		// The final "click play" comes after the game quits, so it is never read: output ends with
		// Quit and the loaded scene stays 0.
		string output = Run(open + "\nshow play\nshow mini\nclick no\nshow play\nshow dialogexit\n" + open + "\nclick yes\nclick play");
		Assert.Contains("MoPub showAd interstitial-exit", output);
		Assert.Contains("play inactive", output);
		Assert.Contains("mini inactive", output);
		Assert.Contains("play active", output);
		Assert.Contains("dialogexit inactive", output);
		Assert.EndsWith("Quit\n", output);
		Assert.Equal(0, Application.loadedLevel);
	}

	/// <summary>
	/// No saved value opens one level, and a saved 6 is held to the five levels.
	/// </summary>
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
		// Level2 is locked so its click hits nothing, "nowhere" is not found, "fly" is unknown,
		// and "key Space" and "wait soon" only print the usage line.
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
		// Each Run is a fresh process, so the back button and Escape are checked separately, both
		// returning to the menu.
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

	[Fact]
	public void TheCounterShowsWholeSecondsWhileTimeRuns()
	{
		// 2.5 s is 150 frames and the counter shows 2; while paused another 120 frames pass, and
		// the same line must print again.
		string output = Run(Level1 + "wait 2.5\nshow finalTime\nsend GameDialogs Dia_Paused true\nwait 2\nshow finalTime");
		Assert.Equal(2, Count(output, "finalTime active position (0.0, 2.0, 0.0) scale (1.0, 1.0, 1.0); TextMesh \"2\""));
	}

	[Fact]
	public void SuccessPaysOnceAndFreezesTime()
	{
		// Read first because the static total carries over from earlier tests.
		int cash = GameDialogs.cash;
		// Sending Dia_Success twice must pay 100 only once; the 1.5 s wait shows as 1 Sec.
		string output = Run(Level1 + "wait 1.5\nsend GameDialogs Dia_Success\nsend GameDialogs Dia_Success");
		Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(cash + 100, GameDialogs.cash);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
		Assert.True(Active("success") && Active("allBG"));
		Assert.False(Active("canvus") || Active("timebg") || Active("btn_Paused") || Active("jstick"));
		Assert.Equal("Money earned till now: $100", Host.Find("money").GetComponent<TextMesh>().text);
		Assert.Equal("Time of Completion: 1 Sec", Host.Find("finalTime").GetComponent<TextMesh>().text);
		Assert.Contains("sound complete\nsound levelcomplete\nMoPub showBanner\nMoPub showAd interstitial-gameplay-end\nMoPub showRewardVideo", output);
		// Host.Reset sets the time scale back to 1 for the next test, since it survives scene
		// loads.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("rateusdialog"));
	}

	[Theory]
	[InlineData("ratenow", 1)]
	[InlineData("remindlater", 0)]
	public void LaterLevelsAskForARatingFirst(string answer, int storePages)
	{
		// Btn_Next moves to Level2 (index 3); success there opens the rating dialog first, keeping
		// success hidden until an answer is sent.
		string output = Run(Level1 + "send GameDialogs Btn_Next\nsend GameDialogs Dia_Success\nshow rateusdialog\nshow carcon\nshow success\nsend GameDialogs " + answer);
		Assert.Contains("rateusdialog active", output);
		Assert.Contains("carcon inactive", output);
		Assert.Contains("success inactive", output);
		Assert.Equal(storePages, Count(output, "OpenURL https://play.google.com/store/apps/details?id=com.solsario.floating.police.car"));
		Assert.True(Active("success"));
		Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void FailureTimeUpAndGameOverShowTheirDialogs()
	{
		string output = Run(Level1 + "send GameDialogs Dia_Failed");
		Assert.True(Active("failed"));
		Assert.Contains("sound fail\nsound levelfail\nMoPub showBanner\nMoPub showAd interstitial-gameplay-end", output);
		// Failure leaves time running; time-up freezes it.
		Assert.Equal(1, Time.timeScale);
		output = Run(Level1 + "send GameDialogs Dia_TimesUp");
		Assert.True(Active("timesup"));
		Assert.Contains("sound fail\nMoPub showBanner\nMoPub showAd interstitial-gameplay-end\nMoPub showRewardVideo rewarded-video\nsound levelfail", output);
		Assert.Equal(0, Time.timeScale);
		output = Run(Level1 + "send GameDialogs Dia_GameOver");
		Assert.True(Active("gameover") && Active("allBG"));
		Assert.Contains("MoPub showAd interstitial-gameplay-end", output);
	}

	[Fact]
	public void EscapePausesOnceAndResumeRestores()
	{
		string output = Run(Level1 + "key Escape\nshow paused\nkey Escape\nsend GameDialogs Btn_Resume");
		Assert.Contains("paused active", output);
		// One interstitial from entering the level and one from the single pause; the second
		// Escape adds none.
		Assert.Equal(2, Count(output, "MoPub showAd interstitial-gameplay-end"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Active("canvus") && Active("timebg") && Active("btn_Paused") && Active("jstick"));
		Assert.False(Active("paused"));
	}

	[Theory]
	[InlineData("Btn_Next", 3)]
	[InlineData("Btn_Restart", 2)]
	public void EscapePausesAgainAfterADialog(string button, int scene)
	{
		// A dialog sets startmission.again, which blocks Escape; the new scene's startmission
		// clears it, so pausing works after Next (index 3) or Restart (index 2).
		Run(Level1 + "send GameDialogs Dia_Failed\nsend GameDialogs " + button + "\nkey Escape");
		Assert.Equal(scene, Application.loadedLevel);
		Assert.True(Active("paused"));
	}

	[Fact]
	public void LevelButtonsMoveOnAndKeepProgress()
	{
		// Five Next presses step 2 to 3, 4, 5, 6 and back to 2, so Next after the last level
		// returns to Level1.
		Run(Level1 + "send GameDialogs Btn_Next\nsend GameDialogs Btn_Next\nsend GameDialogs Btn_Next\nsend GameDialogs Btn_Next\nsend GameDialogs Btn_Next");
		Assert.Equal(2, Application.loadedLevel);
		Run(Level1 + "send GameDialogs Dia_TimesUp\nsend GameDialogs Btn_Restart");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		int cash = GameDialogs.cash;
		Run(Level1 + "send GameDialogs Dia_Success\nsend GameDialogs Btn_Main\nclick play");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(cash + 100, GameDialogs.cash);
		Assert.True(Host.Find("Level2").GetComponent<BoxCollider>().enabled);
		// Winning levels 1 and 2 with 5 already saved must not lower LevelOpen.
		Run(Level1 + "send GameDialogs Dia_Success\nsend GameDialogs Btn_Next\nsend GameDialogs Dia_Success\nsend GameDialogs remindlater", null, 5);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Theory]
	[InlineData(null, "play.google.com/store/apps/details?id=com.solsario.flying.fire.dragon.simulator", "play.google.com/store/apps/details?id=com.solsario.flying.car.racing.police.chase")]
	[InlineData("IPhonePlayer", "itunes.apple.com/pk/app/real-corn-farming-tractor/id1090668261?mt=8", "itunes.apple.com/pk/app/real-corn-farming-tractor/id1090668261?mt=8")]
	public void GasAndBikeOpenThePlatformsStore(string platform, string gas, string bike)
	{
		string output = Run(Level1 + "send GameDialogs gas\nsend GameDialogs bike", platform);
		Assert.Contains("OpenURL https://" + gas + "\nOpenURL https://" + bike + "\n", output);
	}

	/// <summary>
	/// The wing's x scale that pcar1 logs each frame.
	/// </summary>
	static float[] WingScales(string output)
	{
		// TryParse in Where writes value and the Select reads it; LINQ pulls each line through
		// both before the next, so each number pairs with its own line.
		float value = 0;
		return output.Split('\n').Where(line => float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out value)).Select(line => value).ToArray();
	}

	[Fact]
	public void FlyUnfoldsTheWingAndCarFoldsIt()
	{
		string output = Run(Level1 + "send car fly\nshow car\nshow joystick\nwait 4\nshow wing\nsend car carr\nwait 3\nshow car");
		Assert.Contains("Rigidbody useGravity False isKinematic True", output);
		Assert.Contains("joystick active", output);
		string[] modes = output.Split("wing active");
		// Cut after "joystick active" so numeric lines printed before flying are left out; the
		// "wing active" line from "show wing" separates unfolding from folding.
		float[] unfold = WingScales(modes[0].Substring(modes[0].IndexOf("joystick active"))), fold = WingScales(modes[1]);
		// Unfolding must take over 100 frames to reach 1.5 and stop below 1.6, growing every frame
		// until then and holding after.
		int opened = Array.FindIndex(unfold, x => x >= 1.5f);
		Assert.True(unfold[0] == 0 && opened > 100 && unfold[opened] < 1.6f);
		// Skip(1) with Select's index i compares each value with the one before it.
		Assert.True(unfold.Skip(1).Take(opened).Select((x, i) => x > unfold[i]).All(grows => grows));
		Assert.All(unfold.Skip(opened), x => Assert.Equal(unfold[opened], x));
		// Folding starts from 1 and shrinks each frame until it reaches 0 or less, then holds.
		int closed = Array.FindIndex(fold, x => x <= 0);
		Assert.True(fold[0] == 1 && closed > 0);
		Assert.True(fold.Skip(1).Take(closed).Select((x, i) => x < fold[i]).All(shrinks => shrinks));
		Assert.All(fold.Skip(closed), x => Assert.Equal(fold[closed], x));
		Assert.Contains("Rigidbody useGravity True isKinematic False", output.Substring(output.LastIndexOf("car active")));
	}

	[Theory]
	[InlineData(17, null)]
	[InlineData(-5, null)]
	[InlineData(18, "baottext")]
	[InlineData(-6, "boattext2")]
	public void BoatOnlyNearTheWater(int height, string warning)
	{
		// The car is moved to each height before checkboat; 17 and -5 allow the boat, 18 and -6
		// show a warning instead, seen after 1.4 s and gone 0.2 s later.
		string output = Run(Level1 + "move car 0 " + height + " 0\nsend car checkboat\nwait 1.4\nshow baottext\nshow boattext2\nwait 0.2");
		GameObject car = Host.Find("car");
		Assert.Equal(warning == null, car.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal(warning != null, car.GetComponent<BoxCollider>().enabled);
		Assert.Equal(warning == null, Active("boatcontrolls") && Active("particles") && car.GetComponent<BoatController>().enabled);
		Assert.Equal(warning == null ? 0 : 1, Regex.Matches(output, "text2? active").Count);
		if (warning != null) Assert.Contains(warning + " active", output);
		Assert.False(Active("baottext") || Active("boattext2"));
	}

	[Fact]
	public void RocketFiresACopyOfTheBullet()
	{
		// The muzzle sits 1 above the car at (3, 4, 0) and faces +x, so the copy appears at (3, 5,
		// 0) moving at (10, 0, 0).
		string output = Run(Level1 + "move car 3 4 0\nsend rocket onfirerocket\nshow bullet(Clone)");
		Assert.Contains("sound rocket\nbullet(Clone) active position (3.0, 5.0, 0.0) scale (1.0, 1.0, 1.0); Rigidbody useGravity True isKinematic False velocity (10.0, 0.0, 0.0)", output);
	}
}
