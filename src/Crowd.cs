/*
 * Starts each crowd member's idle animation at a random point, so members don't move in step.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Crowd : MonoBehaviour
{
    
    public Crowd()
    {
    }
    
    public virtual void Start()
    {
        // Range with ints excludes the maximum, so this gives 1 to 239. Dividing by 24 gives a
        // start time from about 0.04 to 9.96 seconds; for example, 48 gives 2 seconds.
        int rand = UnityEngine.Random.Range(1, 240);
        RuntimeServices.SetProperty(RuntimeServices.GetSlice(GetComponent("Animation"), "animation", new object[]{ "idle"}), "time", rand / 24f);
        UnityScript.Lang.UnityRuntimeServices.Invoke(GetComponent("Animation"), "Play", new object[0], typeof(MonoBehaviour));
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
