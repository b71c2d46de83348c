/*
 * Removes the object it is attached to 30 seconds after it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class Debris : MonoBehaviour
{
    
    public Debris()
    {
    }
    
    public virtual void Start()
    {
        UnityEngine.Object.Destroy(gameObject, 30);
    }
    
    public virtual void Main()
    {
    }
}
