/*
 * Handles mouse input on a menu object. It plays a hover sound once each time the pointer enters,
 * and on release it plays a click sound and acts according to ButtonID. IDs 1 and 9 go to the next
 * menu state, 10 to the previous one, 2 to high scores, 3 to credits and 4 to the main menu. IDs 6
 * to 8 switch the high score tables. Any other ID only plays the click sound. Menu and
 * MenuSoundPlayer must both sit on the object named "Main Camera".
 */
using UnityEngine;

[System.Serializable]
public class MenuButtons : MonoBehaviour {
	public int ButtonID = 0;
	/// <summary>
	/// OnMouseOver fires every frame while the pointer is over the object, so this flag keeps the
	/// hover sound to one play until OnMouseExit clears it.
	/// </summary>
	public bool MouseOverPlayedSound = false;
	
	public
	virtual void Update () {
	
	}
	
	public
	virtual void OnMouseOver () {
		if (MouseOverPlayedSound==false) {
			GameObject.Find("Main Camera").GetComponent<MenuSoundPlayer>().PlayMouseOver();
			MouseOverPlayedSound = true;
		}
	}
	
	public
	virtual void OnMouseExit () {
		MouseOverPlayedSound = false;
	}
	
	public
	virtual void OnMouseUp () {
		GameObject.Find("Main Camera").GetComponent<MenuSoundPlayer>().PlayMouseUp();
		
		if ((ButtonID == 1)) {
			GameObject.Find("Main Camera").GetComponent<Menu>().GoToNextTutorialState();
		}
		else
		if ((ButtonID == 2)) {
			GameObject.Find("Main Camera").GetComponent<Menu>().GoToHighScores();
		}
		else
		if ((ButtonID == 3)) {
			GameObject.Find("Main Camera").GetComponent<Menu>().GoToCredits();
		}
		else
		if ((ButtonID == 4)) {
			GameObject.Find("Main Camera").GetComponent<Menu>().GoToMain();
		}
		else if ((ButtonID == 6)) {
			// All four text objects get the same mode so the title, name, score and combo columns
			// stay in step, and the flag texture is swapped to match.
			GameObject.Find("HStext_Title").GetComponent<HighscoresTxtScript>().highscoreMode = 0;
			GameObject.Find("HStext_Name").GetComponent<HighscoresTxtScript>().highscoreMode = 0;
			GameObject.Find("HStext_Score").GetComponent<HighscoresTxtScript>().highscoreMode = 0;
			GameObject.Find("HStext_Combo").GetComponent<HighscoresTxtScript>().highscoreMode = 0;
			GameObject.Find("finalRomanFlag").GetComponent<MeshRenderer>().materials[0].mainTexture = (Texture)Resources.Load("highscoresWeekly");
		}
		else if ((ButtonID == 7)) {
			GameObject.Find("HStext_Title").GetComponent<HighscoresTxtScript>().highscoreMode = 1;
			GameObject.Find("HStext_Name").GetComponent<HighscoresTxtScript>().highscoreMode = 1;
			GameObject.Find("HStext_Score").GetComponent<HighscoresTxtScript>().highscoreMode = 1;
			GameObject.Find("HStext_Combo").GetComponent<HighscoresTxtScript>().highscoreMode = 1;
			GameObject.Find("finalRomanFlag").GetComponent<MeshRenderer>().materials[0].mainTexture = (Texture)Resources.Load("highscoresMontly");
		}
		else if ((ButtonID == 8)) {
			GameObject.Find("HStext_Title").GetComponent<HighscoresTxtScript>().highscoreMode = 2;
			GameObject.Find("HStext_Name").GetComponent<HighscoresTxtScript>().highscoreMode = 2;
			GameObject.Find("HStext_Score").GetComponent<HighscoresTxtScript>().highscoreMode = 2;
			GameObject.Find("HStext_Combo").GetComponent<HighscoresTxtScript>().highscoreMode = 2;
			GameObject.Find("finalRomanFlag").GetComponent<MeshRenderer>().materials[0].mainTexture = (Texture)Resources.Load("highscoreAlltime");
		}
		else if ((ButtonID == 9)) {
			GameObject.Find("Main Camera").GetComponent<Menu>().GoToNextTutorialState();
		}
		else if ((ButtonID == 10)) {
			GameObject.Find("Main Camera").GetComponent<Menu>().GoToPrevTutorialState();
		}
	}
}
