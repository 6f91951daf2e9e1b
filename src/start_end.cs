/*
 * Drives a full-screen black overlay whose alpha FixedUpdate changes step by step. Starting fades
 * it from opaque to clear, Ending fades it in and then loads the named scene, and Settings fades
 * to half opacity or back from half. The overlay is moved on screen before each fade and parked at
 * y 2000 once fully clear. Start copies the inspector image into the static field, so Start must
 * run before any of the static calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class start_end : MonoBehaviour {

    public Image img_black_public;

    public static Image img_black;

	public static bool start;
	public static bool end;

    public static bool settingsBe;
    public static bool settingsKi;

	public static float alpha = 1f;
	public static string level = "";

	// Use this for initialization
	void Start () {
		img_black = img_black_public;
		Starting();
	}
	
	void FixedUpdate () 
	{
		if (start)
		{
			if (alpha>0f)
			{
				alpha-=0.1f;
			}
			else
			{
				alpha=0f;
				start = false;

				img_black.transform.localPosition=new Vector2(0,2000);
			}
		}
		else if (end)
		{
			if (alpha<1.5f)
			{
				alpha+=0.1f;
			}
			else
			{
				alpha=1f;
				end = false;
				SceneManager.LoadScene(level); 
			}
		}
		if (settingsBe)
		{
			Debug.Log("XX");
			if (alpha<0.5f)
			{
				alpha+=0.07f;
			}
			else
			{
				alpha=0.5f;
				settingsBe = false;
			}
		}
		else if (settingsKi)
		{
			if (alpha>0f)
			{
				alpha-=0.07f;
			}
			else
			{
				alpha=0f;
				settingsKi = false;

				img_black.transform.localPosition=new Vector2(0,2000);
			}
		}
		img_black.color = new Color (0f,0f,0f,alpha);
	}

	public static void Ending(string lvl)
	{
		img_black.transform.localPosition=new Vector2(0,-484);
		end=true;
		start=false;
		level = lvl;
		alpha = 0f;
	}

	public static void Starting()
	{
		img_black.transform.localPosition=new Vector2(0,-484);
		Debug.Log("PSI");
		end=false;
		start=true;
		alpha=1f;
	}

	public static void Settings(bool ki)
	{
		img_black.transform.localPosition=new Vector2(0,-484);
		if (ki)
		{
			settingsKi=true;
			alpha=0.5f;
		}
		else
		{
			settingsBe=true;
			alpha=0f;
		}
	}
}
