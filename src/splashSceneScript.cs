/*
 * Stops the music1 audio and loads saved player state, then switches to startingScene once a
 * little over two seconds have passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashSceneScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		mainSceneScript.LoadMusic();
	}

	float time;
	public UnityEngine.UI.Text text;

	void Update()
	{
		if (time<=2f)
		{
			time += Time.deltaTime;
            
        }
        else
        {
			SceneManager.LoadScene("startingScene");
		}
	}
}
