/*
 * Runs the clicks on the main menu's buttons. Each instance is set up as one kind of button by its
 * flags. When the mouse is released, OnMouseUp slides buttons 200 units up or down to show or hide
 * them. It also switches menu meshes on and off, and sets properties by name on the Player's
 * "Game" component. Play and High Scores both raise the first two buttons. High Scores also lowers
 * Back, and Back undoes all three moves, so the layout only returns to where it began if Back
 * follows High Scores.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ButtonPress : MonoBehaviour
{
    /// <summary>
    /// The flags are tested in this order, so if more than one is true, only the first acts.
    /// </summary>
    public bool isPlayButton = false;
    public bool isHighScoreButton = false;
    public bool isBackButton = false;
    public object initialPos;
    public int menuState;
    
    public virtual void Start()
    {
        // The field is typed object, so the Vector3 position is stored boxed.
        initialPos = transform.position;
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnMouseUp()
    {
        // The buttons are found again by scene name on every click, so renaming one of these
        // objects changes which buttons move.
        GameObject playButton = GameObject.Find("PlayButton");
        GameObject hsButton = GameObject.Find("HighScoresButton");
        GameObject backButton = GameObject.Find("BackButton");
        
        if (isPlayButton) 
        {
            ShiftY(playButton, 200);
            ShiftY(hsButton, 200);
            // The property is set late-bound by its name, so the Game component must expose a
            // settable "initCamera".
            RuntimeServices.SetProperty(GameObject.Find("Player").GetComponent("Game"), "initCamera", true);
            Screen.lockCursor = true;
        }
        else if (isHighScoreButton) 
        {
            ShiftY(playButton, 200);
            ShiftY(hsButton, 200);
            ShiftY(backButton, -200);
            
            // This sets gamestate to 2 and Back sets it to 0; EnemyController only moves and
            // attacks while it is 1.
            RuntimeServices.SetProperty(GameObject.Find("Player").GetComponent("Game"), "gamestate", 2);
            RuntimeServices.SetProperty(GameObject.Find("MenuHS").GetComponent("MeshRenderer"), "enabled", false);
            RuntimeServices.SetProperty(GameObject.Find("MenuStart").GetComponent("MeshRenderer"), "enabled", false);
            RuntimeServices.SetProperty(GameObject.Find("MenuBack").GetComponent("MeshRenderer"), "enabled", true);
        }
        else if (isBackButton) 
        {
            ShiftY(playButton, -200);
            ShiftY(hsButton, -200);
            ShiftY(backButton, 200);
            
            // This hides the high-scores text. This file never turns it on.
            RuntimeServices.SetProperty(GameObject.Find("HighscoresTxt").GetComponent("GUIText"), "enabled", false);
            RuntimeServices.SetProperty(GameObject.Find("Player").GetComponent("Game"), "gamestate", 0);
            RuntimeServices.SetProperty(GameObject.Find("MenuHS").GetComponent("MeshRenderer"), "enabled", true);
            RuntimeServices.SetProperty(GameObject.Find("MenuStart").GetComponent("MeshRenderer"), "enabled", true);
            RuntimeServices.SetProperty(GameObject.Find("MenuBack").GetComponent("MeshRenderer"), "enabled", false);
        }
    }
    
    /// <summary>
    /// Only Y changes. transform.position returns a copy, so the copy is edited and then assigned
    /// back. For example, y 10 with offset 200 becomes 210.
    /// </summary>
    private static void ShiftY(GameObject target, float offset)
    {
        Vector3 position = target.transform.position;
        position.y = target.transform.position.y + offset;
        target.transform.position = position;
    }
    
    public virtual void Main()
    {
    }
}
