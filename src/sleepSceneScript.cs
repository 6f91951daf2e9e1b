/*
 * Runs the sleep scene. The player either picks a sleep length, which schedules a later energy
 * gain, or watches a rewarded ad for energy at once. A chosen length stores the wake time, the
 * sleeping flag and the energy gain in mainSceneScript and PlayerPrefs, schedules a notification
 * and returns to cityScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

//
// This is the class to manage the sleep scene
//

public class sleepSceneScript : MonoBehaviour {

    public Image imgBubbles, imgSleepSelector, img_sleepAD;
    public Text txt_sleepAD;
    public Button btn_sleepAD = null;
    private Color colorHelp;

    public static Button btnFlirt = null;

    /*
     * Use this for initialization
     * 
     */
    void Start() {
        // Sleep advertisement button enabled if advertisement is ready
        ShowSleepAD();
    }

    // Update is called once per frame
    void Update () {}

    //
    // Show sleep advertisement if available
    //
    private void ShowSleepAD()
    {
        // The ad button starts fully transparent and disabled. It becomes visible and clickable
        // only if an ad is ready when the scene starts.
        colorHelp = Color.white;
        colorHelp.a = 0f;
        img_sleepAD.color = colorHelp;
        txt_sleepAD.color = Color.black;
        btn_sleepAD.interactable = false;

        // Check advertisement availability, Show if ready !!!!!
        if (Advertisement.IsReady())
        {
            colorHelp = Color.white;
            img_sleepAD.color = colorHelp;
            txt_sleepAD.color = new Color32(255, 190, 0, 255);
            btn_sleepAD.interactable = true;
        }
    }

    /*
    * Play / hide sleep scene animation
    */
    public void playIn()
    {
        // playIn moves the bubbles below the view and brings the selector in; playOut reverses
        // both.
        imgBubbles.transform.localPosition = new Vector2(0, -1000);
        imgSleepSelector.transform.localPosition = new Vector2(400, 280);
    }
    public void playOut()
    {
        imgBubbles.transform.localPosition = new Vector2(0, 150);
        imgSleepSelector.transform.localPosition = new Vector2(-1500, 0);
    }


    // This will be call when you click on sleep times ------------------------

    /// 
    /// <summary>Sleep selector click !!!!!</summary>
    /// 
    public void sleep(int hours) {
        // The wake time starts at now and gains the minutes of the chosen option; for example, 4
        // gives 60 energy and a wake time 45 minutes ahead. Any value not listed leaves zero
        // energy, the current time and min = 0.
        mainSceneScript.timeRemaining = System.DateTime.Now;
        mainSceneScript.sleepingEnergyPlus = 0;
        int min = 0;
        switch (hours) {
		case 8:
                mainSceneScript.sleepingEnergyPlus = 100;
                mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddMinutes(60);
                min = 60;
                break;
        // 10 is the ad option. It saves no sleep state, and the scene still ends right after the
        // ad is requested.
        case 10:
                // AD, energy back
                WatchAdForEnergy();
                break;
        case 4:
                mainSceneScript.sleepingEnergyPlus = 60;
                mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddMinutes(45);
                min = 45;
                break;
        case 2:
                mainSceneScript.sleepingEnergyPlus = 40;
                mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddMinutes(30);
                min = 30;
                break;
        case 1:
                mainSceneScript.sleepingEnergyPlus = 30;
                mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddMinutes(20);
                min = 20;
                break;
        // 30 is the shortest option: 10 minutes for 20 energy.
        case 30:
                mainSceneScript.sleepingEnergyPlus = 20;
                mainSceneScript.timeRemaining = mainSceneScript.timeRemaining.AddMinutes(10);
                min = 10;
                break;
        }
        if (hours != 10) {
            // Save the values
            PlayerPrefs.SetString("timeRemaining", mainSceneScript.timeRemaining.ToBinary().ToString());
            // The sleeping flag and energy gain are stored next to the wake time so that all three
            // survive a restart.
            mainSceneScript.isSleeping = 1;
            PlayerPrefs.SetInt("isSleeping", mainSceneScript.isSleeping);
            PlayerPrefs.SetInt("sleepingEnergyPlus", mainSceneScript.sleepingEnergyPlus);

            // Energy notification
            Notification.instance.ScheduleCustom("ENERGY UP!", "YOU CAN TRAIN AGAIN", TimeSpan.FromMinutes(min));
        }
        // Every option, including the ad, returns to cityScene.
        start_end.Ending("cityScene");
    }

    /// 
    /// <summary>Exit</summary>
    /// 
    public void exitClick() {
        start_end.Ending("cityScene");
    }
    ///
    /// WatchAdForEnergy
    ///
    public void WatchAdForEnergy()
    {
        // This checks the rewardedVideo placement, while ShowSleepAD checks the default placement.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    // Advertisement results callback function
    private void HandleShowResult(ShowResult result)
    {
        // Only a finished ad passes the current energy and 100 to the HUD; a skipped or failed ad
        // only logs.
        switch (result)
        {

            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Give Energy
                HUDScript.loadHUDDatasEnergy(mainSceneScript.energy, 100);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

   

}
