/*
 * Loads dialog prefabs from Resources by path and instantiates a copy of each; also swaps the GUI
 * skin used by DialogOnGUI.com.
 */
using UnityEngine;
using UnityEngine.UI;

public class dialogScript : MonoBehaviour {
	private static GameObject dialog;

	private static int flirtsNumber = 19;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static void playCityDialog(string dialogName){
		dialog = Resources.Load ("dialogs/city_dialog_"+dialogName, typeof(GameObject)) as GameObject;
		Instantiate (dialog);
	}

	public static void playGymDialog(string dialogName){
		dialog = Resources.Load ("dialogs/gym/gym_dialog_"+dialogName, typeof(GameObject)) as GameObject;
		Instantiate (dialog);
	}

	public static void playFlirtSucsess(){
		// Random.Range with int arguments excludes the upper bound, so i runs from 1 to 18.
		// Success and failure each draw their own number.
		int i = Random.Range (1, flirtsNumber);
		dialog = Resources.Load ("dialogs/flirt/"+i, typeof(GameObject)) as GameObject;
		Instantiate (dialog);
	}

	public static void playFlirtFailed(){
		int i = Random.Range (1, flirtsNumber);
		dialog = Resources.Load ("dialogs/flirt/"+i+"_failed", typeof(GameObject)) as GameObject;
		Instantiate (dialog);
	}

	public static void playFirst(string dialogName){
		dialog = Resources.Load ("dialogs/first/"+dialogName, typeof(GameObject)) as GameObject;
		Instantiate (dialog);
	}

	public static void setSkin(string skinName){
		// Skins are loaded by name from the skins folder in Resources, for example "srac" as
		// passed by workScript.
		DialogOnGUI.com.skin = Resources.Load ("skins/"+skinName, typeof(GUISkin)) as GUISkin;
	}
}
