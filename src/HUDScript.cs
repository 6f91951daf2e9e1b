/*
 * Mirrors the level, money, XP, energy and nutrition values held in mainSceneScript on the HUD.
 * Start copies the inspector references into static fields and fills the HUD via loadHUDDatas, so
 * other scripts can call the static methods after that. The money, XP and energy setters save a
 * new value, record where the display starts and clear an Ok flag. FixedUpdate then steps the
 * shown number one unit per call toward the saved value and sets the flag again when it gets
 * there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUDScript : MonoBehaviour {


	/// <summary>
	/// Inspector-assigned references; Start copies each one into the matching static field below so
	/// the static methods can reach the HUD.
	/// </summary>
	public Image img_HUD_puplic;
	public Text txt_lvl_puplic;
	public Text txt_money_puplic;
	public Text txt_xp_puplic;
	public Text txt_energy_puplic;
	public Image img_nutrition_puplic;
	public Text txt_nutrition_puplic;


	public static Image img_HUD;
	public static Text txt_lvl;
	public static Text txt_money;
	public static Text txt_xp;
	public static Text txt_energy;
	public static Image img_nutrition;
	public static Text txt_nutrition;

	/// <summary>
	/// Total XP at which the next level begins, summed by XPCounter and shown after the slash in
	/// the XP text.
	/// </summary>
	private static int xpMax;
	/// <summary>
	/// Value a running count starts from; the seged field holds the steps taken so far, and the
	/// shown number is their sum. The energy and XP pairs work the same way.
	/// </summary>
	public static float eredetiMoney;
	private static float segedMoney;

	public static float eredetiEnergy;
	private static float segedEnergy;

	public static float eredetiXP;
	private static float segedXP;

	/// <summary>
	/// These flags are false while a count is running. The loadHUDDatas setters clear them,
	/// FixedUpdate sets them back, and workScript.exitClick waits for all three.
	/// </summary>
	public static bool isMoneyOk=true;
	public static bool isEnergyOk=true;
	public static bool isXPOk=true;

	// Use this for initialization
	void Start () {
		img_HUD = img_HUD_puplic;

		img_HUD.transform.localPosition = new Vector2 (-10,500);

		txt_lvl = txt_lvl_puplic;
		txt_money = txt_money_puplic;
		txt_xp = txt_xp_puplic;
		txt_energy = txt_energy_puplic;

		img_nutrition = img_nutrition_puplic;
		// Alpha 0 hides the nutrition badge and its text until loadHUDDatas finds nutrition above
		// zero.
		img_nutrition.color = new Color (255f/255f, 206f/255f, 0f/255f, 0f/255f);

		txt_nutrition = txt_nutrition_puplic;
		txt_nutrition.color = new Color (0f, 0f, 0f, 0f);

		loadHUDDatas ();
	}

	// Update is called once per frame
	void FixedUpdate () {

		//fading MONEY
		if (!isMoneyOk) {
			// Counts one unit per fixed step. For example, from 100 toward 105 the text shows 101
			// to 104; the sum then reaches 104 = 105 - 1, so the exact 105 is written and the pair
			// is reset.
			if (eredetiMoney < mainSceneScript.money) {
				segedMoney++;
				txt_money.text = Mathf.Round(eredetiMoney + segedMoney) + "$";
				if (eredetiMoney + segedMoney >= mainSceneScript.money-1) {
					isMoneyOk = true;
					eredetiMoney = 0;
					segedMoney = 0;
					txt_money.text = mainSceneScript.money + "$";
				}
			} else if (eredetiMoney > mainSceneScript.money) {
				segedMoney--;
				txt_money.text = Mathf.Round(eredetiMoney + segedMoney) + "$";
				if (eredetiMoney + segedMoney <= mainSceneScript.money-1) {
					isMoneyOk = true;
					eredetiMoney = 0;
					segedMoney = 0;
					txt_money.text = mainSceneScript.money + "$";
				}
			} 
		}

		//fading ENERGY
		if (!isEnergyOk) {
			if (eredetiEnergy < mainSceneScript.energy) {
				segedEnergy++;
				txt_energy.text = Mathf.Round(eredetiEnergy + segedEnergy) + "%";
				if (eredetiEnergy + segedEnergy >= mainSceneScript.energy -1) {
					isEnergyOk = true;
					eredetiEnergy = 0;
					segedEnergy = 0;
					txt_energy.text = mainSceneScript.energy + "%";
				}
			} else if (eredetiEnergy > mainSceneScript.energy) {
				segedEnergy--;
				txt_energy.text = Mathf.Round(eredetiEnergy + segedEnergy) + "%";
				if (eredetiEnergy + segedEnergy <= mainSceneScript.energy -1) {
					isEnergyOk = true;
					eredetiEnergy = 0;
					segedEnergy = 0;
					txt_energy.text = mainSceneScript.energy + "%";
				}
			} 
		}

		//fading XP
		if (!isXPOk && eredetiXP < mainSceneScript.xp) {

			// XP only counts upward. When the count ends, the level is recomputed, and a raised
			// level is saved and flagged for trainingEndScript just as in loadHUDDatas.
			segedXP++;
			txt_xp.text = Mathf.Round(eredetiXP + segedXP) + "/" + xpMax;
			if (eredetiXP + segedXP >= mainSceneScript.xp - 1) {
				isXPOk = true;
				XPCounter();
				if (mainSceneScript.characterLevel < LVLCounter ()) {
					mainSceneScript.characterLevel = LVLCounter ();
					PlayerPrefs.SetInt ("characterLevel", mainSceneScript.characterLevel);
					XPCounter ();
					trainingEndScript.levelUp = true;
				}
				mainSceneScript.characterLevel = LVLCounter ();
				eredetiXP = 0;
				segedXP = 0;
				txt_xp.text = mainSceneScript.xp + "/" + xpMax;
			}
		} 
	}

	//Level counter

	private static void XPCounter(){
		// Sums 2i²+40 for i from 1 to the current level. For example, level 2 gives 42 + 48 = 90,
		// the total XP at which level 3 begins.
		xpMax = 0;
		for(int i = 1; i<=LVLCounter();i++){
			xpMax += 2 * (i*i) +(5*8);
		}
	}

	public static int LVLCounter(){

		float segedXP = mainSceneScript.xp;
		int y = 1;
		int szint = 0;

		// Subtracts each level's cost while the remainder is not negative, counting the passes.
		// For example, 0 to 41 XP gives level 1, while 42 leaves exactly 0, so one more pass gives
		// level 2.
		while (segedXP >= 0) {
			segedXP = segedXP - (2 * (y*y) + (5*8));
			y++;
			szint++;
		}

		return szint;

	}

	/// <summary>
	/// Start must have filled the static UI fields before this runs. The money text is skipped
	/// while a money count runs so the count is not overwritten.
	/// </summary>
	public static void loadHUDDatas(){

		//level

		XPCounter ();
		if (mainSceneScript.characterLevel < LVLCounter ()) {
			mainSceneScript.characterLevel = LVLCounter ();
			PlayerPrefs.SetInt ("characterLevel", mainSceneScript.characterLevel);
			XPCounter ();
			trainingEndScript.levelUp = true;
			Debug.Log ("LEVEL UP!!!");
		}
		mainSceneScript.characterLevel = LVLCounter ();
		txt_lvl.text = "LEVEL" +mainSceneScript.characterLevel.ToString();

		//money

		if (isMoneyOk) {
			txt_money.text = mainSceneScript.money.ToString () + "$";
		}


		//xp
		txt_xp.text = mainSceneScript.xp.ToString () + "/" + xpMax;


		//energy
		txt_energy.text = mainSceneScript.energy.ToString () + "%";

		//nutrition

		if (mainSceneScript.nutrition > 0) {

			img_nutrition.color = new Color (255f/255f, 206f/255f, 0f/255f, 1f);
			txt_nutrition.color = new Color (0f/255f, 0f/255f, 0f/255f, 1f);

			txt_nutrition.text = mainSceneScript.nutrition_quantity.ToString () + "X";
		}



	}

	/// <summary>
	/// Starts an XP count from neweredetiXP up to newXP, saving newXP and posting it to the
	/// leaderboard. Equal values change nothing.
	/// </summary>
	public static void loadHUDDatasXP(int neweredetiXP,int newXP){
		if (neweredetiXP != newXP) {
			eredetiXP = neweredetiXP;
			segedXP = 0;
			mainSceneScript.xp = newXP;
			PlayerPrefs.SetInt ("xp", mainSceneScript.xp);
			isXPOk = false;

			citySceneScript.setXPGoogle ("LEADERBOARD_ID_PLACEHOLDER");

		}
	}

	public static void loadHUDDatasMoney(int neweredetiMoney,int newMoney){
		if (neweredetiMoney != newMoney) {
			eredetiMoney = neweredetiMoney;
			segedMoney = 0;
			mainSceneScript.money = newMoney;
			PlayerPrefs.SetInt ("money", mainSceneScript.money);
			isMoneyOk = false;
		}
	}

	public static void loadHUDDatasEnergy(int neweredetiEnergy,int newEnergy){

		// Clamps energy to 0–100 before comparing, so a request for 130 is saved and counted to as
		// 100.
		if (newEnergy > 100) {
			newEnergy = 100;
		}

		if (newEnergy < 0) {
			newEnergy = 0;
		}

		if (neweredetiEnergy != newEnergy) {
			eredetiEnergy = neweredetiEnergy;
			segedEnergy = 0;
			mainSceneScript.energy = newEnergy;
			if (mainSceneScript.energy > 100) {
				mainSceneScript.energy = 100;
			}
			PlayerPrefs.SetInt ("energy", mainSceneScript.energy);
			isEnergyOk = false;
		}
	}


}
