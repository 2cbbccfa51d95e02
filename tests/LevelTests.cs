using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, level setup, sound, completion, cash, timer, rate-us, analytics.</summary>
public class LevelTests : SceneTest
{
	[Fact]
	public void LevelButtonStoresTheLevelAndLoadsTheGamePlayScene()
	{
		new GameObject("MainMenu").AddComponent<MainMenuGui>().LevelButtonFnc(4);
		Assert.Equal(4, MainMenuGui.LevelNo);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, "Go to Location", 3, 300)]
	[InlineData(2, "Kill 2 Dinosaurs", 6, 300)]
	[InlineData(3, "Destroy 3 Trees", 6, 300)]
	[InlineData(4, "Kill 3 Spiders", 9, 300)]
	[InlineData(5, "Kill 2 Dinosaurs and 3 Spiders", 6, 300)]
	[InlineData(6, "Hunter in jungle", 5, 500)]
	[InlineData(7, "Kill 1 Dinosaur", 6, 500)]
	[InlineData(8, "Fight with 2 Hunters", 6, 500)]
	[InlineData(9, "Fight with 2 hunters,Kill", 6, 500)]
	[InlineData(10, "Destroy 3 Trees", 7, 500)]
	public void LevelSetupFollowsTheChosenLevelAndTheSavedPrefs(int level, string description, int enemies, float timer)
	{
		// Odd levels save music on and sound off, and even levels the reverse, so the ten cases
		// cover both pref branches. For example, level 3 gives Music 1 and Sound 0, and expects
		// background volume 0.5 and listener volume 0.
		bool music = level % 2 == 1;
		PlayerPrefs.SetFloat("Music", music ? 1 : 0);
		PlayerPrefs.SetFloat("Sound", music ? 0 : 1);
		GamePlayScene.StartLevel(level);
		// Exactly one level root, the chosen L<level>, may be active.
		for (int i = 1; i <= 10; i++)
			Assert.Equal(i == level, Get("L" + i).activeSelf);
		// The player must start on its level's spawn object, named P<level>Point.
		Assert.Equal(Get("P" + level + "Point").transform.position, Get("Player").transform.position);
		Assert.Contains(description, Get("LevelDescription").GetComponent<Text>().text);
		Assert.Equal(enemies, SceneManager.TotalEnemies);
		// The timer may sit up to 0.1 below the level value, so level 6 accepts 499.9 to 500. A
		// small countdown during setup does not fail the test.
		Assert.InRange(Game.Timer, timer - 0.1f, timer);
		Assert.Equal(0, SceneManager.TotalCash);
		AudioSource background = Get("BackgroundMusic").GetComponent<AudioSource>();
		// Background music starts disabled; OkButonfnc enables it, as the next test shows.
		Assert.False(background.enabled);
		Assert.Equal(music ? 0.5f : 0, background.volume);
		Assert.Equal(music ? 0 : 1, AudioListener.volume);
		// Each pair shows the button for the state the player can switch to. With music on,
		// MusicOff is visible and MusicOn hidden. Sound is on here exactly when music is off.
		Assert.Equal(new[] { !music, music, music, !music }, new[] { "MusicOn", "MusicOff", "SoundOn", "SoundOff" }.Select(b => Get(b).activeSelf));
	}

	[Fact]
	public void SoundAndMusicButtonsSavePrefsAndSetVolumes()
	{
		GamePlayScene.StartLevel(1);
		SceneManager scene = Get("GamePlayManager").GetComponent<SceneManager>();
		AudioSource background = Get("BackgroundMusic").GetComponent<AudioSource>();
		// Each button is checked as a pair: its saved pref and the volume it drives.
		scene.SoundOffButtonFnc();
		Assert.Equal((0f, 0f), (PlayerPrefs.GetFloat("Sound"), AudioListener.volume));
		scene.SoundOnButtonFnc();
		Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("Sound"), AudioListener.volume));
		scene.MusicOnButtonFnc();
		Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("Music"), background.volume));
		scene.MusicOffButtonFnc();
		Assert.Equal((0f, 0f), (PlayerPrefs.GetFloat("Music"), background.volume));
		scene.OkButonfnc();
		Assert.True(background.enabled);
	}

	[Fact]
	public void Level1IsPassedAtTheLocation()
	{
		GamePlayScene.StartLevel(1);
		// Touching Location passes level 1; saved LevelNo becomes 2, the next level.
		Host.Contact(Get("Player"), Get("Location"));
		Frames(2);
		Assert.True(GameManager.GameOver);
		Assert.Equal(100, GameManager.MissionCompleteCount);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
		Assert.True(Get("LevelPassedPanel").activeSelf);
		Assert.True(GameManager.LevelPassedPanlOn);
	}

	/// <summary>The cash target is met with one kill more than the last that fell short; saved progress only rises, and not past 10.</summary>
	[Theory]
	[InlineData(2, 60, 0, 3)]
	[InlineData(3, 90, 0, 4)]
	[InlineData(3, 90, 8, 8)]
	[InlineData(4, 90, 4, 5)]
	[InlineData(5, 150, 5, 6)]
	[InlineData(6, 30, 6, 7)]
	[InlineData(7, 180, 7, 8)]
	[InlineData(8, 60, 8, 9)]
	[InlineData(9, 210, 9, 10)]
	[InlineData(10, 300, 10, 10)]
	public void LevelIsPassedAtItsCashTarget(int level, int target, int savedBefore, int savedAfter)
	{
		// Kills start one short of target/30. For level 4, target 90 gives 2 kills and 60 cash,
		// which must not pass; the third kill makes 90 and passes. Level 3 with 8 saved keeps 8,
		// and level 10 keeps 10 instead of 11.
		PlayerPrefs.SetInt("LevelNo", savedBefore);
		GamePlayScene.StartLevel(level);
		GameManager.EnemyKillCount = target / 30 - 1;
		Frames(2);
		Assert.False(GameManager.GameOver);
		GameManager.EnemyKillCount++;
		Frames(2);
		Assert.Equal(target, SceneManager.TotalCash);
		Assert.True(GameManager.GameOver);
		Assert.Equal(100, GameManager.MissionCompleteCount);
		Assert.True(Get("LevelPassedPanel").activeSelf);
		Assert.Equal(savedAfter, PlayerPrefs.GetInt("LevelNo"));
	}

	[Fact]
	public void CashPastTheTargetDoesNotPass()
	{
		GamePlayScene.StartLevel(2);
		// Three kills on level 2 make 90 cash against a 60 target, and the level must not pass.
		// The target has to be hit exactly, not merely reached.
		GameManager.EnemyKillCount = 3;
		Frames(3);
		Assert.Equal(90, SceneManager.TotalCash);
		Assert.False(GameManager.GameOver);
	}

	[Theory]
	[InlineData("Hunter")]
	[InlineData("Dinosaur")]
	[InlineData("DinoHead")]
	[InlineData("Spider")]
	[InlineData("Tree")]
	public void AKillOrABurntTreeGivesThirtyCash(string target)
	{
		GamePlayScene.StartLevel(3);
		// Health is lowered to 1 so that one fireball contact kills each living target. The tree
		// gets no health setting.
		Get("Hunter").GetComponent<EnemyAI>().Health = 1;
		Get("Dinosaur").GetComponent<AttackingAI>().Health = 1;
		Get("Spider").GetComponent<AttackingAI>().Health = 1;
		Host.Contact(Fireball(true), Get(target));
		Frames(2);
		Assert.Equal(1, GameManager.EnemyKillCount);
		Assert.Equal(30, SceneManager.TotalCash);
		// The fireball must be removed after striking any of these targets.
		Assert.Equal(0, Count("FireBall(Clone)"));
	}

	[Fact]
	public void TheLevelFailsWhenTheTimerRunsOut()
	{
		GamePlayScene.StartLevel(1);
		// Each frame here lasts one second. After 298 of level 1's 300 seconds the level still
		// runs; two more bring the timer to 0 and fail it.
		Frames(298, 1);
		Assert.False(GameManager.GameOver);
		Frames(2, 1);
		Assert.Equal(0, Game.Timer);
		Assert.True(GameManager.GameOver);
		Assert.True(Get("LevelFailedPanel").activeSelf);
		Assert.False(Get("LevelPassedPanel").activeSelf);
	}

	[Theory]
	[InlineData(2, 2, 0, true)]
	[InlineData(4, 3, 1, false)]
	[InlineData(3, 3, 0, false)]
	public void RateUsIsAskedOnEvenLevelsUntilRated(int level, int kills, int rated, bool asked)
	{
		// Level 2, unrated, with 2 kills (its 60 target) asks. Level 4, already rated, with 3
		// kills (its 90 target) does not, and neither does odd level 3. The panel must wait 20
		// frames after the passed panel.
		PlayerPrefs.SetInt("RateUS", rated);
		GamePlayScene.StartLevel(level);
		GameManager.EnemyKillCount = kills;
		Frames(3);
		Assert.True(GameManager.LevelPassedPanlOn);
		Assert.False(Get("RateUSPanel").activeSelf);
		Frames(20);
		Assert.Equal(asked, Get("RateUSPanel").activeSelf);
	}

	[Fact]
	public void RateNowIsSavedWhileTheLinkOnlyOpensTheStore()
	{
		GamePlayScene.StartLevel(2);
		SceneManager scene = Get("GamePlayManager").GetComponent<SceneManager>();
		// The link alone saves nothing. NowButtonFnc saves RateUS 1 and opens the store again,
		// which makes two store URLs in all.
		scene.RateUSLink();
		Assert.Equal(0, PlayerPrefs.GetInt("RateUS"));
		scene.NowButtonFnc();
		Assert.Equal(1, PlayerPrefs.GetInt("RateUS"));
		Assert.Equal(2, Application.openedURLs.Count(u => u.Contains("store/apps/details")));
	}

	[Fact]
	public void AnalyticsEventsCarryTheirParameters()
	{
		GamePlayScene.StartLevel(1);
		FireBase analytics = Get("GamePlayManager").GetComponent<FireBase>();
		// Events are recorded in call order. Parameters flatten to name=value strings, and
		// app_open carries none, so seven strings come from the last three calls.
		analytics.AnalyticsProgress();
		analytics.AnalyticsLevelup(3, "Trees", 42.5f);
		analytics.EventShare("level", "L3");
		analytics.EventSelectContent("bat", "B1");
		Assert.Equal(new[] { "app_open", "level_up", "share", "select_content" }, Firebase.Analytics.FirebaseAnalytics.Events.Select(e => e.name));
		Assert.Equal(new[] { "level=3", "item_name=Trees", "Time_Spend=42.5", "content_type=level", "item_id=L3", "content_type=bat", "item_id=B1" },
			Firebase.Analytics.FirebaseAnalytics.Events.SelectMany(e => e.parameters.Select(p => p.ToString())));
	}
}
