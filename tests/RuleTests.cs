/*
 * Tests for the thresholds, wrap-rounds, price and level gates, length tables, blocking states and
 * failed sign-ins that the player jobs depend on. They use the same Game helper and the same
 * string commands as `JobTests`, and also call static script methods directly. `PlayerPrefs` and
 * the static script fields are the shared state that every assertion reads.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Facebook.Unity;
using Firebase.Auth;
using Google;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests {

	[Fact]
	public void LevelThresholdsAndCountingEndsOnRiseAndFall() {
		Game game = Game.Returning();
		// The level boundaries fall between 41 and 42 xp, and between 89 and 90.
		foreach (var (xp, level) in new[] { (0, 1), (41, 1), (42, 2), (89, 2), (90, 3) }) {
			mainSceneScript.xp = xp;
			Assert.Equal(level, HUDScript.LVLCounter());
		}
		// The count must stop once the target is passed in either direction: a fall of 10 is done
		// within 11 frames, and a rise of 5 within 4.
		HUDScript.loadHUDDatasMoney(100, 90);
		game.host.Frames(11);
		Assert.True(HUDScript.isMoneyOk);
		Assert.Equal("90$", Game.Text("txt_money_puplic"));
		HUDScript.loadHUDDatasMoney(90, 95);
		game.host.Frames(4);
		Assert.True(HUDScript.isMoneyOk);
		Assert.Equal("95$", Game.Text("txt_money_puplic"));
	}

	[Fact]
	public void EnergyIsClampedTo0And100() {
		Game game = Game.Returning();
		// An energy target of 130 is treated as already full. A target of −20 is stored as 0, and
		// the label then needs 101 frames to count down from 100 to 0.
		HUDScript.loadHUDDatasEnergy(100, 130);
		Assert.True(HUDScript.isEnergyOk);
		HUDScript.loadHUDDatasEnergy(100, -20);
		Assert.Equal(0, PlayerPrefs.GetInt("energy"));
		game.host.Frames(101);
		Assert.Equal("0%", Game.Text("txt_energy_puplic"));
		// A target of 150 from 0 keeps 100 in the static field.
		HUDScript.loadHUDDatasEnergy(0, 150);
		Assert.Equal(100, mainSceneScript.energy);
	}

	[Fact]
	public void CreatorOptionsWrapRound() {
		Game game = new Game();
		foreach (var (option, max, value) in new (string, int, Func<int>)[] { ("SkinColor", 6, () => mainSceneScript.skinColor), ("Eye", 4, () => mainSceneScript.eye),
			("Eyebrow", 4, () => mainSceneScript.eyeBrow), ("Nose", 4, () => mainSceneScript.nose), ("Hair", 3, () => mainSceneScript.hair) }) {
			// For each option, prev from 1 wraps to its last value and next from the last value
			// wraps back to 1. `game.host.Type` is used so that nothing else runs in between.
			game.host.Type("prev" + option);
			Assert.Equal(max, value());
			game.host.Type("next" + option);
			Assert.Equal(1, value());
		}
		// Hair colour starts at 2, so two prevs give 1 and then 8. The eyebrow colour follows the
		// hair colour every time.
		game.host.Type("prevHairColor");
		game.host.Type("prevHairColor");
		Assert.Equal(8, mainSceneScript.hairColor);
		Assert.Equal(8, mainSceneScript.eyeBrowColor);
		game.host.Type("nextHairColor");
		Assert.Equal(1, mainSceneScript.hairColor);
		Assert.Equal(1, mainSceneScript.eyeBrowColor);
	}

	[Fact]
	public void BodyStagesAndTattooPaths() {
		new Game();
		// The body stage rises at levels 5, 12, 28 and 40. For example, level 11 is stage 2 and
		// level 12 is stage 3, and the clothing top uses the same stage.
		foreach (var (level, stage) in new[] { (4, 1), (5, 2), (11, 2), (12, 3), (27, 3), (28, 4), (39, 4), (40, 5) }) {
			loadCharacter.LoadCharacter(level, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 3, 4, 5, 6, 7, 8, 9, "");
			Assert.Equal("character/body/" + stage + "/body " + stage, Game.Image("img_body").sprite.name);
			Assert.Equal("character/clothing/tops/1/" + stage + "/body", Game.Image("img_body_clothes").sprite.name);
		}
		// The tattoo sprite name is the part name followed by the tattoo number and the stage. At
		// level 40 (stage 5), tattoo 9 gives "lower leg right95".
		Assert.Equal("character/tattoo/lower leg right/lower leg right95", Game.Image("img_lower_leg_right_tattoo").sprite.name);
		loadCharacter.LoadCharacter(12, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 3, 4, 5, 6, 7, 8, 0, "");
		// At level 12 (stage 3), body tattoo 1 gives "body13". Left limbs use the right-side
		// sprites, and tattoo 0 gives the blank sprite.
		foreach (var (part, path) in new[] { ("body", "body/body13"), ("upper_arm_left", "upper arm right/upper arm right23"),
			("lower_arm_left", "lower arm right/lower arm right33"), ("upper_arm_right", "upper arm right/upper arm right43"),
			("lower_arm_right", "lower arm right/lower arm right53"), ("upper_leg_left", "upper leg right/upper leg right63"),
			("lower_leg_left", "lower leg right/lower leg right73"), ("upper_leg_right", "upper leg right/upper leg right83"), ("lower_leg_right", "blank") }) {
			Assert.Equal("character/tattoo/" + path, Game.Image("img_" + part + "_tattoo").sprite.name);
		}
		Assert.Equal(0.75f, Game.Image("img_body_tattoo").color.a);
		// At level 11 (stage 2) the body tattoo is blank even though a tattoo number is set.
		loadCharacter.LoadCharacter(11, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 3, 4, 5, 6, 7, 8, 9, "");
		Assert.Equal("character/tattoo/blank", Game.Image("img_body_tattoo").sprite.name);
	}

	[Fact]
	public void PricesFollowMoneyAndLevel() {
		Game game = Game.Returning("money", 10);
		// With 10 money at level 1: item 1 costs 0 and is hidden, item 2 (10$, level 1) can be
		// used, item 3 costs more than the money, and item 4 needs level 2. Items that cannot be
		// used have their image and price faded to alpha 0.
		mainSceneScript.set(new[] { 0, 10, 11, 5 }, new[] { 0, 1, 1, 2 }, "txt_item", "btn_item", "img_item");
		Assert.False(Game.Shown("btn_item1"));
		foreach (var (item, usable) in new[] { (2, true), (3, false), (4, false) }) {
			Assert.Equal("" + new[] { 0, 10, 11, 5 }[item - 1] + "$", Game.Text("txt_item" + item));
			Assert.Equal(usable, GameObject.Find("btn_item" + item).GetComponent<Button>().interactable);
			Assert.Equal(usable ? 1f : 0f, Game.Image("img_item" + item).color.a);
			Assert.Equal(usable ? 1f : 0f, GameObject.Find("txt_item" + item).GetComponent<Text>().color.a);
		}
		game.Type("setSceneBarber");
		Assert.True(GameObject.Find("btn_hair2").GetComponent<Button>().interactable);
		Assert.False(GameObject.Find("btn_hair4").GetComponent<Button>().interactable);
	}

	[Fact]
	public void PayAndEnergyOfEachLength() {
		Game game = Game.Returning("energy", 20);
		game.Type("setSceneWork");
		// Typing "work 30" means 30 minutes. Each length sets its pay and end time; for example, 8
		// hours pays 500 over 480 minutes. An unlisted length such as 3 gives 0 pay and no wait.
		foreach (var (hours, pay, minutes) in new[] { (8, 500, 480), (4, 200, 240), (2, 80, 120), (1, 35, 60), (30, 15, 30), (3, 0, 0) }) {
			game.host.Type("work " + hours);
			Assert.Equal(pay, PlayerPrefs.GetInt("workingMoneyPlus"));
			Assert.InRange((Game.SavedTime("timeRemaining") - DateTime.Now).TotalMinutes, minutes - 0.1, minutes);
		}
		game.host.Open("sleepScene");
		// Sleep times are shorter than the hours typed: for example, 8 hours gives 100 energy in
		// 60 minutes. Again, 3 gives nothing.
		foreach (var (hours, energy, minutes) in new[] { (8, 100, 60), (4, 60, 45), (2, 40, 30), (1, 30, 20), (30, 20, 10), (3, 0, 0) }) {
			game.host.Type("sleep " + hours);
			Assert.Equal(energy, PlayerPrefs.GetInt("sleepingEnergyPlus"));
			Assert.InRange((Game.SavedTime("timeRemaining") - DateTime.Now).TotalMinutes, minutes - 0.1, minutes);
		}
		// Typing "sleep 10" is expected to fill the energy to 100 at once, starting from 20.
		game.host.Type("sleep 10");
		Assert.Equal(100, PlayerPrefs.GetInt("energy"));
	}

	[Fact]
	public void LevelGatesOfTattooNutritionAndFlirt() {
		// Nutrition opens from 1452 xp and tattoo from 5700 xp. One xp less stays in the city.
		foreach (var (xp, click, scene) in new[] { (1451, "setSceneNutrition", "cityScene"), (1452, "setSceneNutrition", "nutritionScene"),
			(5699, "setSceneTattoo", "cityScene"), (5700, "setSceneTattoo", "tattooscene") }) {
			Game game = Game.Returning("xp", xp);
			game.Type(click);
			Assert.Equal(scene, game.host.scene);
		}
		// Flirting succeeds from 3632 xp at the barber and from 60500 xp at work. Below those
		// thresholds the "_failed" variant of the numbered dialog is shown.
		foreach (var (xp, place, success) in new[] { (3631, "barberScene", false), (3632, "barberScene", true), (60499, "workScene", false), (60500, "workScene", true) }) {
			Game game = Game.Returning("xp", xp);
			game.host.Open(place);
			game.Type("flirt");
			Assert.Contains(GameObject.openScene, o => Regex.IsMatch(o.name, @"^dialogs/flirt/([1-9]|1[0-8])" + (success ? "" : "_failed") + @"\(Clone\)$"));
		}
	}

	[Fact]
	public void NavigationWaitsForWorkSleepAndDialogs() {
		// Work is in progress, with 500 pay and an hour left, so navigation is refused.
		// cancelClick ends the work without paying, leaving the money at 100.
		Game game = Game.Returning("isWorking", 1, "workingMoneyPlus", 500, "timeRemaining", DateTime.Now.AddHours(1).ToBinary());
		game.Type("setSceneGym", "setScene");
		Assert.Equal("cityScene", game.host.scene);
		game.Type("cancelClick");
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		// Sleeping blocks navigation in the same way.
		PlayerPrefs.SetInt("isSleeping", 1);
		game.host.Open("cityScene");
		game.Type("setSceneGym");
		Assert.Equal("cityScene", game.host.scene);
		// An open dialog (`setDialog 1`) blocks both scene changes and the settings panel, whose
		// clip stays unplayed, until `setDialog 0` is typed.
		game.Type("cancelClick", "setDialog 1", "setSceneGym", "show_settings");
		Assert.Equal("cityScene", game.host.scene);
		Assert.Null(GameObject.Find("go").GetComponent<Animation>().clip);
		game.Type("setDialog 0", "setSceneGym");
		Assert.Equal("gymScene", game.host.scene);
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void TutorialEndsAfterPage12AndLoginShowsOnLaterStarts() {
		Game game = new Game();
		// The login screen is kept across scene loads. It stays hidden while the tutorial runs
		// after Save.
		GameObject login = new GameObject("LoginScreen");
		login.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(login);
		game.Type("Save");
		Assert.False(login.activeSelf);
		// Save shows page 1, and 11 more pages reach page 12, "FLIRT". The next click closes the
		// tutorial.
		for (int page = 2; page <= 12; page++) {
			game.host.Type("firstStartNext");
		}
		Assert.Equal("TUTORIAL - FLIRT", Game.Text("txt_firstStart"));
		Assert.Equal(new Vector2(0, 0), Game.Position("img_tutorial"));
		game.Type("firstStartNext");
		Assert.Equal(new Vector2(0, 2000), Game.Position("img_tutorial"));
		// On a later city open the login screen is shown to a player who has not signed in. Once
		// isSignedIn is 1, the splash goes to the city without showing it.
		game.host.Open("cityScene");
		Assert.True(login.activeSelf);
		login.SetActive(false);
		PlayerPrefs.SetInt("isSignedIn", 1);
		game.host.Open("splashScene");
		game.host.Frames(150);
		Assert.Equal("cityScene", game.host.scene);
		Assert.False(login.activeSelf);
	}

	[Fact]
	public void FreeGiftDoublesBeforeCollection() {
		Game game = Game.Returning("timeRemainingFreeGift", DateTime.Now.AddMinutes(-1).ToBinary());
		Assert.True(GameObject.Find("btn_freeGiftDouble").activeSelf);
		int gift = int.Parse(Game.Text("txt_freeGift").Substring(1));
		// Doubling changes the gift text to twice the amount and hides the double button.
		// Collecting then pays the doubled amount.
		game.Type("DoubleFreeGift");
		Assert.Equal("+" + 2 * gift, Game.Text("txt_freeGift"));
		Assert.False(GameObject.Find("btn_freeGiftDouble").activeSelf);
		game.Type("sendNotificationFreeGift");
		Assert.Equal(100 + 2 * gift, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void CancelledSignInShowsDialogFailedAndSavesNothing() {
		Game game = new Game();
		// The `cancelNext` flags make the next Google and Facebook sign-ins cancel. Each failure
		// shows DialogFailed, stays in the creator and saves no profile.
		GoogleSignIn.cancelNext = true;
		game.Type("GoogleSignIn_Click");
		Assert.True(GameObject.Find("DialogFailed").activeSelf);
		GameObject.Find("DialogFailed").SetActive(false);
		FB.cancelNext = true;
		game.Type("FacebookSignIn_Click");
		Assert.True(GameObject.Find("DialogFailed").activeSelf);
		Assert.Equal("characterCreatorScene", game.host.scene);
		Assert.False(PlayerPrefs.HasKey("isCreated"));
	}

	[Fact]
	public void FacebookAndEmailSignIn() {
		Game game = new Game();
		// Without a password no "done" line is printed. With one, the Firebase user's display name
		// is the email, and Logout clears that user.
		game.Type("SigninAsync player@example.com");
		Assert.DoesNotContain("Email signin done.", game.Output);
		game.Type("SigninAsync player@example.com secret");
		Assert.Contains("Email signin done.", game.Output);
		Assert.Equal("player@example.com", FirebaseAuth.DefaultInstance.CurrentUser.DisplayName);
		game.Type("Logout");
		Assert.Null(FirebaseAuth.DefaultInstance.CurrentUser);
		// Facebook sign-in pays the same 500 bonus as Google and ends logged out of Facebook.
		game.Type("FacebookSignIn_Click");
		Assert.Equal("cityScene", game.host.scene);
		Assert.Equal(600, PlayerPrefs.GetInt("money"));
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void LeavingWorkOrBarberWaitsForTheCounting() {
		foreach (string click in new[] { "setSceneWork", "setSceneBarber" }) {
			Game game = Game.Returning();
			game.Type(click);
			string scene = game.host.scene;
			// The first exitClick, typed while money is counting from 100 to 200, stays in the
			// scene. The second one opens the city.
			HUDScript.loadHUDDatasMoney(100, 200);
			game.Type("exitClick");
			Assert.Equal(scene, game.host.scene);
			game.Type("exitClick");
			Assert.Equal("cityScene", game.host.scene);
		}
	}
}
