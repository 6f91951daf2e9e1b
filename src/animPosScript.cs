/*
 * Plays the "ani" clip, lets setRotation set both the clip speed and the rotation value, and
 * counts swings in repeat.
 */
using UnityEngine;
using UnityEngine.UI;

public class animPosScript : MonoBehaviour {

	public float rotation;
	public int repeat;

	private GameObject target;
	private Image img;

	public bool fent = true;

	// Use this for initialization
	void Start () {
		GetComponent<Animation> ().Play ("ani");
		target = GameObject.Find ("img_karakter");
		img = target.GetComponent<Image> ();

	}

	// Update is called once per frame
	void Update () {
		Debug.Log ("rot = " + rotation);
		// The fent flag requires rotation to go above 0.8 before a drop below 0.2 counts, so
		// jitter near one edge adds no repeats.
		if (rotation <= 0.2f && fent == false) {
			fent = true;
			repeat++;
			Debug.Log ("REPEAT = " + repeat);
		}else if(rotation >= 0.8f && fent == true){
			fent = false;
		}

	}

	public void setRotation(float newRotation){
		rotation = newRotation;
		GetComponent<Animation> () ["ani"].speed = newRotation;
	}
}
