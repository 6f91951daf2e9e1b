/*
 * Runs the office scene: on the first visit it plays the introductory dialog, otherwise it shows
 * the speech bubbles. Choosing a shift in work stores its end time and pay in mainSceneScript and
 * PlayerPrefs, schedules a local notification for the same length and returns to the city scene.
 * Flirting succeeds only at character level 45 or above. isWorkFirstStart marks the first visit
 * (1), later visits (0) and a claimed first-flirt reward (2).
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class workScript : MonoBehaviour {

	public Image imgBubbles;
	public Image img_workselector;
	public Image img_flirt_S_F;

	private int flirtLevel = 45;

	// Use this for initialization
	void Start () {
		GetComponent<Animation> ().Play("office_test");

		hideBubbles();

		if(mainSceneScript.isWorkFirstStart==1){
			dialogScript.playFirst("work");
			mainSceneScript.isWorkFirstStart = 0;
			PlayerPrefs.SetInt ("isWorkFirstStart",mainSceneScript.isWorkFirstStart);
		}else{
			showBubbles ();
		}

	}

	// Update is called once per frame
	void Update () {
	}

	public void work(int hours){

		mainSceneScript.timeRemaining= System.DateTime.Now;

		mainSceneScript.workingMoneyPlus = 0;
		int min = 0;

		// hours is a shift code: 8, 4, 2 and 1 are hours, while 30 means half an hour. Any other
		// value leaves pay and min at 0 and the end time at now.
		switch (hours){
		case 8:
			mainSceneScript.workingMoneyPlus = 500;
			mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddHours (8);
			min = 480;
			break;
		case 4:
			mainSceneScript.workingMoneyPlus = 200;
			mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddHours (4);
			min = 240;
			break;
		case 2:
			mainSceneScript.workingMoneyPlus = 80;
			mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddHours (2);
			min = 120;
			break;
		case 1:
			mainSceneScript.workingMoneyPlus = 35;
			mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddHours (1);
			min = 60;
			break;
		case 30:
			mainSceneScript.workingMoneyPlus = 15;
			mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddHours (0.5);
			min = 30;
			break;

		}
		// PlayerPrefs cannot hold a long, so the binary form of the DateTime is saved as text.
		PlayerPrefs.SetString ("timeRemaining", mainSceneScript.timeRemaining.ToBinary().ToString());

		mainSceneScript.isWorking = 1;
		PlayerPrefs.SetInt ("isWorking",mainSceneScript.isWorking);
		PlayerPrefs.SetInt ("workingMoneyPlus",mainSceneScript.workingMoneyPlus);

		// min matches the shift length, so the notification fires when the shift ends.
		Notification.instance.ScheduleCustom ("YOUR ENERGY IS 100%", "TRAIN AGAIN ON THE GYM!",TimeSpan.FromMinutes (min));
		start_end.Ending ("cityScene");
	}

	public void playIn(){
		hideBubbles ();
		img_workselector.transform.localPosition = new Vector2 (450, 370);
	}

	public void clickX(){
		showBubbles ();
		img_workselector.transform.localPosition = new Vector2 (-2000, 370);
	}

	public void exitClick(){
		// Leaving waits until every HUD count has finished.
		if (HUDScript.isEnergyOk && HUDScript.isMoneyOk && HUDScript.isXPOk) {
			start_end.Ending ("cityScene");
		}
	}

	private void showBubbles(){
		imgBubbles.transform.localPosition = new Vector2 (-850, -500);
	}

	private void hideBubbles(){
		imgBubbles.transform.localPosition = new Vector2 (850, 800);
	}

	private void zoomIn(){
		GetComponent<Animation> ()["office_zoom"].speed = 1;
		GetComponent<Animation> ()["office_zoom"].normalizedTime = 0f;
		GetComponent<Animation> ().Play ("office_zoom");
	}

	private void zoomOut(){
		// A negative speed with normalizedTime 1 plays the zoom clip backward from its end at
		// twice the speed zoomIn uses.
		GetComponent<Animation> ()["office_zoom"].speed = -2;
		GetComponent<Animation> ()["office_zoom"].normalizedTime = 1f;
		GetComponent<Animation> ().Play ("office_zoom");
	}

	public void setSracSkin(){
		dialogScript.setSkin ("srac");
	}

	public void setCsajSkin(){
		dialogScript.setSkin ("csaj");
	}

	public void setFirstSkin(){
		dialogScript.setSkin ("first");
	}

	public void flirt(){
		if(mainSceneScript.characterLevel>=flirtLevel){
			dialogScript.playFlirtSucsess ();
		}else{
			dialogScript.playFlirtFailed ();
		}

	}

	public void flirtFailed(){
		loadCharacter.imageChange ("img_flirt_S_F", "gfx/flirt_failed", new Color (1f, 1f, 1f));
		// The failed image plays the same anim_success clip that a success uses.
		img_flirt_S_F.GetComponent<Animation> ().Play ("anim_success");
	}

	public void flirtSuccess(){

		// This branch runs while isWorkFirstStart is not 2 and then sets it to 2. The achievement
		// and 100 money, counted up on the HUD, are therefore granted once; later successes only
		// show the image.
		if(mainSceneScript.isWorkFirstStart!=2){

			mainSceneScript.isWorkFirstStart=2;
			PlayerPrefs.SetInt("isWorkFirstStart",mainSceneScript.isWorkFirstStart);

			loadCharacter.imageChange ("img_flirt_S_F", "gfx/flirt_success", new Color (1f, 1f, 1f));
			img_flirt_S_F.GetComponent<Animation> ().Play ("anim_success");

			citySceneScript.UnlockAchievementGoogle("ACHIEVEMENT_ID_PLACEHOLDER");
			HUDScript.loadHUDDatasMoney(mainSceneScript.money,mainSceneScript.money+100);
		}else{

			loadCharacter.imageChange ("img_flirt_S_F", "gfx/flirt_success", new Color (1f, 1f, 1f));
			img_flirt_S_F.GetComponent<Animation> ().Play ("anim_success");

		}

	}
}
