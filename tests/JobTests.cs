/*
 * Each test drives the game as a player would, through string commands named after UI handlers,
 * with arguments after a space. It starts from `new Game()` for a fresh player or from
 * `Game.Returning`, which sets up a saved profile and takes extra key/value pairs to store. It
 * then checks scene names, on-screen texts and positions, `PlayerPrefs` values, static script
 * fields and printed console output. `game.host.Type` and `game.host.Frames` are used where the
 * exact frame count matters. Otherwise `game.Type` is used.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Firebase.Auth;
using UnityEngine;
using Xunit;

// One test for each job of ../shared/JOBS.md, typed as a player would.
public class JobTests {

	[Fact]
	public void Job01_SplashStopsMusicLoadsProfileAndOpensStartingScene() {
		// A fresh player lands in the creator. The returning player then types settingsSound
		// twice, so that the music is known to be playing before the splash scene opens.
		Assert.Equal("characterCreatorScene", new Game().host.scene);
		Game game = Game.Returning();
		game.Type("settingsSound", "settingsSound");
		Assert.True(mainSceneScript.GameMusic.GetComponent<AudioSource>().isPlaying);
		// Setting money to 555 just before opening the splash scene shows that the splash reloads
		// the profile from `PlayerPrefs` and does not keep the old static value.
		PlayerPrefs.SetInt("money", 555);
		game.host.Open("splashScene");
		Assert.False(mainSceneScript.GameMusic.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(555, mainSceneScript.money);
		// The splash waits more than 100 frames and no more than 103 before it opens the city.
		game.host.Frames(100);
		Assert.Equal("splashScene", game.host.scene);
		game.host.Frames(3);
		Assert.Equal("cityScene", game.host.scene);
	}

	[Fact]
	public void Job02_CharacterCreatorRedrawsLabelsAndAvatar() {
		Game game = new Game();
		// Hair starts at 1, so one nextHair gives 2. The avatar's position is checked here and
		// again after the skin change, because every redraw moves `img_karakter`.
		game.Type("nextHair");
		Assert.Equal("HAIR 2", Game.Text("txt_hair"));
		Assert.Equal("character/body/head/hairs/2", Game.Image("img_hair").sprite.name);
		Assert.Equal(new Vector2(-600, -1000), Game.Position("img_karakter"));
		Assert.Equal("character/body/common/feet right", Game.Image("img_right_feet").sprite.name);
		// Hair colour starts at 2, so one nextHairColor gives 3, and the eyebrow is tinted with
		// that hair colour.
		game.Type("nextNose", "nextHairColor");
		Assert.Equal("NOSE 2", Game.Text("txt_nose"));
		Assert.Equal("HAIRCOLOR 3", Game.Text("txt_hairColor"));
		Assert.Equal(loadCharacter.loadHairColor(3), Game.Image("img_eyebrow").color);
		// Skin colour starts at 1, so prevSkinColor wraps round to the last value, 6.
		game.Type("prevSkinColor");
		Assert.Equal("SKIN COLOR 6", Game.Text("txt_skinColor"));
		Assert.Equal(loadCharacter.loadSkinColor(6), Game.Image("img_head").color);
		Assert.Equal(new Vector2(-600, 10), Game.Position("img_karakter"));
	}

	[Fact]
	public void Job03_SaveWritesProfileSchedulesGiftAndOpensCity() {
		Game game = new Game();
		// One nextEye moves the eye from 1 to 2 before Save. The loop then checks every int that
		// Save is expected to write.
		game.Type("nextEye", "Save");
		Assert.Equal("cityScene", game.host.scene);
		foreach (var (key, value) in new[] { ("isCreated", 1), ("characterLevel", 1), ("money", 100), ("energy", 100), ("eye", 2), ("isBarberFirstStart", 1), ("isWorkFirstStart", 1) }) {
			Assert.Equal(value, PlayerPrefs.GetInt(key));
		}
		// The range is 29 to 30 minutes, not exactly 30, because a little time passes between the
		// save and this read-back.
		Assert.InRange((Game.SavedTime("timeRemainingFreeGift") - DateTime.Now).TotalMinutes, 29, 30);
		Assert.InRange(game.NotifiedIn("FREE GIFT"), 29, 30);
	}

	[Fact]
	public void Job04_GoogleSignInSavesWithBonus() {
		Game game = new Game();
		game.Type("GoogleSignIn_Click");
		Assert.Equal("cityScene", game.host.scene);
		// 600 is the 100 a new profile gets plus a 500 sign-in bonus. After saving, the Firebase
		// user is signed out again.
		Assert.Equal(600, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("isSignedIn"));
		Assert.Null(FirebaseAuth.DefaultInstance.CurrentUser);
	}

	[Fact]
	public void Job05_TutorialOnFirstStartBlocksScenes() {
		Game game = new Game();
		// Save opens the city with the tutorial on its first page. The one firstStartNext shows
		// the gym page, and while the tutorial is showing, scene changes are refused.
		game.Type("Save", "firstStartNext");
		Assert.Equal(new Vector2(0, 0), Game.Position("img_tutorial"));
		Assert.Equal("TUTORIAL - GYM", Game.Text("txt_firstStart"));
		game.Type("setSceneGym");
		Assert.Equal("cityScene", game.host.scene);
		game.Type("firstStartSkip");
		Assert.Equal(new Vector2(0, 2000), Game.Position("img_tutorial"));
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstStart"));
		game.Type("setSceneGym");
		Assert.Equal("gymScene", game.host.scene);
	}

	[Fact]
	public void Job06_CityOpensEachSceneAndGatesTattoo() {
		Game game = Game.Returning();
		// At the starting level both the tattoo and nutrition clicks stay in the city and only
		// show their "no" dialogs.
		game.Type("setSceneTattoo", "setSceneNutrition");
		Assert.Equal("cityScene", game.host.scene);
		Assert.True(Game.Shown("dialogs/city_dialog_tattoo_no(Clone)"));
		Assert.True(Game.Shown("dialogs/city_dialog_nutrition_no(Clone)"));
		// Each click leaves the city, so the city is reopened before every case. The event button
		// leads to work, and the plain setScene leads back to the creator.
		foreach (var (click, scene) in new[] { ("setSceneWork", "workScene"), ("setSceneSleep", "sleepScene"), ("setSceneBarber", "barberScene"), ("setSceneGym", "gymScene"),
			("setSceneRestaurant", "restaurantScene"), ("setSceneDress", "dressScene"), ("setSceneEvent", "workScene"), ("setScene", "characterCreatorScene") }) {
			game.host.Open("cityScene");
			game.Type(click);
			Assert.Equal(scene, game.host.scene);
		}
	}

	[Fact]
	public void Job07_WorkCountsDownThenPays() {
		Game game = Game.Returning();
		// Typing "work 2" means two hours: the countdown shows 01:59:xx, and the pay is 80
		// according to the table in `RuleTests`.
		game.Type("setSceneWork", "playIn");
		Assert.Equal(new Vector2(450, 370), Game.Position("img_workselector"));
		game.Type("clickX");
		Assert.Equal(new Vector2(-2000, 370), Game.Position("img_workselector"));
		game.Type("work 2");
		Assert.Equal("cityScene", game.host.scene);
		Assert.StartsWith("WORK TIME: 01:59:", Game.Text("text_timeRemaining"));
		Assert.InRange(game.NotifiedIn("YOUR ENERGY IS 100%"), 119, 120);
		game.ComeBackAfterEndTime();
		Assert.Equal("YOUR REWARD IS:" + Environment.NewLine + "80$", Game.Text("text_timeRemaining"));
		// The balance is the starting 100 plus the 80 reward, and the working flag is cleared once
		// the pay is collected.
		Assert.Equal("180$", Game.Text("txt_money_puplic"));
		Assert.Equal(180, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("isWorking"));
	}

	[Fact]
	public void Job08_SleepCountsDownThenGivesEnergy() {
		// Four hours of sleep lasts 45 minutes and gives 60 energy. Starting from 50, the sum of
		// 110 is capped at 100.
		Game game = Game.Returning("energy", 50);
		game.Type("setSceneSleep");
		Assert.Equal(Color.white, Game.Image("img_sleepAD").color);
		Assert.True(GameObject.Find("btn_sleepAD").GetComponent<UnityEngine.UI.Button>().interactable);
		game.Type("sleep 4");
		Assert.StartsWith("SLEEP TIME: 00:44:", Game.Text("text_timeRemaining"));
		Assert.InRange(game.NotifiedIn("ENERGY UP!"), 44, 45);
		game.ComeBackAfterEndTime();
		Assert.Equal("YOUR REWARD IS:" + Environment.NewLine + "60% ENERGY", Game.Text("text_timeRemaining"));
		Assert.Equal("100%", Game.Text("txt_energy_puplic"));
		Assert.Equal(100, PlayerPrefs.GetInt("energy"));
	}

	[Fact]
	public void Job09_BarberPreviewsBuysAndPutsBack() {
		Game game = Game.Returning();
		// Hair 3 with colour 4 is previewed on the avatar before anything is bought.
		game.Type("setSceneBarber", "SelectorIn 1", "ShowColors 3", "SelectColor 4");
		Assert.Equal("character/body/head/hairs/3", Game.Image("img_hair").sprite.name);
		Assert.Equal(loadCharacter.loadHairColor(4), Game.Image("img_hair").color);
		// BackColor after okColor goes back to the colour step. The second okColor then prices the
		// choice at 5$, so Buy leaves 100 − 5 = 95.
		game.Type("okColor", "BackColor");
		Assert.Equal("SELECT COLOR", Game.Text("selector_text"));
		game.Type("okColor");
		Assert.Equal("5$", Game.Text("txt_cost"));
		game.Type("Buy");
		Assert.Equal(95, PlayerPrefs.GetInt("money"));
		Assert.Equal(3, PlayerPrefs.GetInt("hair"));
		Assert.Equal(4, PlayerPrefs.GetInt("hairColor"));
		// BackHair from inside category 2 returns to that category's title.
		game.Type("SelectorIn 2", "ShowColors 2", "BackHair");
		Assert.Equal("FACIAL HAIRS", Game.Text("selector_text"));
		// SelectorOut without buying puts back the hair that was bought, 3, instead of keeping the
		// preview.
		game.Type("SelectorIn 1", "ShowColors 2", "SelectorOut");
		Assert.Equal("character/body/head/hairs/3", Game.Image("img_hair").sprite.name);
	}

	[Fact]
	public void Job10_FlirtPaysOnceAtWork() {
		// 60500 xp is the lowest xp at which flirting at work succeeds (see the gate table in
		// `RuleTests`). The success dialogs are numbered 1 to 18.
		Game game = Game.Returning("xp", 60500);
		game.Type("SignInGoogle", "setSceneWork", "flirt");
		Assert.Contains(GameObject.openScene, o => Regex.IsMatch(o.name, @"^dialogs/flirt/([1-9]|1[0-8])\(Clone\)$"));
		// flirtSuccess is typed twice, but the money rises from 100 to 200 only once, and the
		// achievement line is printed only once.
		game.Type("flirtSuccess", "flirtSuccess");
		Assert.Equal(200, PlayerPrefs.GetInt("money"));
		Assert.Single(Regex.Matches(game.Output, "Achievement ACHIEVEMENT_ID_PLACEHOLDER: 100%"));
		Assert.Equal("gfx/flirt_success", Game.Image("img_flirt_S_F").sprite.name);
		game.Type("flirtFailed");
		Assert.Equal("gfx/flirt_failed", Game.Image("img_flirt_S_F").sprite.name);
	}

	[Fact]
	public void Job11_HUDCountsAndLevelFollowsXP() {
		// A nutrition quantity of 3 is shown as "3X" in the HUD.
		Game game = Game.Returning("nutrition", 1, "nutrition_quantity", 3);
		Assert.Equal("3X", Game.Text("txt_nutrition_puplic"));
		// Raising xp from 0 to 42 crosses the level-2 threshold, so the label shows the next
		// threshold, 90, and the level-up flag is set.
		game.Type("loadHUDDatasXP 0 42");
		Assert.Equal("42/90", Game.Text("txt_xp_puplic"));
		Assert.Equal(2, PlayerPrefs.GetInt("characterLevel"));
		Assert.True(trainingEndScript.levelUp);
		// The money label counts one unit a frame: 100 becomes 110 after 10 frames and reaches 150
		// after 50.
		game.host.Type("loadHUDDatasMoney 100 150");
		game.host.Frames(10);
		Assert.Equal("110$", Game.Text("txt_money_puplic"));
		game.host.Frames(40);
		Assert.Equal("150$", Game.Text("txt_money_puplic"));
	}

	[Fact]
	public void Job12_SettingsPanelDimmingAndSound() {
		Game game = Game.Returning();
		game.Type("show_settings");
		Animation panel = GameObject.Find("go").GetComponent<Animation>();
		Assert.Equal("anim_settings_in", panel.clip);
		Assert.Equal(0.5f, Game.Image("img_black_public").color.a);
		// A second show_settings closes the panel by playing the same clip backwards (speed −1)
		// and clears the dimming.
		game.Type("show_settings");
		Assert.Equal(-1f, panel["anim_settings_in"].speed);
		Assert.Equal(0f, Game.Image("img_black_public").color.a);
		// Turning the sound off stores 0, stops the music and shows the muted icon. Typing
		// settingsSound again turns it back on, and hide_settings moves the panel off screen to
		// (2130, 3200).
		game.Type("settingsSound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(mainSceneScript.GameMusic.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("gfx/icon_vol_1", Game.Image("btn_settings1").sprite.name);
		game.Type("settingsSound", "hide_settings");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("gfx/icon_vol_2", Game.Image("btn_settings1").sprite.name);
		Assert.Equal(new Vector2(2130, 3200), Game.Position("img_settings"));
	}

	[Fact]
	public void Job13_FreeGiftShowsAndIsCollected() {
		// The gift was due a minute ago, so it is showing. Its text is a plus sign followed by 20
		// to 99, which is why `Substring(1)` is needed before parsing.
		Game game = Game.Returning("timeRemainingFreeGift", DateTime.Now.AddMinutes(-1).ToBinary());
		Assert.True(GameObject.Find("img_freeGift").activeSelf);
		int gift = int.Parse(Game.Text("txt_freeGift").Substring(1));
		Assert.InRange(gift, 20, 99);
		// The next gift comes after 5 to 9 whole hours. Collecting adds the gift to the 100 and
		// schedules both the saved time and the notification that many hours ahead.
		int hours = int.Parse(Regex.Match(Game.Text("txt_freeGift_many"), @"^NEXT FREE GIFT: (\d) HOUR LATER!$").Groups[1].Value);
		Assert.InRange(hours, 5, 9);
		game.Type("sendNotificationFreeGift");
		Assert.Equal(100 + gift, PlayerPrefs.GetInt("money"));
		Assert.InRange((Game.SavedTime("timeRemainingFreeGift") - DateTime.Now).TotalHours, hours - 0.01, hours);
		Assert.InRange(game.NotifiedIn("FREE GIFT"), hours * 60 - 1, hours * 60);
		Assert.False(GameObject.Find("img_freeGift").activeSelf);
	}

	[Fact]
	public void Job14_WatchedAdPays() {
		Game game = Game.Returning();
		game.Type("showUnityAds");
		Assert.Contains("Ad shown: rewardedVideo", game.Output);
		// The money range 120 to 149 means the ad reward is between 20 and 49 on top of 100.
		Assert.InRange(PlayerPrefs.GetInt("money"), 120, 149);
	}

	[Fact]
	public void Job15_GooglePlayGamesReportsAfterSignIn() {
		Game game = Game.Returning();
		// The first unlock comes before sign-in and must not be reported. The xp change after
		// sign-in reports the new xp, 10, as a score.
		game.Type("UnlockAchievementGoogle early", "SignInGoogle", "ShowLeaderboardGoogle", "ShowAchievementsGoogle", "UnlockAchievementGoogle first", "loadHUDDatasXP 0 10");
		Assert.DoesNotContain("Achievement early", game.Output);
		Assert.Contains("Leaderboard shown", game.Output);
		Assert.Contains("Achievements shown", game.Output);
		Assert.Contains("Achievement first: 100%", game.Output);
		Assert.Contains("Score 10 to LEADERBOARD_ID_PLACEHOLDER", game.Output);
	}

	[Fact]
	public void Job16_FacebookPageAndExit() {
		Game game = Game.Returning();
		game.Type("facebook", "Exit");
		Assert.Contains("Open URL: https://www.facebook.com/bodybuildingfitnessgame", game.Output);
		Assert.True(Application.quit);
	}

	[Fact]
	public void Job17_DialogsPlayOnceAndSetSkins() {
		// `mainSceneScript.cityDialog` names a dialog that plays on the next city open and sets
		// the dialog skin. Opening the city a second time does not replay it.
		Game game = Game.Returning();
		mainSceneScript.cityDialog = "gym_done";
		game.host.Open("cityScene");
		Assert.True(Game.Shown("dialogs/city_dialog_gym_done(Clone)"));
		Assert.Equal("skins/city", DialogOnGUI.com.skin.name);
		game.host.Open("cityScene");
		Assert.False(Game.Shown("dialogs/city_dialog_gym_done(Clone)"));
		// Work and barber each show a first-visit dialog that plays only once. setSracSkin
		// switches the skin, and playGymDialog shows the named gym dialog.
		game.Type("setSceneWork", "setSracSkin", "playGymDialog squat");
		Assert.True(Game.Shown("dialogs/first/work(Clone)"));
		Assert.Equal("skins/srac", DialogOnGUI.com.skin.name);
		Assert.True(Game.Shown("dialogs/gym/gym_dialog_squat(Clone)"));
		game.Type("exitClick", "setSceneWork");
		Assert.False(Game.Shown("dialogs/first/work(Clone)"));
		game.Type("exitClick", "setSceneBarber");
		Assert.True(Game.Shown("dialogs/first/barber(Clone)"));
	}

	[Fact]
	public void Job18_ScenesFadeInAndOut() {
		Game game = Game.Returning();
		game.host.Open("cityScene");
		// On opening, the black cover sits at (0, −484). After 12 frames it has faded to alpha 0
		// and been moved away to (0, 2000).
		Assert.Equal(new Vector2(0, -484), Game.Position("img_black_public"));
		game.host.Frames(12);
		Assert.Equal(0f, Game.Image("img_black_public").color.a);
		Assert.Equal(new Vector2(0, 2000), Game.Position("img_black_public"));
		game.host.Type("setSceneGym");
		// A scene change first fades to black over about 10 frames while staying in the city
		// (alpha 1 to three places). The gym opens within the next 10 frames.
		game.host.Frames(10);
		Assert.Equal("cityScene", game.host.scene);
		Assert.Equal(1f, Game.Image("img_black_public").color.a, 3);
		game.host.Frames(10);
		Assert.Equal("gymScene", game.host.scene);
	}

	[Fact]
	public void Job19_GymCountsARepeat() {
		Game game = Game.Returning();
		// A rotation going from 0.9 down to 0.1 counts one repeat, and the last value is also used
		// as the speed of the "ani" clip.
		game.Type("setSceneGym", "setRotation 0.9", "setRotation 0.1");
		Assert.Equal(1, game.Script<animPosScript>().repeat);
		Assert.Equal(0.1f, GameObject.Find("gymScene").GetComponent<Animation>()["ani"].speed);
	}

	[Fact]
	public void Job20_DifficultyFallsWithLevelUpTo50() {
		// 3632 xp gives a difficulty of 0.005.
		Game game = Game.Returning("xp", 3632);
		game.Type("setDifficulty");
		Assert.Equal(0.005f, mainSceneScript.difficulty, 6);
		PlayerPrefs.SetInt("xp", 142780);
		// `Restart(false)` reloads the profile with the new xp, which is level 60. The difficulty
		// is compared to six decimal places.
		game.Restart(false);
		Assert.Equal(60, mainSceneScript.characterLevel);
		game.Type("setDifficulty");
		Assert.Equal(0.0030588f, mainSceneScript.difficulty, 6);
	}
}
