/*
 * Exercises options, sound, the web radio, language, leaderboard, links, hints, the hexagon
 * matrix, analytics, credits and the explosion test scene through Program.Do commands. Web-backed
 * tests serve files from a TestWeb in a using block and point the game at it with --web. Those
 * requests answer in real time, so WaitFor and StreamWhenLoaded mix thread sleeps with game
 * frames. Log holds everything the game prints, and the analytics and Social checks search it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	/// <summary>Runs frames until the condition holds, giving the web requests real time to answer.</summary>
	void WaitFor(Func<bool> condition)
	{
		// Runs up to 100 rounds of 20 ms real sleep plus 0.1 s of game time before the final
		// assert. That is about 2 s of wall time and 10 s of game time.
		for (int i = 0; i < 100 && !condition(); i++) { Thread.Sleep(20); Do("wait 0.1"); }
		Assert.True(condition());
	}

	/// <summary>Presses Stream until the playlist has loaded, which shows as the label leaving its idle text.</summary>
	void StreamWhenLoaded(GUIText label)
	{
		string idle = label.text;
		// Stream is pressed only while the label is still idle, so no further press is made once
		// the playlist has answered.
		WaitFor(() => { if (label.text == idle) Do("press MusicStream Stream"); return label.text != idle; });
	}

	static string Label(string name) { return Host.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void OptionsSwitchFireSoundMusicVolumeLaserAndQuality()
	{
		// Starts from an empty save so every setting is at its default, and the same file is
		// reused for the restart below.
		string save = Save("");
		StartGame("--prefs", save);
		Do("show OptionsScreen", "press OptionsScreen EnableAuto");
		Assert.True(StatsController.isAutoControl());
		Assert.Equal(1, PlayerPrefs.GetInt("autocontrol"));
		Assert.Equal("select_button", Find("ButtonAutofire").GetComponent<OptionButton>().Background.spriteName);
		Do("press OptionsScreen EnableManual");
		Assert.False(StatsController.isAutoControl());
		Do("press GameController MuteSound true");
		Assert.True(SoundController.Instance.isMute());
		// Counts live objects first: a muted explosion and a muted laser sound must not add any.
		int sounds = Host.Live().Count;
		Do("press SoundController ExplosionSound");
		Assert.Equal(sounds, Host.Live().Count);
		Do("press GameController MuteSound false", "press SoundController MuteLaser true");
		Do("press SoundController LaserSound");
		Assert.Equal(sounds, Host.Live().Count);
		Do("click Level1-1", "wait 1", "press SoundController MuteMusic true");
		var music = SoundController.Instance.MusicPlayer;
		Assert.False(music.isPlaying);
		Assert.Equal(0, music.volume);
		Do("press SoundController MuteMusic false");
		Assert.True(music.isPlaying);
		// dragging the volume bar from its left end to 30 % of its width
		var bar = Find("VolumeBar").GetComponent<Collider>().bounds;
		// The start point is 0.1 units inside the bar's left edge so the press lands on its
		// collider. The end point, 18 units right, must read as volume 0.3 to two decimals.
		var from = Camera.main.WorldToScreenPoint(new Vector3(bar.min.x + 0.1f, bar.center.y, 0));
		var to = Camera.main.WorldToScreenPoint(new Vector3(bar.min.x + 18, bar.center.y, 0));
		Do("hide GameScreen", "drag " + from.x + " " + from.y + " " + to.x + " " + to.y);
		Assert.Equal(0.3f, music.volume, 2);
		Do("press GameController ChangeQuality false");
		Assert.False(GameController.HexagonEnabled);
		Assert.False(Find("MatrixController").activeSelf);
		NoErrors();
		// after a restart on the same save, with a touch screen
		Do("press OptionsScreen EnableAuto");
		StartGame("--prefs", save, "--mobile");
		Do("show OptionsScreen");
		Assert.Equal("select_button", Find("ButtonAutofire").GetComponent<OptionButton>().Background.spriteName);
		Assert.False(SoundController.LaserEnabled);
		Do("hide OptionsScreen", "click Level1-1", "wait 1", "press Tutorial(Clone) Next", "press Tutorial(Clone) Next", "press Tutorial(Clone) Next", "wait 1");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("bullet"));
		// After the switch to manual, 6 s must clear all bullets, and then a single tap must fire
		// again.
		Do("press OptionsScreen EnableManual", "wait 6");
		Assert.Empty(GameObject.FindGameObjectsWithTag("bullet"));
		Do("tap 900 500");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("bullet"));
	}

	[Fact]
	public void MusicAndTheWebRadio()
	{
		using (var web = new TestWeb())
		{
			// The playlist separates track names with semicolons, and each track is served as a
			// short body.
			web.Add("/Music/playlist.txt", "Space Walk.mp3;Moon Dust.mp3");
			web.Add("/Music/Space Walk.mp3", "ID3");
			web.Add("/Music/Moon Dust.mp3", "ID3");
			StartGame("--web", web.Address);
			Do("click Level1-1", "wait 1");
			Assert.True(SoundController.Instance.MusicPlayer.isPlaying);
			Do("press GameController EnableStream true");
			Assert.True(GameController.allowStream);
			var label = MusicStream.Instance.TrackLabel;
			StreamWhenLoaded(label);
			WaitFor(() => label.text.EndsWith(".mp3"));
			Assert.Contains(label.text, new[] { "Space Walk.mp3", "Moon Dust.mp3" });
			Assert.True(MusicStream.Instance.MusicSource.isPlaying);
			// Asked records every path the game requested from the test server.
			Assert.Contains("/Music/playlist.txt", web.Asked);
		}
	}

	/// <summary>The web radio skips what it cannot load: a missing playlist, a missing track, a blank entry.</summary>
	[Fact]
	public void TheWebRadioSkipsWhatItCannotLoad()
	{
		using (var web = new TestWeb())
		{
			StartGame("--web", web.Address);
			var label = MusicStream.Instance.TrackLabel;
			var music = MusicStream.Instance.MusicSource;
			// a playlist is loaded when the server has answered and a frame has run
			System.Action load = () =>
			{
				// Counts the playlist requests so far and waits for one more after enabling the
				// stream, then lets the answer be taken in.
				int asked = web.Asked.Count(a => a == "/Music/playlist.txt");
				Do("press GameController EnableStream true");
				WaitFor(() => web.Asked.Count(a => a == "/Music/playlist.txt") > asked);
				Thread.Sleep(200);
				Do("wait 0.5");
			};
			// No playlist is served yet, so pressing Stream must not raise any error.
			load();
			Do("press MusicStream Stream");
			NoErrors();
			// Neither track in this playlist is served yet, so the label ends on a track name
			// while nothing plays.
			web.Add("/Music/playlist.txt", "Missing.mp3;Moon Dust.mp3");
			load();
			StreamWhenLoaded(label);
			WaitFor(() => label.text.EndsWith(".mp3"));
			Assert.False(music.isPlaying);
			web.Add("/Music/Moon Dust.mp3", "ID3");
			// a second of play at a time; a track that is loading gets real time to arrive
			for (int i = 0; i < 70 && !(label.text == "Moon Dust.mp3" && music.isPlaying); i++)
			{
				Do("wait 1");
				WaitFor(() => label.text != "loading next track...");
			}
			Assert.True(label.text == "Moon Dust.mp3" && music.isPlaying);
			web.Add("/Music/playlist.txt", "Moon Dust.mp3; \n");
			load();
			Do("press MusicStream Stream", "press MusicStream Stream");
			Thread.Sleep(200);
			Do("wait 0.5");
			// DoesNotContain compares whole entries, so this checks that no request was made for
			// the bare /Music/ path.
			Assert.DoesNotContain("/Music/", web.Asked);
		}
	}

	[Fact]
	public void LanguageRetranslatesLabelsAndTheBar()
	{
		StartGame();
		Assert.Equal("New Game", Label("PlayLabel"));
		Do("show LanguageScreen", "press LanguageScreen Russian");
		Assert.Equal(Translation.Language.Russian, Translation.UserLanguage);
		// The label must equal the Russian entry from the translation table, and the bar's recipe
		// names must switch along with it.
		Assert.Equal(Translation.getTranslate(Translation.TextType.NewGame, Translation.Language.Russian), Label("PlayLabel"));
		Assert.NotEqual("New Game", Label("PlayLabel"));
		Assert.NotEqual("Blood Moon", BarController.getRecipeName(BarController.RecipeType.BloodMoon));
		Do("press LanguageScreen English");
		Assert.Equal("New Game", Label("PlayLabel"));
		Assert.Equal("Blood Moon", BarController.getRecipeName(BarController.RecipeType.BloodMoon));
	}

	[Fact]
	public void LeaderboardPutsTheBestScoreInItsPlaceAndScrolls()
	{
		StartWith("BestScore i 30000");
		Do("show LeaderScreen", "wait 0.1");
		// Container holds the leaderboard rows in display order, and the player's row is the one
		// named - You -.
		var tabs = Find("LeaderList").GetComponent<LeaderList>().Container.Select(t => t.GetComponent<PlayerInfo>()).ToList();
		int me = tabs.FindIndex(t => t.NameText.text == "- You -");
		Assert.Equal("30000", tabs[me].ScoresText.text);
		Assert.True(int.Parse(tabs[me - 1].ScoresText.text) > 30000);
		Assert.True(int.Parse(tabs[me + 1].ScoresText.text) < 30000);
		// The rank text is the row's index plus one.
		Assert.Equal((me + 1).ToString(), tabs[me].RankText.text);
		float y = tabs[0].transform.localPosition.y;
		// Dragging the pointer 120 pixels up must move the first row, which scrolls the list.
		Do("drag 640 300 640 420");
		Assert.True(tabs[0].transform.localPosition.y > y);
		Do("hide LeaderScreen", "show LeaderScreen", "wait 0.1");
		Assert.Equal(21, Host.Live().Count(g => g.name == "LeaderTab(Clone)"));
	}

	[Fact]
	public void UnlocksAreReportedToSocial()
	{
		StartGame();
		Do("hide LevelsScreen", "show ShopScreen", "drag 700 400 500 400", "press Shop Buy");
		// The drag turns the shop to an item before Buy, and the unlock must log exactly one
		// ReportProgress line.
		Assert.Single(Log.ToString().Split('\n'), l => l.StartsWith("Social.ReportProgress ACHIEVEMENT_ID_"));
	}

	[Fact]
	public void CrossPromotionLoadsFromTheWebAndOpensItsLink()
	{
		using (var web = new TestWeb())
		{
			web.Add("/Server/gamelist.json", "{\"gametitles\":[\"Rocket Cat\"],\"links\":[\"market://rocket-cat\"],\"iconlinks\":[\"http://icons.example/cat.png\"]}");
			var png = new byte[32];
			// The icon body is a 32-byte buffer that starts with these fixed bytes and is served
			// under the icon link's path.
			new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 64, 0, 0, 0, 32 }.CopyTo(png, 0);
			web.Files["/cat.png"] = png;
			StartGame("--web", web.Address);
			Do("show PromoScreen");
			WaitFor(() => Find("PromoContent").activeInHierarchy);
			Assert.NotNull(Find("PromoIcon").GetComponent<UnityEngine.UI.Image>().sprite);
			Do("press PromoIcon OpenUrl");
			// OpenUrl must open the store link from the list and nothing else.
			Assert.Equal("market://rocket-cat", Host.OpenedUrls.Single());
			NoErrors();
		}
	}

	[Fact]
	public void AboutOpensTheBlog()
	{
		StartGame();
		Do("click AboutButton");
		Assert.Equal("http://game-blog.example/", Host.OpenedUrls.Single());
	}

	[Fact]
	public void HintsForHeartCrystalsBuildAndTheCat()
	{
		StartWith("progress i 1");
		// Progress 1 unlocks stage 1-2, and the heart hint must appear only after the planet takes
		// damage.
		Do("click Level1-2", "wait 3");
		Assert.False(Find("HeartHint").activeSelf);
		StatsController.AttackEarth(50);
		Assert.True(Find("HeartHint").activeSelf);
		Do("button Button5");
		Assert.Equal("Build Mode", Label("BuildHint"));
		Do("button Button5");
		Assert.False(Find("BuildHint").activeSelf);
		Do("press HintController ShowWiz", "press HintController ShowJackPot true");
		Assert.True(new[] { "AwesomeEmotion", "CoolEmotion", "GoodEmotion" }.Any(n => Find(n).activeSelf));
		Assert.True(Find("JackPotObject").activeSelf);
		StatsController.AttackEarth(1000);
		// After skipping the revive, the cat must say the play-again tip in the current language.
		Do("wait 4", "press GameController SkipRevive");
		Assert.Equal(Translation.getTranslate(Translation.TextType.CatTipPlayAgain), Label("CatText"));
		Do("press GameController Replay", "wait 3");
		Assert.False(Find("CatHint").activeSelf);
		Do("press HintController ShowHeartHint", "press Interface ToLevels");
		Assert.False(Find("HeartHint").activeSelf);
		NoErrors();
	}

	[Fact]
	public void HexagonMatrixPerPlanetWithWavesOnExplosions()
	{
		StartWith("progress i 4");
		Do("click Level2-1", "wait 1");
		var cells = Generator.Instance.Hexagons;
		// There is one hexagon per row and column, and on stage 2-1 each carries ID 2.
		Assert.Equal(Generator.Instance.Rows * Generator.Instance.Columns, cells.Count);
		Assert.All(cells, c => Assert.Equal(2, c.GetComponent<Hexagon>().ID));
		Assert.Equal(2, Generator.Instance.getParticleId());
		Do("wait 3.5");
		// A cell moved off z = 0 shows that a wave has run.
		Assert.Contains(cells, c => c.transform.localPosition.z != 0);
		Do("press Interface ToLevels", "press GameController ChangeQuality false", "click Level1-1", "wait 4");
		Assert.False(Find("MatrixController").activeSelf);
		NoErrors();
	}

	[Fact]
	public void ScreenViewsAndEventsReachAnalytics()
	{
		StartGame();
		Do("click Level1-1", "wait 1", "hide GameScreen", "show ShopScreen");
		StatsController.AttackEarth(1000);
		Do("wait 4", "press GameController SkipRevive", "quit");
		string hits = Log.ToString();
		// Each line is a message the game writes to Log, with screen size, level and sublevel
		// included in the text.
		Assert.Contains("analytics: screenview 1280x720 StartScreen", hits);
		Assert.Contains("analytics: screenview PlayLevel:1, sublevel:1", hits);
		Assert.Contains("analytics: screenview StoreScreen", hits);
		Assert.Contains("analytics: event LevelLoose", hits);
		Assert.Contains("analytics: event Skills", hits);
	}

	[Fact]
	public void CreditsFpsAndTheSmallEffects()
	{
		StartGame();
		// Credit lines appear one at a time: only the first after 7.1 s, and the fifth by 5 s
		// later.
		Do("show Credits", "wait 7.1");
		Assert.True(Find("CreditLine1").activeSelf && !Find("CreditLine2").activeSelf);
		Do("wait 5");
		Assert.True(Find("CreditLine5").activeSelf);
		Assert.StartsWith("fps", Find("FPSText").GetComponent<GUIText>().text);
		var sun = Find("Sun").transform.rotation;
		var sign = Find("DrunkSign").transform.rotation;
		Do("wait 0.5");
		// Adding 360 before the remainder keeps the angle positive across the wrap. Half a second
		// must turn the sun 12.5 degrees, which is 25 degrees per second.
		Assert.Equal(12.5f, (Find("Sun").transform.rotation.eulerAngles.z - sun.eulerAngles.z + 360) % 360, 1);
		Assert.NotEqual(sign.eulerAngles.z, Find("DrunkSign").transform.rotation.eulerAngles.z);
		// hover effects
		var about = Find("AboutButton").transform;
		// The pointer is moved with HostMouseMove, and moving it away from About must bring the
		// button and its icon back to scale 1.
		Input.HostMouseMove(new Vector3(1240, 40, 0));
		Do("wait 0.5");
		Assert.True(about.localScale.x > 1.1f);
		Assert.True(Find("AboutIcon").transform.localScale.x > 1.1f);
		var level = Find("Level1-1").transform;
		Input.HostMouseMove(Camera.main.WorldToScreenPoint(level.position));
		Do("wait 0.5");
		Assert.True(level.localScale.x > 1.05f);
		Assert.Equal(1, about.localScale.x, 3);
		Assert.Equal(1, Find("AboutIcon").transform.localScale.x, 3);
		Do("show Popup");
		// The popup opens at under half scale and must reach full size within 1.1 s.
		Assert.True(Find("Popup").transform.localScale.x < 0.5f);
		Do("wait 1.1");
		Assert.Equal(1, Find("Popup").transform.localScale.x, 3);
		Do("show HelloMan", "wait 1.1");
		Assert.Equal(-31, Find("HelloMan").transform.position.y, 1);
		Do("wait 3");
		Assert.False(Find("HelloMan").activeSelf);
		// the crystal rain counts its crystals up, and damage numbers float up
		Do("hide LevelsScreen", "show ShopScreen", "press ShopController EarnReward", "wait 0.5");
		Assert.StartsWith("+", Find("RainCounter(Clone)").GetComponent<GUIText>().text);
		NoErrors();
	}

	[Fact]
	public void ExplosionTestScene()
	{
		// Scene 2 starts directly, and two taps at different points must leave explosions at two
		// distinct positions.
		Start("--scene", "2");
		Do("wait 0.1", "tap 640 400", "tap 300 200");
		Assert.Equal(2, Host.Live().Where(g => g.name == "Explosion(Clone)").Select(g => g.transform.position).Distinct().Count());
		var trash = Find("Trash0").transform.position;
		Do("wait 0.5");
		Assert.NotEqual(trash, Find("Trash0").transform.position);
		var box = Camera.main.WorldToScreenPoint(Find("MagicBox").transform.position);
		Do("tap " + box.x + " " + box.y);
		Assert.NotNull(Find("RedCrystal(Clone)"));
		NoErrors();
	}
}
