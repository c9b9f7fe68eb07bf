using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests share the engine's state one after another.
public class MenuTests {
	readonly Main_Menu menu;

	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test: it empties
	/// the scene, pending invokes, activity calls and the prefs file. CURRENT_MODE is cleared here
	/// because Reset leaves it alone.
	/// </summary>
	public MenuTests() {
		Engine.Reset();
		Global.CURRENT_MODE = null;
		menu = MenuHost.Build();
	}

	/// <summary>
	/// Frame uses up the click in its first OnGUI pass and clears painted before the second pass,
	/// so painted shows the screen after the click took effect.
	/// </summary>
	static void Click(float x, float y) {
		Engine.click = new Vector2(x, y);
		Engine.Frame();
	}

	static void Back() {
		Engine.key = KeyCode.Escape;
		Engine.Frame();
	}

	static bool Painted(string name) => Engine.painted.Any(p => p.StartsWith(name + " "));

	void AssertMusic() => Assert.True(menu.audio.isPlaying && menu.audio.loop && menu.audio.clip.name == "bg_music");

	[Fact]
	public void StartKeepsOneAdsCloneDelaysTheBannerAndPlaysMusic() {
		Engine.Frame();
		Assert.False(menu.loder.activeSelf);
		AssertMusic();
		// The first frame ran at time 0, and an Invoke fires once Engine.time reaches its due
		// time, so the banner call falls due after 1.4 and by 1.5 seconds.
		Engine.time = 1.4f;
		Engine.Frame();
		Assert.DoesNotContain("ShowBanner(1)", AndroidJavaObject.calls);
		Engine.time = 1.5f;
		Engine.Frame();
		Assert.Equal("ShowBanner(1)", AndroidJavaObject.calls.Last());
		PlayerPrefs.SetInt("music", 1);
		var again = MenuHost.Build();
		Engine.Frame();
		Assert.Single(Engine.scene, o => o.name == "Ads(Clone)");
		Assert.False(again.audio.isPlaying);
	}

	[Theory]
	[InlineData(250, "BeatTheClockMode")]
	[InlineData(412, "FieldingMode")]
	[InlineData(575, "RunoutMode")]
	public void ModeButtonSetsTheModeAndLoadsPlayGame(float y, string mode) {
		// This click opens the mode picker first; SoundSwitchMutesClicks shows btnTimeAttack
		// painted after the same click.
		Click(640, 537);
		Click(640, y);
		Assert.Equal(mode, Global.CURRENT_MODE);
		Assert.True(menu.loder.activeSelf);
		Assert.Equal("Play_Game", Engine.level);
		Assert.Contains("plate (0 0 1280 800)", Engine.painted);
		Assert.DoesNotContain(Engine.painted, p => p.StartsWith("btn"));
	}

	[Fact]
	public void HelpOpensAndCloses() {
		Click(776, 703);
		Assert.True(Painted("helpp"));
		Click(868, 166);
		Assert.True(Painted("btnPlay"));
	}

	[Fact]
	public void MusicSwitchSavesAndPlaysOrStops() {
		PlayerPrefs.SetInt("music", 1);
		Click(640, 703);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		AssertMusic();
		Click(640, 703);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.False(menu.audio.isPlaying);
	}

	[Fact]
	public void SoundSwitchMutesClicks() {
		Click(506, 703);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Click(640, 537);
		Assert.True(Painted("btnTimeAttack"));
		Assert.Empty(menu.audio.played);
		Back();
		Click(506, 703);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void BackClosesThePickerThenTogglesTheQuitDialog() {
		// On LinuxPlayer the Back key leaves the main buttons showing; the rest of the test runs
		// on Android.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Back();
		Assert.True(Painted("btnPlay"));
		Application.platform = RuntimePlatform.Android;
		Click(640, 537);
		Back();
		Assert.True(Painted("btnPlay"));
		Assert.Equal(2, menu.audio.played.Count(c => c.name == "click_sound"));
		Back();
		Assert.True(Painted("quit_bg"));
		Click(816, 513);
		Assert.True(Painted("btnPlay"));
		Back();
		Assert.False(Engine.quit);
		Click(463, 513);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AdsReachTheActivityOnlyWhenThereIsOne() {
		Engine.Frame();
		var ads = GameObject.Find("Ads(Clone)");
		ads.BroadcastMessage("OnPlaqueButtonClick");
		ads.BroadcastMessage("OnHideBannerButtonClick");
		Assert.Equal(new[] { "IntialTablePlaque(YOUR_APP_ID, YOUR_PLAQUE_AD_ID)", "InitalBanner(YOUR_APP_ID, YOUR_BANNER_AD_ID)", "ShowTablePlaque()", "HideBanner()" }, AndroidJavaObject.calls);
		// Frame's load step removes every object not marked kept, so the Ads clone being the only
		// one left means it was kept.
		Application.LoadLevel("Play_Game");
		Engine.Frame();
		Assert.Equal(new[] { ads }, Engine.scene);

		Engine.Reset();
		Application.platform = RuntimePlatform.LinuxPlayer;
		MenuHost.Build();
		// LogError writes to Console.Error, so this captures it; time 2 lets the delayed banner
		// call run while there is no activity.
		var log = new StringWriter();
		Console.SetError(log);
		Engine.Frame();
		Engine.time = 2;
		ads = GameObject.Find("Ads(Clone)");
		ads.BroadcastMessage("OnPlaqueButtonClick");
		ads.BroadcastMessage("OnHideBannerButtonClick");
		Engine.Frame();
		Assert.Contains("nullll activity", log.ToString());
		Assert.Empty(AndroidJavaObject.calls);
	}

	[Fact]
	public void ClicksAreScaledToTheScreen() {
		// Width grows by 1920/1280 = 1.5 and height by 1080/800 = 1.35. Layout point (640, 537)
		// lands at screen point (960, 725), so only the second click opens the picker.
		Screen.width = 1920;
		Screen.height = 1080;
		Click(640, 537);
		Assert.True(Painted("btnPlay"));
		Click(960, 725);
		Assert.True(Painted("btnTimeAttack"));
	}
}
