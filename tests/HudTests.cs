/*
 * Drives the built level and the main menu frame by frame, checking HUD text, pause, game over,
 * high-score saving and what the engine records. Ads() returns only the recorded ad requests, and
 * Engine.Recorded also holds level loads, URL opens and sounds. Each tap is a press and release
 * over a tagged object, as seen through the HUD camera. Some tests set PlayerPrefs or Constants
 * flags before building the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : World {
	[Fact]
	public void ScoreCountsAFrameAndStartShowsTheSavedHighScore() {
		// The saved high score is shown at start, and the score gains one point per frame, so ten
		// frames give 10.
		PlayerPrefs.SetFloat("HighScore", 50);
		GameController game = Level.Build();
		Frames(10);
		Assert.Equal("10", game.scoretext.text);
		Assert.Equal("50", game.highscore.text);
	}

	[Fact]
	public void PauseAsksHeyzapAndStopsTheScoreUntilResume() {
		GameController game = Level.Build();
		Tap(game.hudcamera, "pausebutton");
		// Ads() keeps only ad entries, so this checks that the pause tap made exactly one ad
		// request.
		Assert.Equal(new[] { "Heyzap" }, Ads());
		Assert.True(game.pausedialogue.activeSelf);
		float score = game.score;
		Frames(5);
		// The score stays frozen while paused, and after resuming five frames add exactly five.
		Assert.Equal(score, game.score);
		Tap(game.hudcamera, "resumebutton");
		Assert.False(game.pausedialogue.activeSelf);
		Frames(5);
		Assert.Equal(score + 5, game.score);
	}

	[Fact]
	public void ARestartedLevelRunsAgainAndTheGameOverButtonsLoadLevels() {
		// The level is built with the game-over flag set and the level index at 2, yet it still
		// runs: three frames score 3 and the bull moves forward. The restart button then reloads
		// level 2 by that index.
		Constants.isGameOver = true;
		Application.loadedLevel = 2;
		GameController game = Level.Build();
		Frames(3);
		Assert.Equal(3, game.score);
		Assert.True(game.Bull.transform.position.z > 0);
		game.gameover.SetActive(true);
		Tap(game.hudcamera, "restartbutton");
		Tap(game.hudcamera, "mainmenubutton");
		Assert.Equal(new[] { "LoadLevel 2", "LoadLevel MainMenu" }, Engine.Recorded);
	}

	[Fact]
	public void KillsCountAndAskInterstitialsInTurn() {
		GameController game = Level.Build();
		for (int i = 0; i < 150; i++)
			GameObject.Find("Broadcaster").SendMessage("EnemyKilled");
		Assert.Equal("150", game.killtext.text);
		// Across 150 kills the game requests eight interstitials, with the networks in this fixed
		// order.
		Assert.Equal(new[] { "AdMob", "Chartboost", "Chartboost", "Heyzap", "Chartboost", "AdMob", "Chartboost", "Chartboost" }, Ads());
	}

	[Fact]
	public void GameOverShowsTheScreenAndOnlyAGreaterScoreIsANewHighScore() {
		PlayerPrefs.SetFloat("HighScore", 5);
		GameController game = Level.Build();
		Frames(5);
		GameObject.Find("Broadcaster").SendMessage("PlayerKilled");
		Assert.True(game.gameover.activeSelf);
		Assert.False(game.leftbutton.activeSelf || game.rightbutton.activeSelf);
		Assert.Equal(new[] { "Chartboost" }, Ads());
		// Five frames give a score of 5, which equals the saved 5, so the high score stays and the
		// new tag stays hidden. One more frame makes 6, which replaces it.
		Assert.Equal(new[] { "0", "5", "5" }, new[] { game.gameovertextkill.text, game.gameoverscore.text, game.gameoverhighscore.text });
		Assert.False(game.newtag.activeSelf);
		Frames(1);
		GameObject.Find("Broadcaster").SendMessage("PlayerKilled");
		Assert.Equal(6, PlayerPrefs.GetFloat("HighScore"));
		Assert.Equal("6", game.gameoverhighscore.text);
		Assert.True(game.newtag.activeSelf);
	}

	[Fact]
	public void APausedHitCountsNoKillAndMusicOffPlaysNoSound() {
		GameController game = Level.Build();
		Frames(1);
		Transform bull = game.Bull.transform;
		Vector3 person = GameObject.Find("Person").transform.position;
		Constants.isGamePaused = true;
		bull.position = person;
		Frames(1);
		Assert.Equal(0, game.killscore);
		Assert.Empty(Engine.Recorded);

		Constants.isGamePaused = false;
		PlayerPrefs.SetInt("MusicValue", 0);
		// The bull is moved off the person for one frame before it is placed back. With music off,
		// neither the kill nor the hurdle records anything.
		bull.position = new Vector3(0, 0, -10);
		Frames(1);
		bull.position = person;
		Frames(1);
		Assert.Equal(1, game.killscore);
		bull.position = GameObject.Find("Hurdle").transform.position;
		Frames(1);
		Assert.True(Constants.isGameOver);
		Assert.Empty(Engine.Recorded);
	}

	/// <summary>
	/// These are the menu buttons' names and tags. The first five map in order to the engine calls
	/// checked in the tap test.
	/// </summary>
	static readonly string[] menuButtons = { "yesbutton", "nobutton", "playbutton", "rateusbutton", "moreappsbutton", "music" };

	static MainMenuController Menu() {
		MainMenuController menu = new GameObject("MainMenu").AddComponent<MainMenuController>();
		menu.hudcamera = Level.Make("HUDCamera", "HUDCamera", 0, 0, -10).AddComponent<Camera>();
		menu.exitmenu = new GameObject("ExitMenu");
		menu.exitmenu.SetActive(false);
		for (int i = 0; i < menuButtons.Length; i++)
			Level.Make(menuButtons[i], menuButtons[i], 2 * i - 5, 0, 0).AddComponent<Collider>();
		// One frame lets the controller run once before the test reads its state.
		Frames(1);
		return menu;
	}

	[Fact]
	public void TheMenuTurnsMusicOnAndOneEscapePressAsksOneAd() {
		PlayerPrefs.SetInt("MusicValue", 0);
		MainMenuController menu = Menu();
		// Building the menu changes the stored music value from 0 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("MusicValue"));
		Input.keys.Add(KeyCode.Escape);
		// Escape is held for three frames, but only one ad is requested.
		Frames(3);
		Assert.True(menu.exitmenu.activeSelf);
		Assert.Equal(new[] { "AdMob" }, Ads());
	}

	[Fact]
	public void MenuTapsQuitLoadOpenAndToggleMusic() {
		MainMenuController menu = Menu();
		foreach (string button in menuButtons.Take(5))
			Tap(menu.hudcamera, button);
		Assert.Equal(new[] { "Quit", "LoadLevel MainMenu", "LoadLevel LevelSelection", "OpenURL market://details?id=com.northwind.angry.bull.run.simulator3d", "OpenURL market://search?q=pub:Northwind Apps" }, Engine.Recorded);
		Tap(menu.hudcamera, "music");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicValue"));
		Assert.Empty(Ads());
		// Turning music off requests no ad, and turning it back on requests one.
		Tap(menu.hudcamera, "music");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicValue"));
		Assert.Equal(new[] { "Leadbolt" }, Ads());
	}
}
