/*
 * Dresses a character built from UI Image objects. LoadCharacter turns a level into one of five
 * body tiers, then calls imageChange once for each body part, hair piece, garment and tattoo slot,
 * passing a Resources sprite path and a tint. The tints come from three index-to-color tables,
 * loadSkinColor, loadHairColor and loadDressColor, and each table has a fallback. imageChange
 * finds each object by name in the loaded scene, so every part must exist and be active before a
 * call. LoadFullCharacter feeds the static look values held on mainSceneScript into LoadCharacter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadCharacter : MonoBehaviour {

	/// <summary>
	/// Scratch reference reused by imageChange; each call overwrites it, so it holds only the most
	/// recently changed Image and carries nothing between calls.
	/// </summary>
	private static Image img; 

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Scratch holder for the last object found by imageChange, overwritten on every call in the
    /// same way as img.
    /// </summary>
    private static GameObject target=null;

    /// <summary>
    /// Takes every look value as a separate int, in the same order LoadFullCharacter reads them
    /// from mainSceneScript, so adding a part means changing both calls together. imgNumber is
    /// appended only to the body and hair object names and to img_boxer; the shoe, other clothing
    /// and tattoo objects are found by fixed names whatever imgNumber holds.
    /// </summary>
    public static void LoadCharacter (int newLevel, int newSkinColor, int newHair, int newHairColor, int newFacialHair, int newFacialHairColor, int newNose, int newEyeBrow, int newEyeBrowColor, int newEye, int newTop, int newTopColor, int newPants, int newPantsColor, int newShoe, int newShoeColor, int newBTattoo, int newULArmTatto, int newLLArmTattoo, int newURArmTatto, int newLRArmTattoo, int newULLegTatto, int newLLLegTattoo, int newURLegTatto, int newLRLegTattoo,string imgNumber) {
        

        //character
        if (newLevel >= 0 && newLevel < 5)
        {
            // The raw level is collapsed into a tier from 1 to 5 that picks the body and top
            // sprite folders: 0-4 gives 1, 5-11 gives 2, 12-27 gives 3, 28-39 gives 4, and 40 or
            // more gives 5. For example, a level of 15 becomes 3, giving paths such as
            // character/body/3/upper arm left 3.
            newLevel = 1;
        }
        else if (newLevel >= 5 && newLevel < 12)
        {
            newLevel = 2;
        }
        else if (newLevel >= 12 && newLevel < 28)
        {
            newLevel = 3;
        }
        else if (newLevel >= 28 && newLevel < 40)
        {
            newLevel = 4;
        }
        else if (newLevel >= 40)
        {
            newLevel = 5;
        }

        //BODY
        imageChange("img_head" + imgNumber, "character/body/head/shapes/1", loadSkinColor(newSkinColor));
        // Head, ear, mouth, nose and every limb share one skin tint; each part calls loadSkinColor
        // again and gets the same Color for the same index.
        imageChange("img_ear" + imgNumber, "character/body/head/ear/ear", loadSkinColor(newSkinColor));
        imageChange("img_mouth" + imgNumber, "character/body/head/mouthes/1", loadSkinColor(newSkinColor));
        // Eyes take a plain white tint, so the sprite shows in its own colors instead of the skin
        // tone.
        imageChange("img_eye" + imgNumber, "character/body/head/eyes/" + newEye, new Color(1, 1, 1));
        imageChange("img_nose" + imgNumber, "character/body/head/noses/" + newNose, loadSkinColor(newSkinColor));
        // Limb and torso sprites come from the tier folder, and the tier number appears twice in
        // the path: once as the folder and once at the end of the file name.
        imageChange("img_upper_arm_left" + imgNumber, "character/body/" + newLevel + "/upper arm left " + newLevel, loadSkinColor(newSkinColor));
        imageChange("img_lower_arm_left" + imgNumber, "character/body/" + newLevel + "/lower arm left " + newLevel, loadSkinColor(newSkinColor));
        imageChange("img_upper_arm_right" + imgNumber, "character/body/" + newLevel + "/upper arm right " + newLevel, loadSkinColor(newSkinColor));
        imageChange("img_lower_arm_right" + imgNumber, "character/body/" + newLevel + "/lower arm right " + newLevel, loadSkinColor(newSkinColor));
        imageChange("img_body" + imgNumber, "character/body/" + newLevel + "/body " + newLevel, loadSkinColor(newSkinColor));
        imageChange("img_upper_leg_left" + imgNumber, "character/body/" + newLevel + "/upper leg left " + newLevel, loadSkinColor(newSkinColor));
        imageChange("img_lower_leg_left" + imgNumber, "character/body/" + newLevel + "/lower leg left " + newLevel, loadSkinColor(newSkinColor));
        imageChange("img_upper_leg_right" + imgNumber, "character/body/" + newLevel + "/upper leg right " + newLevel, loadSkinColor(newSkinColor));
        imageChange("img_lower_leg_right" + imgNumber, "character/body/" + newLevel + "/lower leg right " + newLevel, loadSkinColor(newSkinColor));
        // The shared handOpen flag on mainSceneScript picks between open and closed hand sprites;
        // both hands are set on every call, so they follow the flag's current value.
        if (mainSceneScript.handOpen)
        {
            imageChange("img_hand_right" + imgNumber, "character/body/common/hand left open", loadSkinColor(newSkinColor));
            imageChange("img_hand_left" + imgNumber, "character/body/common/hand right open", loadSkinColor(newSkinColor));
        }
        else
        {
            imageChange("img_hand_right" + imgNumber, "character/body/common/hand left closed", loadSkinColor(newSkinColor));
            imageChange("img_hand_left" + imgNumber, "character/body/common/hand right closed", loadSkinColor(newSkinColor));
        }
        // Feet use one common sprite pair whatever the tier.
        imageChange("img_right_feet" + imgNumber, "character/body/common/feet right", loadSkinColor(newSkinColor));
        imageChange("img_left_feet" + imgNumber, "character/body/common/feet left", loadSkinColor(newSkinColor));

        //HAIR
        imageChange("img_hair" + imgNumber, "character/body/head/hairs/" + newHair, loadHairColor(newHairColor));
        // Hair, facial hair and eyebrows each take their own color index through loadHairColor, so
        // their colors can differ from each other.
        imageChange("img_facialhair" + imgNumber, "character/body/head/facialhairs/" + newFacialHair, loadHairColor(newFacialHairColor));
        imageChange("img_eyebrow" + imgNumber, "character/body/head/eyebrows/" + newEyeBrow, loadHairColor(newEyeBrowColor));


        //DRESS
        //cipo
        imageChange("img_left_feet_clothes", "character/clothing/shoes/" + newShoe, loadDressColor(newShoeColor));
        // Both shoe objects load the same sprite path and color; only the object names differ.
        imageChange("img_right_feet_clothes", "character/clothing/shoes/" + newShoe, loadDressColor(newShoeColor));

        //nadrag
        imageChange("img_boxer" + imgNumber, "character/clothing/pants/"+newPants+"/boxer", loadDressColor(newPantsColor));
        // Pants sprites are chosen by style folder only and not per tier, unlike tops and limbs.
        imageChange("img_upper_leg_left_clothes", "character/clothing/pants/"+newPants+"/upper leg left", loadDressColor(newPantsColor));
        imageChange("img_upper_leg_right_clothes", "character/clothing/pants/"+newPants+"/upper leg right", loadDressColor(newPantsColor));
        imageChange("img_lower_leg_left_clothes", "character/clothing/pants/"+newPants+"/lower leg left", loadDressColor(newPantsColor));
        imageChange("img_lower_leg_right_clothes", "character/clothing/pants/"+newPants+"/lower leg right", loadDressColor(newPantsColor));

        //felso
        imageChange("img_body_clothes", "character/clothing/tops/" + newTop + "/"+newLevel+"/body", loadDressColor(newTopColor));
        // Top sprites sit under the style folder and then the tier folder, so top 2 at tier 4
        // reads from character/clothing/tops/2/4/.
        imageChange("img_upper_arm_left_clothes", "character/clothing/tops/" + newTop + "/"+newLevel+"/upper arm left", loadDressColor(newTopColor));
        imageChange("img_lower_arm_left_clothes", "character/clothing/tops/" + newTop + "/"+newLevel+"/lower arm left", loadDressColor(newTopColor));
        imageChange("img_upper_arm_right_clothes", "character/clothing/tops/" + newTop + "/"+newLevel+"/upper arm right", loadDressColor(newTopColor));
        imageChange("img_lower_arm_right_clothes", "character/clothing/tops/" + newTop + "/"+newLevel+"/lower arm right", loadDressColor(newTopColor));

        //TATTOO
        if (newLevel>2)
        {
            // Tattoos are shown only at tier 3 or above. A slot value of 0 means no tattoo and
            // loads the blank sprite at full opacity. Any other value is joined to the tier as
            // text, not added to it, so tattoo 2 at tier 3 loads body23, drawn at 0.75 alpha.
            if (newBTattoo!=0)
            {
                imageChange("img_body_tattoo", "character/tattoo/body/body"+newBTattoo+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_body_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
            if (newULArmTatto!=0)
            {
                imageChange("img_upper_arm_left_tattoo", "character/tattoo/upper arm right/upper arm right"+newULArmTatto+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_upper_arm_left_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
            if (newLLArmTattoo!=0)
            {
                imageChange("img_lower_arm_left_tattoo", "character/tattoo/lower arm right/lower arm right"+newLLArmTattoo+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_lower_arm_left_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
            if (newURArmTatto!=0)
            {
                imageChange("img_upper_arm_right_tattoo", "character/tattoo/upper arm right/upper arm right"+newURArmTatto+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_upper_arm_right_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
            if (newLRArmTattoo!=0)
            {
                imageChange("img_lower_arm_right_tattoo", "character/tattoo/lower arm right/lower arm right"+newLRArmTattoo+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_lower_arm_right_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
            if (newULLegTatto!=0)
            {
                imageChange("img_upper_leg_left_tattoo", "character/tattoo/upper leg right/upper leg right"+newULLegTatto+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_upper_leg_left_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
            if (newURLegTatto!=0)
            {
                imageChange("img_upper_leg_right_tattoo", "character/tattoo/upper leg right/upper leg right"+newURLegTatto+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_upper_leg_right_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
            if (newLLLegTattoo!=0)
            {
                imageChange("img_lower_leg_left_tattoo", "character/tattoo/lower leg right/lower leg right"+newLLLegTattoo+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_lower_leg_left_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
            if (newLRLegTattoo!=0)
            {
                imageChange("img_lower_leg_right_tattoo", "character/tattoo/lower leg right/lower leg right"+newLRLegTattoo+newLevel, new Color(1, 1, 1, 0.75f));
            }
            else
            {
                imageChange("img_lower_leg_right_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            }
        }
        else
        {
            // Tiers 1 and 2 clear all nine tattoo slots, so tattoos set by an earlier load at a
            // higher tier do not stay on screen.
            imageChange("img_body_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            imageChange("img_upper_arm_left_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            imageChange("img_lower_arm_left_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            imageChange("img_upper_arm_right_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            imageChange("img_lower_arm_right_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            imageChange("img_upper_leg_left_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            imageChange("img_upper_leg_right_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            imageChange("img_lower_leg_left_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
            imageChange("img_lower_leg_right_tattoo", "character/tattoo/blank", new Color(1, 1, 1));
        }
        
	}

    /// <summary>
    /// Maps a skin index to a fixed Color. Indices 1 to 6 have their own entry; any other value,
    /// including 0 or a negative number, falls back to the same color as index 2.
    /// </summary>
    public static Color loadSkinColor(int newSkinColor)
    {
        switch (newSkinColor)
        {
            case 1: return new Color(0.9647059f, 0.8509804f, 0.79607844f);
            case 2: return new Color(0.9372549f, 0.7529412f, 0.6431373f);
            case 3: return new Color(0.8392157f, 0.5529412f, 0.41568628f);
            case 4: return new Color(0.92941177f, 0.72156864f, 0.5254902f);
            case 5: return new Color(0.7882353f, 0.52156866f, 0.3372549f);
            case 6: return new Color(0.35686275f, 0.23529412f, 0.15686275f);
            default: return new Color(0.9372549f, 0.7529412f, 0.6431373f);
        }
    }


    /// <summary>
    /// Shared by hair, facial hair and eyebrows. Indices 1 to 14 have entries, and any other value
    /// returns the same color as index 5.
    /// </summary>
    public static Color loadHairColor(int newHairColor)
    {
        switch (newHairColor)
        {
            case 1: return new Color(0.03137255f, 0.03137255f, 0.03137255f);
            case 2: return new Color(0.78431374f, 0.78431374f, 0.78431374f);
            case 3: return new Color(0.8980392f, 0.78431374f, 0.65882355f);
            case 4: return new Color(0.70980394f, 0.32156864f, 0.22352941f);
            case 5: return new Color(0.5686275f, 0.33333334f, 0.23921569f);
            case 6: return new Color(0.88235295f, 0.43529412f, 0.15686275f);
            case 7: return new Color(0.43529412f, 0.21568628f, 0.14901961f);
            case 8: return new Color(0.94509804f, 0.3529412f, 0.13725491f);

            case 9: return new Color(0.9647059f, 0.54901963f, 0.12156863f);
            case 10: return new Color(0.99215686f, 0.72156864f, 0.07450981f);
            case 11: return new Color(1.00f, 1.00f, 0.00f);
            case 12: return new Color(1.00f, 0.00f, 0.00f);
            case 13: return new Color(0.00f, 0.64705884f, 0.30980393f);
            case 14: return new Color(0.00f, 0.00f, 1.00f);
            default: return new Color(0.5686275f, 0.33333334f, 0.23921569f);
        }
    }


    /// <summary>
    /// Used for tops, pants and shoes. Indices 1 to 14 have entries, and any other value returns
    /// plain white, the same as index 1, which leaves the sprite in its own colors.
    /// </summary>
    public static Color loadDressColor(int newDressColor)
    {
        switch (newDressColor)
        {
            case 1: return new Color(1.00f, 1.00f, 1.00f);
            case 2: return new Color(0.03529412f, 0.03137255f, 0.023529412f);
            case 3: return new Color(0.93333334f, 0.10980392f, 0.14509805f);
            case 4: return new Color(0.7137255f, 0.13725491f, 0.40392157f);
            case 5: return new Color(0.4f, 0.17254902f, 0.5647059f);
            case 6: return new Color(0.3254902f, 0.30980393f, 0.6392157f);
            case 7: return new Color(0.00f, 0.46666667f, 0.69411767f);
            case 8: return new Color(0.42745098f, 0.78431374f, 0.7490196f);

            case 9: return new Color(0.00f, 0.64705884f, 0.30980393f);
            case 10: return new Color(0.68235296f, 0.81960785f, 0.21568628f);
            case 11: return new Color(0.99607843f, 0.9490196f, 0.00f);
            case 12: return new Color(0.99215686f, 0.72156864f, 0.07450981f);
            case 13: return new Color(0.9647059f, 0.54901963f, 0.12156863f);
            case 14: return new Color(0.94509804f, 0.3529412f, 0.13725491f);
            default: return new Color(1.00f, 1.00f, 1.00f);
        }
    }

    /// <summary>
    /// Finds a scene object by its exact name, loads the sprite from a Resources path given without
    /// extension, and applies the tint. GameObject.Find sees only active objects and returns null
    /// otherwise, so the object must be present, active and carry an Image component. If no sprite
    /// exists at the path, Resources.Load returns null and the Image is left without a sprite.
    /// </summary>
    public static void imageChange(string newTarget, string newSprite, Color newColor)
    {
        target = GameObject.Find(newTarget);
		img= target.GetComponent<Image>();
		img.sprite = Resources.Load<Sprite>(newSprite);
		img.color = newColor;
    }


    /// <summary>
    /// Redraws the character from the current static values on mainSceneScript, so those values
    /// must already be set, for example by mainSceneScript.loadCharacter from saved preferences.
    /// </summary>
    public static void LoadFullCharacter()
    {
        LoadCharacter(mainSceneScript.characterLevel,
                    mainSceneScript.skinColor,
                    mainSceneScript.hair,
                    mainSceneScript.hairColor,
                    mainSceneScript.facialHair,
                    mainSceneScript.facialHairColor,
                    mainSceneScript.nose,
                    mainSceneScript.eyeBrow,
                    mainSceneScript.eyeBrowColor,
                    mainSceneScript.eye,
                    mainSceneScript.top,
                    mainSceneScript.topColor,
                    mainSceneScript.pants,
                    mainSceneScript.pantsColor,
                    mainSceneScript.shoe,
                    mainSceneScript.shoeColor,
                    mainSceneScript.bodyTatto,
                    mainSceneScript.upperLeftArmTatto,
                    mainSceneScript.lowerLeftArmTatto,
                    mainSceneScript.upperRightArmTatto,
                    mainSceneScript.lowerRightArmTatto,
                    mainSceneScript.upperLeftLegTatto,
                    mainSceneScript.lowerLeftLegTatto,
                    mainSceneScript.upperRightLegTatto,
                    mainSceneScript.lowerRightLegTatto,
                    string.Empty
        );
    }
}
