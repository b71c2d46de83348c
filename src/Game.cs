using UnityEngine;
using System.Collections;

/// <summary>
/// Game state on "Player". Each finished run is kept in PlayerPrefs "highscores", a line a run:
/// date, name, title, score and max combo, split by tabs.
/// </summary>
public class Game : MonoBehaviour
{
	public class GAMESTATE
	{
		public const int MENU=0;
		public const int PLAYING=1;
		public const int HIGHSCORES=2;
		public const int DEAD=3;
	}
	
	public int gamestate=GAMESTATE.MENU;
	public bool isPaused=false;
	public bool initCamera=false;
	public GUIStyle scoreStyle;
	public GUIStyle scoreStyleNoBackground;
	
	public void Update()
	{
		// Set by the Play button; wave 2 waits for the first kill, so play starts with wave 1.
		if(initCamera)
		{
			initCamera=false;
			gamestate=GAMESTATE.PLAYING;
			GetComponent<EnemySpawner>().StartCoroutine("SpawnWave", 1);
		}
		
		if(gamestate==GAMESTATE.HIGHSCORES)GameObject.Find("HighscoresTxt").GetComponent<GUIText>().enabled=true;
	}
	
	public void ResetGame()
	{
		// Several hits can land in the step that kills; the run is entered once.
		if(gamestate==GAMESTATE.DEAD)return;
		gamestate=GAMESTATE.DEAD;
		
		var player=GetComponent<PlayerController>();
		var entry=System.DateTime.Now.ToString("yyyy-MM-dd")+"\t"+System.Environment.UserName+"\t"+player.currentTitle+"\t"+player.score+"\t"+player.maxcombo;
		var table=PlayerPrefs.GetString("highscores");
		PlayerPrefs.SetString("highscores",table==""?entry:table+"\n"+entry);
		
		StartCoroutine(Restart());
	}
	
	public IEnumerator Restart()
	{
		yield return new WaitForSeconds(3);
		Application.LoadLevel("game");
	}
}
