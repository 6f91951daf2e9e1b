/*
 * Drives a character creation screen. Start resets the shared static state in mainSceneScript to
 * starting values. Each public next/prev method steps one appearance index through its range with
 * wraparound, then repositions the preview image, refreshes the labels and calls
 * loadCharacter.LoadFullCharacter to redraw. All choices live in mainSceneScript statics rather
 * than in this component. Save writes those choices, plus fixed starting stats and flags, to
 * PlayerPrefs, schedules a free gift timer, reloads the character and leaves for cityScene.
 */
using UnityEngine;
using UnityEngine.UI;



public class characterCreatorScript : MonoBehaviour {
    
    /// <summary>
    /// Preview image that setcharacterPos moves and scales; it must be assigned before Start runs,
    /// because Start calls setcharacterPos.
    /// </summary>
    public Image img_karakter;

    /// <summary>
    /// Labels for the current indexes are rewritten by setText, while DebugText instead receives
    /// the stage digits written during Save.
    /// </summary>
    public Text txt_skinColor, txt_eye, txt_eyebrows, txt_nose, txt_hair, txt_hairColor, DebugText;
    /// <summary>
    /// Chooses the starting money that Save writes: 600 with the bonus and 100 without, together
    /// with the matching isSignedIn flag of 1 or 0.
    /// </summary>
    public bool SignInBonus;

    /// <summary>
    /// Every entry into the screen resets the shared statics, so choices from an earlier visit are
    /// discarded. Indexes start at 1, and both hair and eyebrow color start at 2, which keeps the
    /// two colors equal as the hair color handlers move them together.
    /// </summary>
    private void Start()
    {
        mainSceneScript.characterLevel = 1;
        mainSceneScript.xp = 0;
        mainSceneScript.money = 100;
        mainSceneScript.energy = 100;

        mainSceneScript.handOpen = true;

        mainSceneScript.skinColor = 1;
        mainSceneScript.eye = 1;
        mainSceneScript.eyeBrow = 1;
        mainSceneScript.nose = 1;
        mainSceneScript.hair = 1;
        mainSceneScript.hairColor = 2;
        mainSceneScript.eyeBrowColor = 2;

        // The redraw runs after all indexes are set, so the preview shows the defaults.
        loadCharacter.LoadFullCharacter();
        setcharacterPos(1);
        setText();
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// View 1 shows the full figure at scale 1, and view 2 triples the scale and drops the image
    /// 1010 units lower. The negative x scale mirrors the image horizontally in both views. Any
    /// other value leaves the transform untouched.
    /// </summary>
    void setcharacterPos(int i)
    {
        if (i == 1)
        {
            img_karakter.transform.localPosition = new Vector2(-600f, 10);

            img_karakter.transform.localScale = new Vector2(-1f, 1f);
        }
        else if (i==2)
        {
            img_karakter.transform.localPosition = new Vector2(-600f, -1000);

            img_karakter.transform.localScale = new Vector2(-3f, 3f);
        }
    }

    /// <summary>
    /// Labels show the raw 1-based index, for example SKIN COLOR 3; eyebrow color has no label.
    /// </summary>
    void setText()
    {
        txt_skinColor.text = "SKIN COLOR " + mainSceneScript.skinColor.ToString();
        txt_eye.text = "EYE " + mainSceneScript.eye.ToString();
        txt_eyebrows.text = "EYEBROW " + mainSceneScript.eyeBrow.ToString();
        txt_nose.text = "NOSE " + mainSceneScript.nose.ToString();
        txt_hair.text = "HAIR " + mainSceneScript.hair.ToString();
        txt_hairColor.text = "HAIRCOLOR " + mainSceneScript.hairColor.ToString();
    }

    /// <summary>
    /// Skin color cycles from 1 to 6, so from 6 the next press gives 1. It is the only feature that
    /// keeps the full-figure view 1.
    /// </summary>
    public void nextSkinColor()
    {
        if (mainSceneScript.skinColor < 6)
        {
            mainSceneScript.skinColor += 1;
        }

        else
        {
            mainSceneScript.skinColor = 1;
        }

        setcharacterPos(1);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    /// <summary>
    /// Mirror of nextSkinColor: from 1 it wraps to 6.
    /// </summary>
    public void prevSkinColor()
    {
        if (mainSceneScript.skinColor > 1)
        {
            mainSceneScript.skinColor -= 1;
        }

        else
        {
            mainSceneScript.skinColor = 6;
        }
        setcharacterPos(1);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    /// <summary>
    /// Eye, eyebrow and nose each cycle from 1 to 4 and hair from 1 to 3, with the same wraparound.
    /// All of them switch to the enlarged view 2.
    /// </summary>
    public void nextEye()
    {
        if (mainSceneScript.eye < 4)
        {
            mainSceneScript.eye += 1;
        }

        else
        {
            mainSceneScript.eye = 1;
        }

        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    public void prevEye()
    {
        if (mainSceneScript.eye > 1)
        {
            mainSceneScript.eye -= 1;
        }

        else
        {
            mainSceneScript.eye = 4;
        }
        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    public void nextEyebrow()
    {
        if (mainSceneScript.eyeBrow < 4)
        {
            mainSceneScript.eyeBrow += 1;
        }

        else
        {
            mainSceneScript.eyeBrow = 1;
        }

        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    public void prevEyebrow()
    {
        if (mainSceneScript.eyeBrow > 1)
        {
            mainSceneScript.eyeBrow -= 1;
        }

        else
        {
            mainSceneScript.eyeBrow = 4;
        }
        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    public void nextNose()
    {
        if (mainSceneScript.nose < 4)
        {
            mainSceneScript.nose += 1;
        }

        else
        {
            mainSceneScript.nose = 1;
        }

        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    public void prevNose()
    {
        if (mainSceneScript.nose > 1)
        {
            mainSceneScript.nose -= 1;
        }

        else
        {
            mainSceneScript.nose = 4;
        }
        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    public void nextHair()
    {
        if (mainSceneScript.hair < 3)
        {
            mainSceneScript.hair += 1;
        }

        else
        {
            mainSceneScript.hair = 1;
        }

        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    public void prevHair()
    {
        if (mainSceneScript.hair > 1)
        {
            mainSceneScript.hair -= 1;
        }

        else
        {
            mainSceneScript.hair = 3;
        }
        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    /// <summary>
    /// Eyebrow color is stepped along with hair color rather than set from it, so the two match
    /// only if they started equal, as Start ensures. For example, at 5 both become 6, and at 8 the
    /// next press sets both to 1. Facial hair color is then copied from hair color.
    /// </summary>
    public void nextHairColor()
    {
        if (mainSceneScript.hairColor < 8)
        {
            mainSceneScript.hairColor += 1;
            mainSceneScript.eyeBrowColor += 1;
        }

        else
        {
            mainSceneScript.hairColor = 1;
            mainSceneScript.eyeBrowColor = 1;
        }

        mainSceneScript.facialHairColor = mainSceneScript.hairColor;
        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    /// <summary>
    /// From 1, both colors wrap to 8.
    /// </summary>
    public void prevHairColor()
    {
        if (mainSceneScript.hairColor > 1)
        {
            mainSceneScript.hairColor -= 1;
            mainSceneScript.eyeBrowColor -= 1;
        }

        else
        {
            mainSceneScript.hairColor = 8;
            mainSceneScript.eyeBrowColor = 8;
        }
        mainSceneScript.facialHairColor = mainSceneScript.hairColor;
        setcharacterPos(2);
        setText();
        loadCharacter.LoadFullCharacter();
    }

    /// <summary>
    /// Level, energy and money are written as fixed starting values rather than read from the
    /// statics, while the appearance keys copy the current statics. Stage digits 1 to 6 go to
    /// DebugText, so the digit left on screen marks how far the call got.
    /// </summary>
    public void Save()
    {
        DebugText.text = "1";
        PlayerPrefs.SetInt("sound", 1);
        DebugText.text = "2";

        PlayerPrefs.SetInt("isCreated", 1);

        PlayerPrefs.SetInt("characterLevel", 1);
        PlayerPrefs.SetInt("energy", 100);

        if (SignInBonus == true)
        {
            PlayerPrefs.SetInt("money", 600);
            PlayerPrefs.SetInt("isSignedIn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("money", 100);
            PlayerPrefs.SetInt("isSignedIn", 0);
        }

        // PlayerPrefs stores no DateTime or long, so the value is saved as the decimal string of
        // DateTime.ToBinary. Reading it back needs long.Parse followed by DateTime.FromBinary.
        PlayerPrefs.SetString("timeRemaining", mainSceneScript.timeRemaining.ToBinary().ToString());
        PlayerPrefs.SetInt("isWorking", 0);
        PlayerPrefs.SetInt("isSleeping", 0);

        PlayerPrefs.SetInt("skinColor", mainSceneScript.skinColor);
        PlayerPrefs.SetInt("hair", mainSceneScript.hair);
        PlayerPrefs.SetInt("hairColor", mainSceneScript.hairColor);
        // This screen does not set facialHair, top, pants, shoe or their colors, so whatever
        // values the statics already hold are saved.
        PlayerPrefs.SetInt("facialHair", mainSceneScript.facialHair);
        PlayerPrefs.SetInt("facialHairColor", mainSceneScript.facialHairColor);
        PlayerPrefs.SetInt("eyeBrow", mainSceneScript.eyeBrow);
        PlayerPrefs.SetInt("eyeBrowColor", mainSceneScript.eyeBrowColor);
        PlayerPrefs.SetInt("eye", mainSceneScript.eye);
        PlayerPrefs.SetInt("nose", mainSceneScript.nose);

        // All tattoo slots start empty, and every first-start flag below is set to 1.
        PlayerPrefs.SetInt("bodyTatto", 0);
        PlayerPrefs.SetInt("upperLeftArmTatto", 0);
        PlayerPrefs.SetInt("lowerLeftArmTatto", 0);
        PlayerPrefs.SetInt("upperRightArmTatto", 0);
        PlayerPrefs.SetInt("lowerRightArmTatto", 0);
        PlayerPrefs.SetInt("upperLeftLegTatto", 0);
        PlayerPrefs.SetInt("lowerLeftLegTatto", 0);
        PlayerPrefs.SetInt("upperRightLegTatto", 0);
        PlayerPrefs.SetInt("lowerRightLegTatto", 0);

        PlayerPrefs.SetInt("isFirstStart", 1);
        PlayerPrefs.SetInt("isBarberFirstStart", 1);
        PlayerPrefs.SetInt("isRestaurantFirstStart", 1);
        PlayerPrefs.SetInt("isNutritionFirstStart", 1);
        PlayerPrefs.SetInt("isTattooFirstStart", 1);
        PlayerPrefs.SetInt("isWorkFirstStart", 1);
        PlayerPrefs.SetInt("isReceptionFirstStart", 1);

        PlayerPrefs.SetInt("top", mainSceneScript.top);
        PlayerPrefs.SetInt("topColor", mainSceneScript.topColor);

        PlayerPrefs.SetInt("pants", mainSceneScript.pants);
        PlayerPrefs.SetInt("pantsColor", mainSceneScript.pantsColor);

        PlayerPrefs.SetInt("shoe", mainSceneScript.shoe);
        PlayerPrefs.SetInt("shoeColor", mainSceneScript.shoeColor);

        PlayerPrefs.SetInt("firstTraingGoogle", mainSceneScript.firstTraingGoogle);

        DebugText.text = "3";
        sendNotificationFreeGift();
        DebugText.text = "4";
        // These steps run only after every key is written, and the call ends with the switch to
        // cityScene.
        mainSceneScript.loadCharacter();

        DebugText.text = "5";
        start_end.Ending("cityScene");
        DebugText.text = "6";
    }
    
    void sendNotificationFreeGift()
    {
        // The stored time and the notification delay both use 30 minutes from now, so they fall
        // due together. Now is local time.
        mainSceneScript.timeRemainingFreeGift = System.DateTime.Now.AddMinutes(30);
        PlayerPrefs.SetString("timeRemainingFreeGift", mainSceneScript.timeRemainingFreeGift.ToBinary().ToString());
        Notification.instance.ScheduleCustom("FREE GIFT", "COLLECT IN IRON MUSCLE 2!", System.TimeSpan.FromMinutes(30f));
    }
}
