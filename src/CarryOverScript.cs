/*
 * Survives scene loads and toggles game audio with the M key. Each call looks up whichever "Main
 * Camera" is currently in the scene. It mutes by setting that camera's AudioListener volume to 0,
 * so muting keeps working after a scene change.
 */
using System;

using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CarryOverScript : MonoBehaviour
{
    public bool muted = false;
    
    public CarryOverScript()
    {
    }
    
    public virtual void Awake()
    {
        // Unity keeps this object alive when a new scene loads, so M keeps working in every scene.
        DontDestroyOnLoad(this);
    }
    
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.M)) ToggleMute();
    }
    
    public virtual void Mute()
    {
        RuntimeServices.SetProperty(GameObject.Find("Main Camera").GetComponent("AudioListener"), "volume", 0f);
    }
    
    public virtual void UnMute()
    {
        RuntimeServices.SetProperty(GameObject.Find("Main Camera").GetComponent("AudioListener"), "volume", 1.0f);
    }
    
    public virtual bool IsMuted()
    {
        // The listener counts as muted only when its volume is exactly 0.
        return RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(GameObject.Find("Main Camera").GetComponent("AudioListener"), "volume"), 0f);
    }
    
    public virtual void ToggleMute()
    {
        if (IsMuted()) UnMute(); else Mute();
    }
    
    public virtual void Main()
    {
    }
}
