/*
 * Runs the barber scene, where the player previews hair or facial hair styles and colours on the
 * character and pays to keep one. Start copies the current look into private fields. Choices are
 * written straight into mainSceneScript's static fields and redrawn with
 * loadCharacter.LoadFullCharacter. SelectorOut writes the copies back, so a preview is dropped
 * unless Buy replaces the copies first. The flow is SelectorIn, ShowColors, SelectColor, ShowCost,
 * then Buy, with panels moved between a hidden and a visible x position.
 */
using UnityEngine;
using UnityEngine.UI;

//
// This is the class to manage barber scene
//

public class barberSceneScript : MonoBehaviour {

	public Text selector_text, txt_cost, txt_cost_title;
	public Image imgBubbles, imgHairs, imgFacialHairs, imgColors, imgCost, img_flirt_S_F;
	/// <summary>
	/// whatHairType is 1 for hairs and 2 for facial hairs. whatHair is the 1-based style number
	/// chosen in ShowColors.
	/// </summary>
	private int whatHairType, whatHair, hairColor;
    // For save original character elements
    private int eredetiHair, eredetiHairColor, eredetiFacialHair, eredetiFacialHairColor, eredetiEyeBrowColor, hairCost, flirtLevel = 17;
	/// <summary>
	/// Panels are placed at x = kintX when hidden and at x = bentX when shown.
	/// </summary>
	private int kintX = -1600, bentX = -30;
	/// <summary>
	/// Prices are indexed by style number minus one, so hair 3 costs hairCosts[2] = 5. Each cost
	/// array goes to mainSceneScript.set together with its enabled array of the same length (10 and
	/// 6).
	/// </summary>
	private int[] hairCosts = new int[]{2, 4, 5, 8, 10, 10, 12, 12, 15, 20};
	private int[] hairEnabled = new int[]{1, 1, 1, 5, 8, 16, 19, 23, 27, 32};
	private int[] facialhairCosts = new int[]{2, 5, 7, 6, 8, 10};
	private int[] facialhairEnabled = new int[]{1, 3, 10, 14, 26, 35};

	// Use this for initialization
	void Start () {
		selector_text.text = string.Empty;
		// Play barber animation
		GetComponent<Animation> ().Play("barber_start");

        // Save players original hair
        eredetiHair = mainSceneScript.hair;
		eredetiHairColor = mainSceneScript.hairColor;
		eredetiFacialHair = mainSceneScript.facialHair;
		eredetiFacialHairColor = mainSceneScript.facialHairColor;
		eredetiEyeBrowColor = mainSceneScript.eyeBrowColor;

		// Set costs
		setCosts ();

        loadCharacter.LoadFullCharacter ();
        // A value of 1 plays the intro dialog instead of showing the bubbles and stores 0, so the
        // dialog plays only once. flirtSuccess later stores 2.
        if(mainSceneScript.isBarberFirstStart == 1) {
            // Play the first time dialog
            dialogScript.playFirst("barber");
            mainSceneScript.isBarberFirstStart = 0;
            PlayerPrefs.SetInt("isBarberFirstStart", mainSceneScript.isBarberFirstStart);
        }
        else {
            showBubbles();
        }
    }
	
	// Update is called once per frame
	void Update () {}

	/// 
	/// <summary>Set hair costs</summary>
	/// 
	private void setCosts() {
		// Refreshes the price labels, buttons and images named by these strings. It runs again
		// after each purchase and each flirt success.
		mainSceneScript.set(hairCosts, hairEnabled, "txt_haircost", "btn_hair", "img_haircost");
		mainSceneScript.set(facialhairCosts, facialhairEnabled, "txt_facialhaircost", "btn_facialhair", "img_facialhaircost");
	}

	/// 
	/// <summary>Show selector</summary>
	/// <param name="hair">1 = hairs, 2 = facial hairs</param>
	/// 
	public void SelectorIn(int hair) {
		GetComponent<Animation> ().Play ("selectorin");
		whatHairType = hair;
		// Play animations
		if (whatHairType == 1) {
			selector_text.text = "HAIRS";
			imgHairs.transform.localPosition = new Vector2 (bentX, 30);
			imgFacialHairs.transform.localPosition = new Vector2 (kintX, -50);
		} else {
			selector_text.text = "FACIAL HAIRS";
			imgFacialHairs.transform.localPosition = new Vector2 (bentX, 30);
			imgHairs.transform.localPosition = new Vector2 (kintX, -50);
		}
		hideBubbles ();
	}

	/// 
	/// <summary>Hide selector</summary>
	/// 
	public void SelectorOut() {
        // Restore all original character parameters
        mainSceneScript.hair = eredetiHair;
		mainSceneScript.hairColor = eredetiHairColor;
		mainSceneScript.facialHair = eredetiFacialHair;
		mainSceneScript.facialHairColor = eredetiFacialHairColor;
		mainSceneScript.eyeBrowColor = eredetiEyeBrowColor;
        loadCharacter.LoadFullCharacter ();

		hideSelectors ();
		showBubbles ();
		// Play animations
		GetComponent<Animation> ().Play ("selectorout");
	}

	/// 
	/// <summary>Back to selected hair (from colors)</summary>
	/// 
	public void BackHair() {
		// Steps back from the colour panel, leaving the previewed style in mainSceneScript so the
		// model still shows it.
		hideSelectors ();
		if (whatHairType == 1) {
			selector_text.text = "HAIRS";
			imgHairs.transform.localPosition = new Vector2 (bentX, 30);
			imgFacialHairs.transform.localPosition = new Vector2 (kintX, -50);
		} else {
			selector_text.text = "FACIAL HAIRS";
			imgFacialHairs.transform.localPosition = new Vector2 (bentX, 30);
			imgHairs.transform.localPosition = new Vector2 (kintX, -50);
		}
	}

	/// 
	/// <summary>Back to color (from cost)</summary>
	/// 
	public void BackColor() {
		ShowColors (whatHair);
	}

	/// 
	/// <summary>Show color selector</summary>
	/// <param name="hairNumber">Hair number</param>
	/// 
	public void ShowColors(int hairNumber) {
		// Stores the style for the later price lookup and previews it on the character before a
		// colour is chosen.
		whatHair = hairNumber;

		switch(whatHairType) {
		case 1:
			mainSceneScript.hair = whatHair;
			break;
		case 2:
			mainSceneScript.facialHair = whatHair;
			break;
		}

		// Hide selectors and play animation
		hideSelectors ();
		selector_text.text = "SELECT COLOR";
		imgColors.transform.localPosition = new Vector2 (bentX, 30);
		loadCharacter.LoadFullCharacter ();
	}

	/// 
	/// <summary>Select hair color</summary>
	/// <param name="colorNumber"></param>
	/// 
	public void SelectColor(int colorNumber) {
		hairColor = colorNumber;

		switch(whatHairType) {
		case 1:
			mainSceneScript.hairColor = hairColor;
			// A hair colour also sets the eyebrow colour, so the two are restored and saved
			// together.
			mainSceneScript.eyeBrowColor = hairColor;
			break;
		case 2:
			mainSceneScript.facialHairColor = hairColor;
			break;
		}
        loadCharacter.LoadFullCharacter();
    }

	/// 
	/// <summary>Ok button click, ---> to buy</summary>
	/// 
	public void okColor() {
		ShowCost ();
	}

	/// 
	/// <summary>Show cost selector</summary>
	/// 
	public void ShowCost() {
		// Hide selectors and play animation
		hideSelectors ();
		switch(whatHairType) {
		case 1:
			// Style numbers start at 1; for example, facial hair 2 gives facialhairCosts[1] = 5,
			// shown as "5$". A whatHair of 0 or past the array length throws
			// IndexOutOfRangeException.
			hairCost = hairCosts [whatHair - 1];
			txt_cost.text = hairCost.ToString () + "$";
			txt_cost_title.text = "HAIR COST";
			break;
		case 2:
			hairCost = facialhairCosts [whatHair - 1];
			txt_cost.text = hairCost.ToString () + "$";
			txt_cost_title.text = "FACIAL HAIR COST";
			break;
		}
		// The cost panel is shown at x = -30, the same position as bentX.
		imgCost.transform.localPosition = new Vector2 (-30, 30);
	}

	/// 
	/// <summary>Hide selectors and play animation</summary>
	/// 
	public void hideSelectors() {
		imgColors.transform.localPosition = new Vector2 (kintX, 30);
		imgHairs.transform.localPosition = new Vector2 (kintX, 30);
		imgFacialHairs.transform.localPosition = new Vector2 (kintX, 30);
		imgCost.transform.localPosition = new Vector2 (kintX, 30);
	}

	/// 
	/// <summary>Buy selected hair</summary>
	/// 
	public void Buy() {
		// Remove money
		HUDScript.loadHUDDatasMoney (mainSceneScript.money, mainSceneScript.money - hairCost);

        // The HUD has already received the current money and the money minus hairCost. The new
        // look is then saved according to its type.
        switch (whatHairType) {
		case 1:
			saveHairBarber ();
			break;
		case 2:
			saveFacialHairBarber ();
			break;
		}
		setCosts ();
	}

	/// 
	/// <summary>Save selected hair</summary>
	/// 
	public void saveHairBarber() {
		// Updating the copies before SelectorOut makes its restore step keep the purchased hair
		// instead of reverting it.
		eredetiHair = mainSceneScript.hair;
		eredetiHairColor = mainSceneScript.hairColor;
		eredetiEyeBrowColor = mainSceneScript.eyeBrowColor;

		// Save the new prefs
		PlayerPrefs.SetInt ("hair", mainSceneScript.hair);
		PlayerPrefs.SetInt ("hairColor", mainSceneScript.hairColor);
		PlayerPrefs.SetInt ("eyeBrowColor", mainSceneScript.eyeBrowColor);
		SelectorOut ();
	}

	/// 
	/// <summary>Save selected facial hair</summary>
	/// 
	public void saveFacialHairBarber() {
		eredetiFacialHair = mainSceneScript.facialHair;
		eredetiFacialHairColor = mainSceneScript.facialHairColor;

		// Save the new prefs
		PlayerPrefs.SetInt ("facialHair", mainSceneScript.facialHair);
		PlayerPrefs.SetInt ("facialHairColor", mainSceneScript.facialHairColor);
		SelectorOut ();
	}

	/// 
	/// <summary>Go out</summary>
	/// 
	public void exitClick() {
		// Leaving for cityScene is allowed only while all three HUD checks pass.
		if (HUDScript.isEnergyOk && HUDScript.isMoneyOk && HUDScript.isXPOk) {
            start_end.Ending("cityScene");
		}
	}

	/// 
	/// <summary>Show buubles</summary>
	/// 
	private void showBubbles() {
		// The bubbles are shown at y = -280 and hidden by hideBubbles at y = 800.
		imgBubbles.transform.localPosition = new Vector2 (230, -280);
	}

	/// 
	/// <summary>Hide buubles</summary>
	/// 
	private void hideBubbles() {
		imgBubbles.transform.localPosition = new Vector2 (230, 800);
	}

	/// 
	/// <summary>Zoom in</summary>
	/// 
	private void zoomIn() {
		// zoomIn plays the barber_zoomIn clip forward at normal speed from its start.
		GetComponent<Animation> ()["barber_zoomIn"].speed = 1.0F;
		GetComponent<Animation>()["barber_zoomIn"].normalizedTime = 0f;
		GetComponent<Animation> ().Play ("barber_zoomIn");
	}

	/// 
	/// <summary>Zoom out</summary>
	/// 
	private void zoomOut() {
		// A negative speed from normalizedTime 1 plays the same clip backward, twice as fast as
		// zoomIn.
		GetComponent<Animation> ()["barber_zoomIn"].speed = -2F;
		GetComponent<Animation> ()["barber_zoomIn"].normalizedTime = 1f;
		GetComponent<Animation> ().Play ("barber_zoomIn");
	}

	/// 
	/// <summary>Set Srac character skin and show dialog</summary>
	/// 
	public void setSracSkin() {
		dialogScript.setSkin ("srac");
	}

	/// 
	/// <summary>Set Csaj character skin and show dialog</summary>
	/// 
	public void setCsajSkin() {
		dialogScript.setSkin ("csaj");
	}

	/// 
	/// <summary>Set First character skin and show dialog</summary>
	/// 
	public void setFirstSkin() {
        dialogScript.setSkin("first");
	}

	/// 
	/// <summary>Start the flirt</summary>
	/// 
	public void flirt() {
		// For example, a level 17 character succeeds and a level 16 one fails.
		if (mainSceneScript.characterLevel >= flirtLevel) {
            dialogScript.playFlirtSucsess();
		} else {
            dialogScript.playFlirtFailed();
        }
	}

	/// 
	/// <summary>Flirt success and fail, 1st coment only</summary>
	/// 
	public void flirtFailed() {
		// Loads the failure graphic into img_flirt_S_F and shows it with the anim_success
		// animation.
		loadCharacter.imageChange ("img_flirt_S_F", "gfx/flirt_failed", new Color (1.0f, 1.0f, 1.0f));
		img_flirt_S_F.GetComponent<Animation> ().Play ("anim_success");
	}
	public void flirtSuccess() {
		// A value of 2 means the reward was already given, so later successes only show the
		// graphic. The first success stores 2, unlocks the achievement and passes money plus 100
		// to the HUD.
		if (mainSceneScript.isBarberFirstStart == 2) {
			loadCharacter.imageChange ("img_flirt_S_F", "gfx/flirt_success", new Color (1.0f, 1.0f, 1.0f));
			img_flirt_S_F.GetComponent<Animation> ().Play ("anim_success");
		} else {
			mainSceneScript.isBarberFirstStart = 2;
			PlayerPrefs.SetInt ("isBarberFirstStart", mainSceneScript.isBarberFirstStart);
			loadCharacter.imageChange ("img_flirt_S_F", "gfx/flirt_success", new Color (1.0f, 1.0f, 1.0f));
			img_flirt_S_F.GetComponent<Animation> ().Play ("anim_success");
			// Unlock Google Play Achievement
			citySceneScript.UnlockAchievementGoogle ("YOUR_ACHIEVEMENT_ID");
			// 100 $ bonus
			HUDScript.loadHUDDatasMoney (mainSceneScript.money, mainSceneScript.money + 100);
		}
		// Prices are refreshed because the money may have changed.
		setCosts ();
	}
}
