/*
 * Drives the city hub screen, where the player starts work, sleep, shops and tutorials. Start
 * restores the persisted work and sleep flags and the countdown from PlayerPrefs, shows the
 * tutorial on a first start or the login screen when not signed in, and plays any queued city
 * dialog. Each frame, Update compares the clock with deadlines held in static fields of
 * mainSceneScript to run the free gift countdown and the work or sleep countdown, and pays out
 * money or energy through HUDScript when a deadline passes. Panels open and close by moving their
 * localPosition, and the scene buttons are ignored while work, sleep or a dialog is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Game-wide state such as money, energy, flags and deadlines lives in statics on mainSceneScript;
/// this component keeps only UI references and per-screen flags.
/// </summary>
public class citySceneScript : MonoBehaviour {

	public GameObject LoginScreen;
	public UnityEngine.UI.Image XX;
	/// <summary>
	/// Static copy of XX, assigned in Start so static code can reach it; it stays null until a city
	/// scene has started.
	/// </summary>
	public static UnityEngine.UI.Image XX2 = null;
	/// <summary>
	/// Typed out one character at a time into text_working while a work countdown runs, then
	/// restarted from the beginning.
	/// </summary>
	string wholeText = "im big im big im big im big im big im big im big im big im big im big im big im big";
	string typewriterText = string.Empty;
	/// <summary>
	/// waitTimer must exceed this value and is then reset to zero, so the overshoot is dropped and
	/// each character takes slightly more than 0.1 s.
	/// </summary>
	const float WAIT_TIME = .1f;
	float waitTimer = 0f;
	int currentIndex = 0;

	/// <summary>
	/// Tutorial page from 1 to 12; firstStartNext advances it and ends the tutorial after page 12.
	/// </summary>
	int tutorialStep = 1;
	/// <summary>
	/// True while the tutorial or a city dialog is open; it blocks every scene button, the settings
	/// toggle and the ad button.
	/// </summary>
	bool isDialog;
	
	public UnityEngine.UI.Text text_timeRemaining;
	public UnityEngine.UI.Text text_working;

	public UnityEngine.UI.Text txtCancel;
	public UnityEngine.UI.Image imgInfo;
	public UnityEngine.UI.Image imgSleep;
	public UnityEngine.UI.Image imgWork;
	public UnityEngine.UI.Image img_reward;

	public UnityEngine.UI.Image img_tutorial;
	public UnityEngine.UI.Image img_firstStart;
	public UnityEngine.UI.Text txt_firstStart;
	public UnityEngine.UI.Text txt_firstStart2;

	public UnityEngine.UI.Image img_settings;
	public GameObject go;
	public UnityEngine.UI.Button btn_sound;
	public UnityEngine.UI.Button btn_ads;

	public UnityEngine.UI.Image img_flirt_S_F;

	public UnityEngine.UI.Text txt_freeGift_time;
	/// <summary>
	/// Set once the ad button is shown, so adButtonShow offers it again only after a finished
	/// rewarded ad clears the flag.
	/// </summary>
	bool isAdsShow;
	public UnityEngine.UI.Image img_freeGift;
	public UnityEngine.UI.Text txt_freeGift;
	public UnityEngine.UI.Button btn_settings;

	DateTime currentTime;
	TimeSpan ts;
	/// <summary>
	/// While true, Update stops the gift countdown so show_gift runs only once per expiry;
	/// sendNotificationFreeGift clears it.
	/// </summary>
	bool freeGiftShow;
	public GameObject btn_freeGiftDouble;

	/// <summary>
	/// Panels are hidden by moving them off screen to y 2000 rather than deactivating them, so
	/// their references stay usable.
	/// </summary>
	void Start() {
		img_freeGift.gameObject.SetActive(false);
		XX2 = XX;
		isAdsShow = false;
		adButtonShow();

		imgSleep.transform.localPosition = new Vector2(0f, 2000f);
		imgWork.transform.localPosition = new Vector2(0f, 2000f);
		img_reward.transform.localPosition = new Vector2(0f, 2000f);
		img_tutorial.transform.localPosition = new Vector2(0f, 2000f);
		hide_info();
		hide_gift();
		mainSceneScript.handOpen = true;

		Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA isSignedIn: " + mainSceneScript.isSignedIn);
		// On a first start the tutorial opens and isFirstStart is saved as 0 so it never shows
		// again; the login check happens only on later starts.
		if (mainSceneScript.isFirstStart == 1) {
			showTutorial(tutorialStep);
			img_tutorial.transform.localPosition = new Vector2(0f, 0f);

			mainSceneScript.isFirstStart = 0;
			PlayerPrefs.SetInt("isFirstStart", mainSceneScript.isFirstStart);

			tutorialStep = 1;

		} else {
			if (mainSceneScript.isSignedIn == 0)
			{
				LoginScreen.SetActive(true);
			}
		}

		// atol visszaszámolás
		if (PlayerPrefs.HasKey ("timeRemaining")) {
			// The deadline is stored as the string form of DateTime.ToBinary and read back with
			// FromBinary; a non-numeric value would make Convert.ToInt64 throw.
			mainSceneScript.timeRemaining = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("timeRemaining")));
		}

		if(PlayerPrefs.HasKey("isWorking"))
		{
			mainSceneScript.isWorking = PlayerPrefs.GetInt("isWorking");
		}
		if(PlayerPrefs.HasKey("isSleeping"))
		{
			mainSceneScript.isSleeping = PlayerPrefs.GetInt("isSleeping");
		}

		// Any other flag values, such as 2, fall through both branches and leave the panel as
		// Start left it.
		if (mainSceneScript.isWorking == 1 || mainSceneScript.isSleeping == 1) {
			show_info ();
		} else if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0) {
			hide_info ();
		}

		// The queued dialog is played once and then cleared so that re-entering the scene does not
		// replay it. isDialog stays true until setDialog(0) runs.
		if (mainSceneScript.cityDialog != string.Empty) {
			isDialog = true;
			setSkinCity();
			dialogScript.playCityDialog (mainSceneScript.cityDialog);
			mainSceneScript.cityDialog = string.Empty;
		}



		if (mainSceneScript.sound == 0) { // hang ki
			loadCharacter.imageChange("btn_settings1", "gfx/icon_vol_1", new Color (1f, 1f, 1f));
		}
	}
	
	public void setSkinCity() {
		dialogScript.setSkin ("city");
	}

	void Update () {
		// Read once per frame so both countdowns compare against the same instant.
		currentTime = DateTime.Now;

		// ingyen nyeremeny
		if (!freeGiftShow) {
			ts = mainSceneScript.timeRemainingFreeGift - currentTime;
			// ts.Hours leaves out whole days, so 25 hours left would show as 01:00:00. The gift
			// delay of 5 to 9 hours set in show_gift keeps it under a day.
			txt_freeGift_time.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
			// All three totals share a sign, so this holds exactly when TotalSeconds is zero or
			// negative.
			if (ts.TotalHours <= 0 && ts.TotalMinutes <= 0 && ts.TotalSeconds <= 0) {
				show_gift ();
			} else if (ts.TotalHours < 1 && ts.TotalMinutes < 1 && ts.TotalSeconds == 3) {
			}
		}


		// work visszaszámolás
		if(mainSceneScript.isWorking == 1)
		{
			ts = mainSceneScript.timeRemaining - currentTime;
			if (ts.TotalHours <= 0 && ts.TotalMinutes <= 0 && ts.TotalSeconds <= 0)
			{
				// Expiry pays out and sets isWorking to 0, so this branch runs only on the first
				// frame after the deadline.
				CollectMoneyForWork ();
			} else {
				if (ts.TotalHours < 1 && ts.TotalMinutes < 1 && ts.TotalSeconds == 3) { // ez csak a desktopon
					
				}
				text_timeRemaining.text = string.Format("WORK TIME: {0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);

				waitTimer += Time.deltaTime;
				// The index check stops reading past the end of wholeText. Once the last character
				// is typed, the block below restarts the run.
				if (waitTimer > WAIT_TIME && currentIndex < wholeText.Length) {
					typewriterText += wholeText[currentIndex];
					waitTimer = 0f;
					currentIndex++;
					
					text_working.text = typewriterText;
				}
				// After a reset, text_working still shows the full string until the next character
				// is added, at which point it drops back to one character.
				if (currentIndex == wholeText.Length) {
					currentIndex = 0;
					typewriterText = string.Empty;
				}
			}
		}

		// sleep visszaszámolás
		else if(mainSceneScript.isSleeping == 1)
		{
			ts = mainSceneScript.timeRemaining - currentTime;
			if (ts.TotalHours <= 0 && ts.TotalMinutes <= 0 && ts.TotalSeconds <= 0) {

				// Sleep has finished. The sleep panel is swapped for the reward panel, and
				// isSleeping is saved as 0 so a restart does not resume the countdown.
				imgSleep.transform.localPosition = new Vector2(0f, 2000f);
				txtCancel.text = "OK";
				text_timeRemaining.text = "YOUR REWARD IS:" + Environment.NewLine + mainSceneScript.sleepingEnergyPlus + "% ENERGY";

				img_reward.transform.localPosition = new Vector2(0f, 10f);
				loadCharacter.imageChange("img_reward", "gfx/HUD/hud2", new Color (1f, 1f, 1f));
				mainSceneScript.isSleeping = 0;
				PlayerPrefs.SetInt("isSleeping", mainSceneScript.isSleeping);

				HUDScript.loadHUDDatasEnergy(mainSceneScript.energy, mainSceneScript.energy + mainSceneScript.sleepingEnergyPlus);
				mainSceneScript.sleepingEnergyPlus = 0;
				PlayerPrefs.SetInt("sleepingEnergyPlus", mainSceneScript.sleepingEnergyPlus);

				HUDScript.loadHUDDatasEnergy(mainSceneScript.energy, mainSceneScript.energy + mainSceneScript.sleepingEnergyPlus);
			} else {
				if (ts.TotalHours < 1 && ts.TotalMinutes < 1 && ts.TotalSeconds <= 3) {
					Debug.Log ("CANCEL");
				}
				text_timeRemaining.text = string.Format("SLEEP TIME: {0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
			}
		}
	}

	/// <summary>
	/// The reward text and the HUD call read workingMoneyPlus before it is zeroed; zeroing it first
	/// would show and add 0$. Both the flag and the bonus are persisted.
	/// </summary>
	public void CollectMoneyForWork() { // workingMoneyPlus-t visszateszem 0-ra, és isWorking 0
		txtCancel.text = "OK";
		text_timeRemaining.text = "YOUR REWARD IS:" + Environment.NewLine + mainSceneScript.workingMoneyPlus + "$";

		imgWork.transform.localPosition = new Vector2(0f, 2000f);
		img_reward.transform.localPosition = new Vector2(0f, 10f);
		loadCharacter.imageChange("img_reward", "gfx/HUD/hud3", new Color (1f, 1f, 1f));
		mainSceneScript.isWorking = 0;
		PlayerPrefs.SetInt("isWorking", mainSceneScript.isWorking);
		
		// pénz plusz + 0 munkabol
		HUDScript.loadHUDDatasMoney(mainSceneScript.money, mainSceneScript.money + mainSceneScript.workingMoneyPlus);
		mainSceneScript.workingMoneyPlus = 0;
		PlayerPrefs.SetInt("workingMoneyPlus", mainSceneScript.workingMoneyPlus);
	}
	/// <summary>
	/// Work takes precedence: if both flags were 1, only the work panel would be shown.
	/// </summary>
	public void show_info() {
		imgInfo.transform.localPosition = new Vector2(0f, 0f);
		txtCancel.text = "CANCEL";

		if (mainSceneScript.isWorking == 1) {
			imgWork.transform.localPosition = new Vector2(0f, 60f);
		} else {
			imgSleep.transform.localPosition = new Vector2(0f, 60f);
		}
	}
	/// <summary>
	/// Clears the countdown text so an old time is not visible the next time the panel opens.
	/// </summary>
	public void hide_info() {
		imgInfo.transform.localPosition = new Vector2(0f, 1500f);
		text_timeRemaining.text = string.Empty;
	}
	/// <summary>
	/// Tracks whether the settings panel is out, so each call to show_settings reverses the
	/// previous one.
	/// </summary>
	bool settingsKint;
	/// <summary>
	/// One clip handles both directions: speed -1 starting at normalizedTime 1 plays it backwards
	/// to close the panel, and speed 1 from 0 plays it forwards to open it.
	/// </summary>
	public void show_settings() {
		if (!isDialog) {
			if (settingsKint) {
				go.GetComponent<Animation>()["anim_settings_in"].speed = -1f;
				go.GetComponent<Animation>()["anim_settings_in"].normalizedTime = 1f;
				settingsKint = false;
				start_end.Settings(true);
			} else {
				go.GetComponent<Animation>()["anim_settings_in"].speed = 1f;
				go.GetComponent<Animation>()["anim_settings_in"].normalizedTime = 0f;
				settingsKint = true;
				start_end.Settings(false);
			}
			
			go.GetComponent<Animation>().Play("anim_settings_in");
		}
	}
	/// <summary>
	/// Toggles sound, stops or restarts the music source, and persists the choice under "sound" so
	/// Start can show the muted icon next time.
	/// </summary>
	public void settingsSound() {
		if (mainSceneScript.sound == 1) { // bekapcs
			loadCharacter.imageChange("btn_settings1", "gfx/icon_vol_1", new Color (1f, 1f, 1f));
			mainSceneScript.sound = 0;
			mainSceneScript.GameMusic.GetComponent<AudioSource>().Stop();
		} else { // hang vissza ON
			loadCharacter.imageChange("btn_settings1", "gfx/icon_vol_2", new Color (1f, 1f, 1f));
			mainSceneScript.sound = 1;
			mainSceneScript.GameMusic.GetComponent<AudioSource>().Play();
		}
		PlayerPrefs.SetInt ("sound", mainSceneScript.sound);
	}
	public void hide_settings() {
		img_settings.transform.localPosition = new Vector2(2130f, 3200f);
	}
	/// <summary>
	/// Every scene button uses this guard: nothing happens while a work or sleep timer runs or a
	/// dialog is open. Only this button loads its scene directly; the others hide the settings
	/// button and go through start_end.Ending.
	/// </summary>
	public void setScene() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			Application.LoadLevel ("characterCreatorScene"); 
		}
	}
	public void setSceneWork() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			hideSettings();
			start_end.Ending("workScene");
		}
	}
	public void btn_infoClick() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			hide_info ();
		}
	}
	public void setSceneSleep() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			hideSettings();
			start_end.Ending("sleepScene");
		}
	}
	public void setSceneBarber() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			hideSettings();
			start_end.Ending("barberScene");
		}
	}
	public void setSceneEvent() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			hideSettings();
			start_end.Ending("workScene");
		}
	}
	public void setSceneGym() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			hideSettings();
			start_end.Ending("gymScene");
		}
	}
	/// <summary>
	/// Level gate: characterLevel 20 or higher opens the tattoo scene, and lower levels get the
	/// "tattoo_no" dialog instead. Nutrition below uses 12 the same way.
	/// </summary>
	public void setSceneTattoo() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			if (mainSceneScript.characterLevel >= 20) {
				hideSettings();
				start_end.Ending("tattooscene");
			} else {
				setDialog(0);
				dialogScript.playCityDialog ("tattoo_no");
			}
		}
	}
	public void setSceneRestaurant() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			hideSettings();
			start_end.Ending("restaurantScene");
		}
	}
	public void setSceneNutrition() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			if (mainSceneScript.characterLevel >= 12) {
				hideSettings();
				start_end.Ending("nutritionScene");
			} else {
				setDialog(0);
				dialogScript.playCityDialog ("nutrition_no");
			}
		}
	}
	public void setSceneDress() {
		if (mainSceneScript.isWorking == 0 && mainSceneScript.isSleeping == 0 && !isDialog) {
			hideSettings();
			start_end.Ending("dressScene");
		}
	}
	/// <summary>
	/// Only 1 opens the dialog state; any other value closes it and rechecks the ad button.
	/// </summary>
	public void setDialog(int i) {
		Debug.Log ("isDialog= "+i);
		if (i == 1) {
			isDialog = true;
		} else {
			isDialog = false;
			adButtonShow();
		}
	}
	/// <summary>
	/// Clears both activity flags and persists them without paying any bonus, so a cancelled timer
	/// grants nothing.
	/// </summary>
	public void cancelClick() {
		mainSceneScript.isSleeping = 0;
		PlayerPrefs.SetInt("isSleeping", mainSceneScript.isSleeping);
		mainSceneScript.isWorking = 0;
		PlayerPrefs.SetInt("isWorking", mainSceneScript.isWorking);
		imgInfo.transform.localPosition = new Vector2(0f, 1500f);
	}
	/// <summary>
	/// Ends the tutorial, whether it was skipped or finished after page 12, unblocks the buttons
	/// through setDialog(0) and moves the panel off screen.
	/// </summary>
	public void firstStartSkip() {
		setDialog(0);
		mainSceneScript.isFirstStart = 0;
		PlayerPrefs.SetInt ("isFirstStart", mainSceneScript.isFirstStart);
		img_tutorial.transform.localPosition = new Vector2(0f, 2000f);
	}
	public void firstStartNext() {
		// Example: clicking Next on page 12 makes the step 13, which fails the check and closes
		// the tutorial.
		tutorialStep++;
		if (tutorialStep <= 12) {
			showTutorial (tutorialStep);
		} else {
			firstStartSkip ();
		}
	}
	void showTutorial(int i) {
		// isDialog is set even for an unknown page, which leaves the screen blocked with the
		// previous page still showing.
		isDialog = true;
		Debug.Log ("isDialog = " + isDialog);
		switch (i) {
		case 1:
			setTutorial ("TUTORIAL - WELCOME", "BUILD UP YOUR BODY TO BE THE MOST MUSCULAR ON THE BEACH!", "gfx/icon_muscle");
			break;
		case 2:
			setTutorial ("TUTORIAL - GYM", "EVERY TRAINING GROW YOUR MUSCLES!" + Environment.NewLine + "LET'S GO TO THE GYM  AND TRAIN ALL BODY PART!", "gfx/HUD/hud1");
			break;
		case 3:
			setTutorial ("TUTORIAL - LEVELS", "EVERY LEVEL UP, YOU UNLOCK NEW ITEMS!", "gfx/HUD/hud5");
			break;
		case 4:
			setTutorial ("TUTORIAL - RESTAURANT", "IF YOUR ENERGY IS TOO LOW FOR WORKOUTS, GO TO THE RESTAURANT AND EAT SOMETHING...", "scenes/city/diner");
			break;
		case 5:
			setTutorial ("TUTORIAL - SLEEP", "...OR GO TO SLEEP!", "scenes/city/home");
			break;
		case 6:
			setTutorial ("TUTORIAL - WORK", "WORK FOR MONEY!...", "gfx/HUD/hud3");
			break;
		case 7:
			setTutorial ("TUTORIAL - WORK 2", "IN YOUR WORKPLACE", "scenes/city/work");
			break;
		case 8:
			setTutorial ("TUTORIAL - BARBER", "IN THE BARBER SHOP" + Environment.NewLine + "YOU CAN CHOOSE YOUR HAIR AND FACIAL HAIR", "scenes/city/barber");
			break;
		case 9:
			setTutorial ("TUTORIAL - DRESS", "IN THE DRESS SHOP" + Environment.NewLine + "YOU CAN CHANGE YOUR CLOTHES", "scenes/city/dress");
			break;
		case 10:
			setTutorial ("TUTORIAL - SUPPLEMENTS", "USE SUPPLEMENTS TO GROW FASTER!", "scenes/city/bbshop");
			break;
		case 11:
			setTutorial ("TUTORIAL - TATTOO", "HAVE TATTOOS TO BE A REAL MAN!", "scenes/city/tattoo");
			break;
		case 12:
			setTutorial ("TUTORIAL - FLIRT", "AND FLIRT WITH CHICKS...", "gfx/actors/actor_gym");
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Sets both labels and swaps the tutorial image to the given resource path.
	/// </summary>
	void setTutorial(string newlabel1, string newlabel2, string newimage) {
		txt_firstStart.text = newlabel1;
		txt_firstStart2.text = newlabel2;
		loadCharacter.imageChange("img_firstStart", newimage, new Color (1f, 1f, 1f));
	}



	/// <summary>
	/// googlePlayIn is the flag that the static achievement and score methods check before they
	/// send anything.
	/// </summary>
	public void SignInGoogle() {
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				mainSceneScript.googlePlayIn = true;
			} else {
			}
		});
	}
	public void ShowLeaderboardGoogle() {
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				mainSceneScript.googlePlayIn = true;
				Social.ShowLeaderboardUI ();
			}
		});
	}
	public void ShowAchievementsGoogle() {
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				mainSceneScript.googlePlayIn = true;
				Social.ShowAchievementsUI ();
			} else {
			}
		});
	}
	/// <summary>
	/// A progress of 100.0 marks the achievement complete. Nothing is sent unless a sign-in in this
	/// session succeeded, and the result callback ignores failures.
	/// </summary>
	public static void UnlockAchievementGoogle(string achievementID) {
		if (mainSceneScript.googlePlayIn) {
			Social.ReportProgress(achievementID, 100.0, (bool success) => {
			});
		}
	}
	/// <summary>
	/// Submits the current mainSceneScript.xp as the score on the given leaderboard.
	/// </summary>
	public static void setXPGoogle(string XpID) {
		if (mainSceneScript.googlePlayIn) {
			Social.ReportScore(mainSceneScript.xp, XpID, (bool success) => {
			});
		}
	}

	public void Exit() {
		Application.Quit();
	}

		// Unity Ads

	public void showUnityAds() {
		// If no ad is ready, the click does nothing and no reward is given.
		if (Advertisement.IsReady())
		{
			var options = new ShowOptions
			{
				resultCallback = HandleShowResultMoney
			};
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	int AdMoney;
	private void HandleShowResultMoney(ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			isAdsShow = false;
			btn_ads.gameObject.SetActive(false);
			// Random.Range with ints excludes the upper bound, so the reward is 20 to 49 money. A
			// skipped or failed ad grants nothing and leaves the button visible.
			AdMoney = UnityEngine.Random.Range(20, 50);
			HUDScript.loadHUDDatasMoney (mainSceneScript.money, mainSceneScript.money + AdMoney);
			img_flirt_S_F.GetComponent<Animation>().Play ("anim_success");
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}




	void hide_gift() {
		img_freeGift.gameObject.SetActive(false);
	}

	/// <summary>
	/// The gift is 20 to 99 money and the next delay is 5 to 9 hours, because the upper bounds are
	/// exclusive. The double button appears only if an ad is ready at this moment.
	/// </summary>
	void show_gift() {
		btn_freeGiftDouble.SetActive (false);
		freeGiftShow = true;
		rndFreeGift = UnityEngine.Random.Range(20, 100);
		txt_freeGift.text = "+" + rndFreeGift;
		nextFreeGift = UnityEngine.Random.Range(5, 10);
		txt_freeGift_many.text = "NEXT FREE GIFT: " + nextFreeGift + " HOUR LATER!";
	
		img_freeGift.gameObject.SetActive(true);
		if (Advertisement.IsReady())
		{
			btn_freeGiftDouble.SetActive (true);
		}
	}
	int rndFreeGift;
	int nextFreeGift;
	public UnityEngine.UI.Text txt_freeGift_many;

	/// <summary>
	/// Claims the gift: adds rndFreeGift, which may already be doubled, schedules a local
	/// notification and stores the new deadline. Example: claiming at 12:00 with nextFreeGift 7
	/// sets the deadline to 19:00, and Update resumes counting down to it.
	/// </summary>
	public void sendNotificationFreeGift() {

		HUDScript.loadHUDDatasMoney (mainSceneScript.money, mainSceneScript.money + rndFreeGift);

		Notification.instance.ScheduleCustom("FREE GIFT", "COLLECT IN IRON MUSCLE 2!", TimeSpan.FromHours(nextFreeGift));
		mainSceneScript.timeRemainingFreeGift = DateTime.Now.AddHours (nextFreeGift);
		// Saved in the same ToBinary string format that Start uses for timeRemaining.
		PlayerPrefs.SetString("timeRemainingFreeGift", mainSceneScript.timeRemainingFreeGift.ToBinary().ToString());
		freeGiftShow = false;
		Debug.Log (nextFreeGift);
		hide_gift ();
	}




	public void DoubleFreeGift() {
		// Checks readiness of the rewarded placement specifically, unlike showUnityAds, which
		// checks the default one.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions
			{
				resultCallback = HandleShowResultGiftDouble
			};
			Advertisement.Show("rewardedVideo", options);
		}
	}
	void HandleShowResultGiftDouble(ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			// Example: a gift of 37 becomes 74. Hiding the button right after this prevents a
			// second doubling of the same gift.
			rndFreeGift = rndFreeGift * 2;
			txt_freeGift.text = "+" + rndFreeGift;
			btn_freeGiftDouble.SetActive (false);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}





	/// <summary>
	/// The button is hidden first and then shown only when it has not been offered yet, no dialog
	/// is open and an ad is ready.
	/// </summary>
	void adButtonShow() {
		btn_ads.gameObject.SetActive(false);
		if (!isAdsShow && !isDialog && Advertisement.IsReady())
		{
			isAdsShow = true;
			btn_ads.gameObject.SetActive(true);
		}
	}

	public void facebook() {
		// Opens a fixed page in the system browser.
		Application.OpenURL("https://www.facebook.com/bodybuildingfitnessgame");
	}
	void hideSettings() {
		// Slides the settings button off screen to x 2000 before a scene change; showSettings puts
		// it back at x 750.
		btn_settings.transform.localPosition = new Vector2(2000f, -445f);
	}
	void showSettings() {
		btn_settings.transform.localPosition = new Vector2(750f, -445f);
	}
}
