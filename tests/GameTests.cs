/*
 * End-to-end xUnit tests that drive the game's scenes through the Player harness and check the
 * map, the area boards, the stage flow, achievements, ads and the three modes. Each test gets a
 * new instance whose constructor redirects console output, clears PlayerPrefs and loads MainScene.
 * Helpers find objects by hierarchy path, click and then let game time pass, and push a stage to
 * running or to its end by writing GameScene statics directly. Sounds, ads and analytics are
 * checked by counting the lines they print to the captured console.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes as the player builds them, from the map, with fresh PlayerPrefs.
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so Printed counts only what the current test
	/// printed.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// PlayerPrefs are cleared before MainScene loads, so the map starts with nothing unlocked, as
	/// MapOpensAreasByProgress expects.
	/// </summary>
	public GameTests() {
		System.Console.SetOut(output);
		Application.systemLanguage = SystemLanguage.English;
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		Player.LoadScene("MainScene");
	}

	/// <summary>
	/// Matches on a path suffix that starts with a slash, so "Level2/Star2" finds "/…/Level2/Star2"
	/// but not "/…/Level12/Star2". First throws if nothing matches and takes the earliest object in
	/// Player.objects if several do.
	/// </summary>
	static GameObject Find(string path) => Player.objects.First(o => PathOf(o).EndsWith("/" + path));

	/// <summary>
	/// Builds the path from the root down, for example "/Canvas/Title" for Title under a root
	/// Canvas.
	/// </summary>
	static string PathOf(GameObject o) => (o.transform.parent == null ? "" : PathOf(o.transform.parent.gameObject)) + "/" + o.name;

	static string TextOf(string path) => Find(path).GetComponent<Text>().text;

	static bool Active(string path) => Find(path).activeInHierarchy;

	/// <summary>
	/// Counts whole printed lines equal to the text, allowing a trailing \r. Regex.Escape makes
	/// characters such as dots match literally, and the anchors keep "sound: ErrorSound2" from
	/// counting as "sound: ErrorSound".
	/// </summary>
	int Printed(string line) => Regex.Matches(output.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

	/// <summary>
	/// Lets 0.4 s of game time pass after the click. Tests that compare clock values or need the
	/// state in the same instant call Player.Click directly.
	/// </summary>
	static void Click(string name) {
		Player.Click(name);
		Player.Wait(0.4f);
	}

	/// <summary>
	/// The scene is reloaded so the map reads the new value.
	/// </summary>
	static void Reload(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		Player.LoadScene("MainScene");
	}

	// From the map to a running stage, the clock started.
	static void StartStage(string level = "Level1") {
		Click("Beach");
		Click(level);
		// StartingAStageShowsItsGoalThenStartsTheClock shows the goal panel still up at 1.5 s and
		// gone at 2.5 s, with the clock at 59 by then.
		Player.Wait(2.5f);
	}

	static void ServeCard() {
		// The tags are copied first so the loop does not enumerate MenuArray while the clicks are
		// being handled. The clicks carry no wait, so the whole card goes in at one instant.
		foreach (var tag in GameScene.MenuArray.Select(m => m.tag).ToList()) Player.Click("Ingr" + tag);
	}

	// Serves a recipe of these pieces in place of the card's, then lets the next order come.
	static void ServeRecipe(params string[] tags) {
		// The card's contents are replaced by bare objects that carry only a tag, which is all
		// ServeCard reads.
		GameScene.MenuArray.Clear();
		GameScene.MenuArray.AddRange(tags.Select(t => new GameObject { tag = t }));
		ServeCard();
		// 1.2 s is enough time for the plate to empty and the next customer to arrive (see
		// OrdersStackInOrderPayAndBringTheNextCustomer).
		Player.Wait(1.2f);
	}

	/// <summary>
	/// Sets the final money and leaves 0.01 s on the clock, so the 0.1 s wait runs it out. For
	/// example, 25 against stage 1's goal of 20 wins with two stars, and 19 loses.
	/// </summary>
	static void EndStage(int money) {
		GameScene.TotalMoney = money;
		GameScene.LevelTime = 0.01f;
		Player.Wait(0.1f);
	}

	[Fact]
	public void MapOpensAreasByProgress() {
		Assert.All(new[] { "City", "Country", "Mode2", "Mode3" }, b => Assert.False(Find(b).GetComponent<Button>().enabled));
		Assert.True(Active("Hint1"));
		// With 11 unlocked, City and Mode2 open and Hint2 replaces Hint1. With 21, Country and
		// Mode3 open as well.
		Reload("unlocked", 11);
		Assert.True(Find("City").GetComponent<Button>().enabled && Find("Mode2").GetComponent<Button>().enabled);
		Assert.False(Find("Country").GetComponent<Button>().enabled || Find("Mode3").GetComponent<Button>().enabled);
		Assert.True(!Active("Hint1") && Active("Hint2"));
		Reload("unlocked", 21);
		Assert.True(Find("Country").GetComponent<Button>().enabled && Find("Mode3").GetComponent<Button>().enabled);
		Assert.False(Active("Hint2"));
	}

	[Fact]
	public void AreaBoardShowsLocksTitleAndStarsThenBackAndPopUp() {
		// The City board's Level2 shows the stars saved under level12, and with 13 unlocked Level3
		// is open and Level4 locked, so City's LevelN stands for stage 10+N.
		PlayerPrefs.SetInt("level12", 2);
		Reload("unlocked", 13);
		Click("City");
		Assert.Equal("game_scene/levels/title2_1", Find("Title").GetComponent<Image>().sprite.name);
		Assert.True(Active("DecorB1") && !Active("DecorA1") && !Active("DecorC5"));
		Assert.False(Active("Level3/Lock"));
		Assert.True(Active("Level4/Lock"));
		Assert.False(Find("Level4").GetComponent<Button>().enabled);
		Assert.True(Active("Level2/Star2") && !Active("Level2/Star3") && !Active("Level3/Star1"));
		Click("Back");
		Assert.True(Active("ChooseLevelsBoard") && !Active("LevelsBoard"));
		Click("More");
		Assert.True(Active("PopUp") && !Active("ChooseLevelsBoard"));
		Click("PopUpBack");
		Assert.True(Active("ChooseLevelsBoard") && !Active("PopUp"));
	}

	[Fact]
	public void StartingAStageShowsItsGoalThenStartsTheClock() {
		Click("Beach");
		Click("Level1");
		Assert.Equal("Stage 1", TextOf("LevelText"));
		Assert.Equal("Goal 20", TextOf("GoalText"));
		Assert.False(Active("LoadingScreen/Loading"));
		Player.Wait(1.5f);
		Assert.Equal(104, Find("LevelGoal").transform.localPosition.y);
		Assert.Equal("60", TextOf("Clock"));
		Player.Wait(1f);
		Assert.False(Active("LevelGoal"));
		Assert.Equal("59", TextOf("Clock"));
		// Stage 1 starts with exactly these five ingredient buttons active, in this order.
		Assert.Equal(new[] { "Ingr1", "Ingr4", "Ingr11", "Ingr15", "Ingr18" }, Player.objects.Where(o => o.name.StartsWith("Ingr") && o.activeSelf).Select(o => o.name));
	}

	[Fact]
	public void MusicButtonIsSavedAndPlaysAndStopsTheMusic() {
		StartStage();
		// The music plays from the LoadingScreen's AudioSource, and the sprite name shows the
		// button's state.
		var music = Find("LoadingScreen").GetComponent<AudioSource>();
		Click("Music");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.True(music.isPlaying);
		Assert.Equal("game_scene/buttons/button_2", Find("Music").GetComponent<Image>().sprite.name);
		Click("Music");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(music.isPlaying);
		Assert.Equal("game_scene/buttons/button_2.1", Find("Music").GetComponent<Image>().sprite.name);
	}

	[Theory]
	[InlineData("Exit")]
	[InlineData("back")]
	public void LeavingAGameSavesProgressAndReturnsToTheMap(string how) {
		StartStage();
		ServeCard();
		if (how == "Exit") Click("Exit");
		else {
			// The Escape path waits only 0.1 s before checking the same outcome as the Exit
			// button.
			Player.Press(KeyCode.Escape);
			Player.Wait(0.1f);
		}
		// One served card counts one order towards a4_1_h, and leaving keeps that count.
		Assert.Equal(1, PlayerPrefs.GetInt("a4_1_h"));
		Assert.True(Active("ChooseLevelsBoard"));
		Assert.Null(GameObject.Find("GameScene"));
		Assert.False(Advertisement.Banner.isShown);
	}

	[Fact]
	public void RussianTextsShowWhenTheSystemIsRussian() {
		Application.systemLanguage = SystemLanguage.Russian;
		Click("Beach");
		Click("Level1");
		Assert.Equal("Уровень 1", TextOf("LevelText"));
		Assert.Equal("Цель 20", TextOf("GoalText"));
		Player.Wait(2.5f);
		Click("Achievements");
		Assert.Equal("Завершить 5 уровней на 3 звезды", TextOf("Slot1/Descr"));
		Assert.Equal("achievements/achieve-board/buttons/ba3", Find("Tab3").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void AdsShowABannerAndAVideoEveryThirdStartAndAnalyticsGetEvents() {
		for (int i = 0; i < 4; i++) {
			StartStage();
			Assert.True(Advertisement.Banner.isShown);
			Click("Exit");
		}
		// Four starts give two video ads, while the analytics Mode event is sent on every start.
		Assert.Equal(2, Printed("ad: a video ad played"));
		Assert.Equal(4, Printed("analytics: Mode mode=m1"));
	}

	[Fact]
	public void OrdersStackInOrderPayAndBringTheNextCustomer() {
		StartStage();
		var card = GameScene.MenuArray.Select(m => m.tag).ToList();
		Assert.Equal("1", card[0]);
		// The card starts with "1", so tapping 15 first plays the error sound and places nothing.
		Player.Click("Ingr15");
		Assert.Equal(1, Printed("sound: ErrorSound"));
		Assert.Empty(GameScene.DoneArray);
		ServeCard();
		Assert.Equal(card, GameScene.DoneArray.Select(p => p.tag));
		Assert.All(GameScene.DoneArray, p => Assert.Equal("Plate", p.transform.parent.gameObject.name));
		// Each piece pays 3, so a four-piece card shows "12".
		Assert.Equal((3 * card.Count).ToString(), TextOf("Money"));
		Player.Wait(1.2f);
		Assert.Empty(GameScene.DoneArray);
		Assert.False(Active("Plate"));
		// The next order brings a second customer clone, and its pieces are both on the card and
		// live in the scene.
		Assert.Equal(2, Player.objects.Count(o => o.name == "Boy(Clone)" || o.name == "Girl(Clone)"));
		Assert.Equal(GameScene.MenuArray, GameScene.TempArray);
		Assert.All(GameScene.TempArray, p => Assert.Contains(p, Player.objects));
		int second = GameScene.MenuArray.Count;
		ServeCard();
		Assert.Equal((3 * (card.Count + second)).ToString(), TextOf("Money"));
	}

	[Fact]
	public void IngredientButtonsAreOffWhileTheCardMoves() {
		StartStage();
		ServeCard();
		Player.Wait(0.1f);
		// 0.1 s after serving, the card is still moving and the click throws. At 1.2 s the click
		// is accepted and places one piece.
		Assert.Throws<System.InvalidOperationException>(() => Player.Click("Ingr1"));
		Player.Wait(1.1f);
		Player.Click("Ingr1");
		Assert.Single(GameScene.DoneArray);
	}

	[Fact]
	public void OrdersCountTowardsTheRecipeToppingAndMoneyAchievements() {
		PlayerPrefs.SetInt("ingr3", 1);
		PlayerPrefs.SetInt("ingr8", 1);
		PlayerPrefs.SetInt("a2_1", 1);
		StartStage();
		ServeRecipe("1", "15");
		// Repeating the 1-15 recipe with a second 15 leaves slot 16 at 1, and the four-piece
		// recipe sets slots 18, 37 and 34.
		Assert.Equal(1, GameScene.HaveArray[16]);
		Assert.Equal(0, GameScene.HaveArray[8]);
		Assert.Equal(6, GameScene.HaveArray[9]);
		ServeRecipe("1", "15", "15");
		Assert.Equal(1, GameScene.HaveArray[16]);
		ServeRecipe("1", "18", "3", "8");
		Assert.Equal(1, GameScene.HaveArray[18]);
		Assert.Equal(1, GameScene.HaveArray[37]);
		Assert.Equal(1, GameScene.HaveArray[34]);
	}

	[Fact]
	public void ReachingAnAchievementOpensThePopupAndTheBoard() {
		// 9 plus the card served here reaches 10, which opens the "Serve 10" popup and pauses the
		// game. a3_1_h at 5 of 10 draws the Tab3 progress bar at scale 0.5.
		PlayerPrefs.SetInt("a4_1_h", 9);
		PlayerPrefs.SetInt("a3_1_h", 5);
		StartStage();
		ServeCard();
		Assert.True(Active("AchiWindow") && GameScene.paused);
		Assert.Equal("Serve 10 any ice-creams", TextOf("AchiText"));
		Assert.Equal(1, PlayerPrefs.GetInt("a4_1"));
		Click("AchiOpen");
		Assert.True(Active("AchiBoard") && !Active("AchiWindow"));
		Assert.Equal("Complete 5 stages with 3 stars", TextOf("Slot1/Descr"));
		Click("Tab3");
		Assert.Equal("Serve 10 strawberry ice-cream", TextOf("Slot1/Descr"));
		Assert.Equal(0.5f, Find("Slot1/Progress").transform.localScale.x);
		Assert.True(Active("Slot1/Smoke"));
		Click("AchiClose");
		Assert.False(GameScene.paused || Active("AchiBoard"));
		float time = GameScene.LevelTime;
		Player.Wait(0.5f);
		// After the board closes, the clock runs again.
		Assert.True(GameScene.LevelTime < time);
	}

	[Fact]
	public void WonStageShowsTheNewIngredientThenStarsAndOpensTheNextStage() {
		StartStage();
		// 25 meets the goal of 20. The win unlocks ingr7, saves 2 stars to level1 and raises
		// unlocked to 2, and the stars appear only after NewIngrOk.
		EndStage(25);
		Assert.Equal(1, PlayerPrefs.GetInt("ingr7"));
		Assert.Equal("game_scene/new_ingr/ingr7", Find("NewIngr").GetComponent<Image>().sprite.name);
		Assert.False(Active("StarBoard1"));
		Click("NewIngrOk");
		Assert.True(Active("StarBoard1/Star2") && !Active("StarBoard1/Star3"));
		Assert.Equal("25", TextOf("StarBoard1/Result"));
		Assert.Equal(2, PlayerPrefs.GetInt("level1"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlocked"));
		Click("ToMenu");
		Click("Beach");
		Assert.True(Find("Level2").GetComponent<Button>().enabled);
		Assert.False(Active("Level2/Lock"));
		Assert.True(Active("Level1/Star2"));
	}

	[Fact]
	public void LostStageShowsNoStarsAndSavesNothing() {
		StartStage();
		// 19 misses the goal, so no stars show and ingr7, level1 and unlocked all stay 0.
		EndStage(19);
		Assert.True(Active("StarBoard1") && !Active("NewIngrBoard"));
		Assert.False(Active("StarBoard1/Star1"));
		Assert.Equal(0, PlayerPrefs.GetInt("ingr7") + PlayerPrefs.GetInt("level1") + PlayerPrefs.GetInt("unlocked"));
	}

	[Fact]
	public void StarBoardCountsTheFirstAchievementGroup() {
		// With a1_1 already reached, its counter stays 0. Counters 2 to 6 reach 1 and stay there
		// on a second win, while 7 and 8 grow by 3 with each 30-money win.
		PlayerPrefs.SetInt("a1_1", 1);
		StartStage();
		EndStage(30);
		Click("NewIngrOk");
		Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 3, 3 }, Enumerable.Range(1, 8).Select(j => PlayerPrefs.GetInt("a1_" + j + "_h")));
		Click("ToMenu");
		StartStage();
		EndStage(30);
		Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 6, 6 }, Enumerable.Range(1, 8).Select(j => PlayerPrefs.GetInt("a1_" + j + "_h")));
	}

	[Fact]
	public void Mode2TakesTimeForMistakesGivesTimeForOrdersAndEndsOnStarBoard2() {
		PlayerPrefs.SetInt("level", 11);
		Reload("unlocked", 11);
		Click("Mode2");
		Assert.Equal(2, PlayerPrefs.GetInt("mode"));
		Player.Wait(0.6f);
		float time = GameScene.LevelTime;
		Player.Click("Ingr15");
		// In mode 2 a wrong piece takes 3 s off and turns the clock red for under 0.6 s. A served
		// card adds 3 s and turns it green.
		Assert.Equal(time - 3, GameScene.LevelTime);
		Assert.Equal(Color.red, Find("Clock").GetComponent<Text>().color);
		Player.Wait(0.6f);
		Assert.Equal(Color.white, Find("Clock").GetComponent<Text>().color);
		time = GameScene.LevelTime;
		ServeCard();
		Assert.Equal(time + 3, GameScene.LevelTime);
		Assert.Equal(Color.green, Find("Clock").GetComponent<Text>().color);
		EndStage(GameScene.TotalMoney);
		Assert.True(Active("StarBoard2") && !Active("StarBoard1"));
		Assert.Equal(GameScene.TotalMoney + " / 1", TextOf("StarBoard2/Result"));
	}

	[Fact]
	public void Mode3StacksFreelyUnderItsRulesAndClearEmptiesThePlate() {
		PlayerPrefs.SetInt("level", 21);
		Reload("unlocked", 21);
		Click("Mode3");
		Player.Wait(0.1f);
		Assert.False(Active("MenuBoard") || Active("ClockBoard"));
		// Mode 3 hides the menu and clock boards and offers 20 ingredients.
		Assert.Equal(20, Player.objects.Count(o => o.name.StartsWith("Ingr") && o.activeSelf));
		// Of these 14 taps, the first 15, both 2s, the 4 before any 3 and the 10 are refused,
		// giving 5 error sounds. The rest stack in the order asserted below.
		foreach (var i in new[] { 15, 1, 2, 4, 15, 2, 3, 4, 5, 6, 7, 8, 9, 10 }) Player.Click("Ingr" + i);
		Assert.Equal(new[] { "1", "15", "3", "4", "5", "6", "7", "8", "9" }, GameScene.DoneArray.Select(p => p.tag));
		Assert.Equal(5, Printed("sound: ErrorSound"));
		var pieces = GameScene.DoneArray.ToList();
		Click("Clear");
		Assert.Empty(GameScene.DoneArray);
		Assert.All(pieces, p => Assert.False(p.activeSelf));
		// Clearing an already empty plate is refused with a sixth error sound.
		Click("Clear");
		Assert.Equal(6, Printed("sound: ErrorSound"));
	}

	[Fact]
	public void PauseStopsTheClockAndResumeStartsIt() {
		StartStage();
		Click("PauseButton");
		Assert.True(Active("Pause"));
		float time = GameScene.LevelTime;
		Player.Wait(1f);
		// While paused, the clock does not move at all.
		Assert.Equal(time, GameScene.LevelTime);
		Click("Resume");
		Assert.False(Active("Pause"));
		Player.Wait(1f);
		Assert.True(GameScene.LevelTime < time);
	}

	[Fact]
	public void Stage5AsksForARatingUntilRated() {
		Reload("unlocked", 5);
		StartStage("Level5");
		// The rate board holds the clock at 60 until it is answered. Later hides it only for this
		// start, while Rate saves rate=1 and stops it from appearing again.
		Assert.True(Active("RateBoard"));
		Assert.Equal("60", TextOf("Clock"));
		Click("Later");
		Player.Wait(2.5f);
		Assert.False(Active("RateBoard"));
		Assert.True(GameScene.LevelTime < 60);
		Click("Exit");
		StartStage("Level5");
		Assert.True(Active("RateBoard"));
		Click("Rate");
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		Player.Wait(2.5f);
		Assert.True(GameScene.LevelTime < 60);
		Click("Exit");
		StartStage("Level5");
		Assert.False(Active("RateBoard"));
	}
}
