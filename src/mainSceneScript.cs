/*
 * Holds shared player state as static fields: level, xp, money, energy, every look and tattoo
 * index, first-visit flags and timers. LoadMusic stops the object named music1 and then has
 * loadCharacter copy saved values from PlayerPrefs over the field defaults, but only when
 * isCreated was saved as 1. set refreshes a row of shop buttons against current money and level.
 * setDifficulty derives a difficulty value from the level.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Facebook.Unity;
using Firebase.Auth;

public class mainSceneScript : MonoBehaviour {

	public static int sound = 1; //0-off 1-on
    //main scene
    public static int characterLevel = 1;
    public static int money = 100;
    public static int energy = 100;

    public static int xp=0;

    //looks
    //body
    public static int skinColor = 1;
    //HAIR
    public static int hair = 1;
    public static int hairColor = 1;
    public static int facialHair = 1;
    public static int facialHairColor = 1;
    public static int eyeBrow = 1;
    public static int eyeBrowColor = 1;
    
    public static int eye = 1;
    public static int nose = 1;

    //DRESS
    public static int top = 1;
    public static int topColor = 1;
    public static int pants = 1;
    public static int pantsColor = 7;
    public static int shoe = 1;
    public static int shoeColor = 1;

    /// <summary>
    /// Tattoo slots default to 0, which loadCharacter.LoadCharacter treats as no tattoo in that
    /// slot.
    /// </summary>
    public static int bodyTatto = 0;
    public static int upperLeftArmTatto = 0;
    public static int lowerLeftArmTatto = 0;
    public static int upperRightArmTatto = 0;
    public static int lowerRightArmTatto = 0;
    public static int upperLeftLegTatto = 0;
    public static int lowerLeftLegTatto = 0;
    public static int upperRightLegTatto = 0;
    public static int lowerRightLegTatto = 0;

    
    /// <summary>
    /// A saved value of 1 marks a stored character. Any other value, including the 0 that
    /// PlayerPrefs returns for a missing key, makes loadCharacter keep the declared defaults.
    /// </summary>
    public static int isCreated;

	// Use this for initialization
	void Start () 
	{
        Debug.Log("MAINSTART");
	}

	public static void LoadMusic() 
	{ 
		
		// GameMusic is kept as a static so Update can pass it to DontDestroyOnLoad. If no object
		// named music1 is active, Find returns null and the Stop call throws; the catch only logs,
		// and loading goes on.
		GameMusic = GameObject.Find("music1");
		try 
		{
            GameMusic.GetComponent<AudioSource>().Stop();
        } 
		catch 
		{
            Debug.Log("NINCS ZENE!"); 	
		}
		loadCharacter();
	}

	public static GameObject GameMusic;
	public static GameObject target;
	public static Image img;
	public static Text txt;
    

	public static Button btn;
	// Update is called once per frame
	void Update () 
	{
		// Marks the music object to persist across scene loads; the call is repeated on every
		// frame rather than made once.
		DontDestroyOnLoad(GameMusic);
	}

    public static float difficulty = 0.005f;

    public static int workingMoneyPlus;

    public static int isWorking;

    public static bool googlePlayTry;
    public static bool googlePlayIn;

    public static void loadCharacter()
    {
        // PlayerPrefs.GetInt returns 0 for an absent key, so a first run without the flag skips
        // the whole block.
        isCreated = PlayerPrefs.GetInt("isCreated");
        if (isCreated == 1)
        {
            Debug.Log("LOADCHARACTER");
            sound = PlayerPrefs.GetInt("sound");
            characterLevel = PlayerPrefs.GetInt("characterLevel");
            xp = PlayerPrefs.GetInt("xp");
            money = PlayerPrefs.GetInt("money");
            energy = PlayerPrefs.GetInt("energy");
            skinColor = PlayerPrefs.GetInt("skinColor");
            hair = PlayerPrefs.GetInt("hair");
            hairColor = PlayerPrefs.GetInt("hairColor");
            facialHair = PlayerPrefs.GetInt("facialHair");
            facialHairColor = PlayerPrefs.GetInt("facialHairColor");
            eyeBrow = PlayerPrefs.GetInt("eyeBrow");
            eyeBrowColor = PlayerPrefs.GetInt("eyeBrowColor");
            eye = PlayerPrefs.GetInt("eye");
            nose = PlayerPrefs.GetInt("nose");
            top = PlayerPrefs.GetInt("top");
            topColor = PlayerPrefs.GetInt("topColor");
            pants = PlayerPrefs.GetInt("pants");
            pantsColor = PlayerPrefs.GetInt("pantsColor");
            shoe = PlayerPrefs.GetInt("shoe");
            shoeColor = PlayerPrefs.GetInt("shoeColor");
            bodyTatto = PlayerPrefs.GetInt("bodyTatto");
            upperLeftArmTatto = PlayerPrefs.GetInt("upperLeftArmTatto");
            lowerLeftArmTatto = PlayerPrefs.GetInt("lowerLeftArmTatto");
            upperRightArmTatto = PlayerPrefs.GetInt("upperRightArmTatto");
            lowerRightArmTatto = PlayerPrefs.GetInt("lowerRightArmTatto");
            upperLeftLegTatto = PlayerPrefs.GetInt("upperLeftLegTatto");
            lowerLeftLegTatto = PlayerPrefs.GetInt("lowerLeftLegTatto");
            upperRightLegTatto = PlayerPrefs.GetInt("upperRightLegTatto");
            lowerRightLegTatto = PlayerPrefs.GetInt("lowerRightLegTatto");
            sleepingEnergyPlus = PlayerPrefs.GetInt("sleepingEnergyPlus");
            workingMoneyPlus = PlayerPrefs.GetInt("workingMoneyPlus");
            nutrition = PlayerPrefs.GetInt("nutrition");
            nutrition_quantity = PlayerPrefs.GetInt("nutrition_quantity");

            isFirstStart = PlayerPrefs.GetInt("isFirstStart");
            isBarberFirstStart = PlayerPrefs.GetInt("isBarberFirstStart");
            isRestaurantFirstStart = PlayerPrefs.GetInt("isRestaurantFirstStart");
            isNutritionFirstStart = PlayerPrefs.GetInt("isNutritionFirstStart");
            isTattooFirstStart = PlayerPrefs.GetInt("isTattooFirstStart");
            isWorkFirstStart = PlayerPrefs.GetInt("isWorkFirstStart");
            isReceptionFirstStart = PlayerPrefs.GetInt("isReceptionFirstStart");
            isDressFirstStart = PlayerPrefs.GetInt("isDressFirstStart");

            isSignedIn = PlayerPrefs.GetInt("isSignedIn", 0);

            // The free-gift time is stored as text holding an Int64 and turned back into a
            // DateTime with DateTime.FromBinary. Convert.ToInt64 throws on text that is not a
            // number, so this key must already hold one whenever isCreated is 1.
            timeRemainingFreeGift = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("timeRemainingFreeGift")));
            
        }
    }

    public static int isBarberFirstStart;
    public static int isRestaurantFirstStart;
    public static int isNutritionFirstStart;
    public static int isTattooFirstStart;
    public static int isWorkFirstStart;
    public static int isReceptionFirstStart;
    public static int excercise;
    public static int times;

    /// <summary>
    /// Refreshes one shop row. For each index i it finds the text, button and image named by the
    /// matching prefix plus i+1, so costs[1] drives the objects ending in 2, and index 0 is not
    /// visited. An item is clickable and visible only when its cost is at most money and its
    /// required level in enableds is at most characterLevel. Otherwise the button is disabled and
    /// the image and price text become fully transparent. enableds must be at least as long as
    /// costs.
    /// </summary>
    public static void set(int[] costs, int[] enableds, string strtxt, string strbtn, string strimg)
    {
        for (int i = 1; i < costs.Length; i++)
        {
            target=GameObject.Find(strtxt + (i + 1));
            Debug.Log(strtxt + (i + 1));
            txt = target.GetComponent<Text>();
            txt.text=costs[i]+"$";
            target=GameObject.Find(strbtn + (i + 1));
            btn = target.GetComponent<Button>();
            target=GameObject.Find(strimg + (i + 1));
            img = target.GetComponent<Image>();

            if (costs[i] <= money)
            {
                if (enableds[i] <= characterLevel)
                {
                    btn.interactable = true;
                    img.color = new Color(1, 1, 1, 1);
                    txt.color = new Color(1, 1, 1, 1);
                }
                else
                {
                    btn.interactable = false;
                    img.color = new Color(1, 1, 1, 0);
                    txt.color = new Color(1, 1, 1, 0);
                }
            }
            else
            {
                btn.interactable = false;
                img.color = new Color(1, 1, 1, 0);
                txt.color = new Color(1, 1, 1, 0);
            }
        }
    }

    public static float percentUp = 0.08f;


    /// <summary>
    /// Starts from 0.006 and subtracts 0.0001 for every 1.7 levels, up to level 50. Level 17 gives
    /// 0.006 - 10 * 0.0001 = 0.005. Level 50 subtracts about 0.0029412, the same as the constant
    /// used above 50, so the value stops falling there. The result is also stored in the static
    /// difficulty field.
    /// </summary>
    public static float setDifficulty()
    {
        difficulty = 0.006f;
        if (characterLevel<=50)
        {
            difficulty = difficulty - ((characterLevel / 1.7f) * 0.0001f);
        }
        else
        {
            difficulty=difficulty - 0.0029411763f;
        }
        Debug.Log("DIF: " + difficulty);
        return difficulty;
    }

    public static int isFirstStart = 1;
    public static int isDressFirstStart = 1;

    public static int notificationID;

    public static DateTime timeRemaining;

    public static int sleepingEnergyPlus;
    public static int isSleeping;

    public static string cityDialog = string.Empty;

    /// <summary>
    /// Read by loadCharacter.LoadCharacter to choose open or closed hand sprites.
    /// </summary>
    public static bool handOpen = true;

    public static int nutrition;
    public static int nutrition_quantity;

    public static int isSignedIn;

    public static int firstTraingGoogle=1;

    public static int notificationIDFreeGift;
    public static DateTime timeRemainingFreeGift;
}
