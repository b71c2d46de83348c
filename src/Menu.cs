/*
 * Turns the main camera each frame toward the rotation of a scene object chosen by menuState: 0 is
 * the main menu, 1 to 5 are tutorial pages, -1 is high scores and -2 is credits. Arrow keys step
 * through the tutorial pages, and MenuButtons changes the state through the public Go methods.
 * State 6, reached with T or by stepping past page 5, starts a coroutine that calls fadeOut and
 * loads the "game" level one second later. Holding S shows a box of sound credits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu : MonoBehaviour {

	int menuState = 0;
	/// <summary>
	/// Start reads only index 1, as a yaw in degrees turned about the camera's own Y axis.
	/// </summary>
	UnityScript.Lang.Array camPositions = new UnityScript.Lang.Array( new object[]{34.82418f, 66.6984f, 100.6868f, 135.0225f, 193.8118f, 238.0645f, 285.4142f} );
	public object maincam;
	
	public
	virtual void Start () {
		maincam = GameObject.Find("Main Camera");
		((GameObject)maincam).transform.Rotate(0, (float)(camPositions[1]), 0, Space.Self);
		// Frees the cursor so the mouse can reach the menu buttons.
		Screen.lockCursor = false;
	}
	
	public
	virtual void Update () {
		if (Input.GetKeyDown(KeyCode.RightArrow)) {
			// Arrows work only on tutorial pages, so right from page 5 gives 6 and starts the
			// game, while left from page 1 gives 0, the main menu.
			if ((((((menuState == 1) || (menuState == 2)) || (menuState == 3)) || (menuState == 4)) || (menuState == 5))) 
			{
				GoToNextTutorialState();
			}
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			if ((((((menuState == 1) || (menuState == 2)) || (menuState == 3)) || (menuState == 4)) || (menuState == 5))) 
			{
				GoToPrevTutorialState();
			}
		}
		if (Input.GetKeyDown(KeyCode.T)) {
			menuState = 6;
		}
		// Each target is found by name every frame, so the scene must contain objects named
		// mainmenu, tut1 to tut5, highscores and credits. With t = deltaTime * 5, at 60 fps t is
		// about 0.083, so each frame closes roughly 8% of the remaining angle and the turn eases
		// out.
		if ((menuState == 0)) {
			Quaternion lerpTo = Quaternion.Lerp(((GameObject)maincam).transform.rotation, GameObject.Find("mainmenu").transform.rotation, (Time.deltaTime * 5));
			((GameObject)maincam).transform.rotation = lerpTo;
		}
		else
		if ((menuState == 1)) {
			Quaternion lerpTo = Quaternion.Lerp(((GameObject)maincam).transform.rotation, GameObject.Find("tut1").transform.rotation, (Time.deltaTime * 5));
			((GameObject)maincam).transform.rotation = lerpTo;
		}
		else
		if ((menuState == 2)) {
			Quaternion lerpTo = Quaternion.Lerp(((GameObject)maincam).transform.rotation, GameObject.Find("tut2").transform.rotation, (Time.deltaTime * 5));
			((GameObject)maincam).transform.rotation = lerpTo;
		}
		else
		if ((menuState == 3)) {
			Quaternion lerpTo = Quaternion.Lerp(((GameObject)maincam).transform.rotation, GameObject.Find("tut3").transform.rotation, (Time.deltaTime * 5));
			((GameObject)maincam).transform.rotation = lerpTo;
		}
		else
		if ((menuState == 4)) {
			Quaternion lerpTo = Quaternion.Lerp(((GameObject)maincam).transform.rotation, GameObject.Find("tut4").transform.rotation, (Time.deltaTime * 5));
			((GameObject)maincam).transform.rotation = lerpTo;
		}
		else
		if ((menuState == 5)) {
			Quaternion lerpTo = Quaternion.Lerp(((GameObject)maincam).transform.rotation, GameObject.Find("tut5").transform.rotation, (Time.deltaTime * 5));
			((GameObject)maincam).transform.rotation = lerpTo;
		}
		else
		if (menuState == -1) {Quaternion highScoresLerpTo = Quaternion.Lerp(((GameObject)maincam).transform.rotation, GameObject.Find("highscores").transform.rotation, (Time.deltaTime * 5));
			((GameObject)maincam).transform.rotation = highScoresLerpTo;
		}
		else
		if (menuState == -2) {Quaternion creditsLerpTo = Quaternion.Lerp(((GameObject)maincam).transform.rotation, GameObject.Find("credits").transform.rotation, (Time.deltaTime * 5));
			((GameObject)maincam).transform.rotation = creditsLerpTo;
		}
		
		else
		if (menuState == 6) {
			// State 6 is left at once for 7, which nothing handles, so the game starts only once.
			menuState = 7;
			StartCoroutine(StartGame());
		}
	}
	
	public
	virtual IEnumerator StartGame () {
		((GameObject)maincam).GetComponent<FadeInOut>().fadeOut();
		// The level loads only one second after fadeOut is called.
		yield return new WaitForSeconds(1);
		Application.LoadLevel("game");
	}
	
	public
	virtual void OnGUI () {
		if (Input.GetKey(KeyCode.S)) {
			string stuffString = "Sounds licenced under Creative Commons Sampling Plus 1.0:\n\n\n";
			stuffString = (stuffString + "woman_scream_AAA.aiff \nby audiofan01 \n\n");
			stuffString = (stuffString + "SFX_ATTACK_SWORD_001.wav \nby BladeFoley \n\n");
			stuffString = (stuffString + "Medieval_Fanfare_brasskeeper_tweaked_by_HornMaker.wav \nby HornMaker  \n\n");
			stuffString = (stuffString + "punches_and_slaps.wav \nby Hit-Crafter  \n\n");
			stuffString = (stuffString + "15_Thousand_People-John_Doe-203556060.mp3 \nby John Doe \n\n");
			stuffString = (stuffString + "2cd482_Baseball_Organ_Charge_Sound_Effect.mp3 \nby Effects Corner \n\n");
			// Centers a 600 by 400 box: at 1280 by 720 its corner is at (340, 160).
			GUI.Box(new Rect(((Screen.width / 2)-300),((Screen.height / 2)-200),600,400), stuffString);
		}
	}

	public
	virtual void GoToNextTutorialState () {
		// Has no bounds of its own and relies on the callers to limit the states it is used in.
		menuState = (menuState+1);
	}
	
	public
	virtual void GoToPrevTutorialState () {
		menuState = (menuState-1);
	}
	
	public
	virtual void GoToHighScores () {
		menuState = -1;
	}
	
	public
	virtual void GoToCredits () {
		menuState = -2;
	}

	public
	virtual void GoToMain () {
		menuState = 0;
	}
}
