/*
 * Makes a third-person camera orbit the target after each frame's movement. It reads pitch and yaw
 * from the target's PlayerController and aims from a pivot above the target. It then places itself
 * behind the pivot along the view, pulled closer when a ray hits something, and eases the distance
 * with SmoothDamp. The mute helpers set the volume on an AudioListener found on this same object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CameraController : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// This is the pivot above the target's origin; the camera orbits it and casts rays from it.
    /// </summary>
    public Vector3 targetOffset = new Vector3(0, 3, 0);
    public float distance = 5.0f;
    public LayerMask lineOfSightMask = 0;
    /// <summary>
    /// This is subtracted from the ray hit distance, so the camera stops in front of the obstacle
    /// instead of at its surface.
    /// </summary>
    public float closerRadius = 1.0f;
    /// <summary>
    /// This is scaled by 0.3 to give SmoothDamp's smoothing time: 0.5 gives 0.15 seconds.
    /// </summary>
    public float closerSnapLag = 0.5f;
    public float xSpeed = 200.0f;
    public float ySpeed = 80;
    public int yMinLimit = -20;
    public int yMaxLimit = 80;
    /// <summary>
    /// It starts at 10, so the camera eases in from farther out toward the desired 5.
    /// </summary>
    private float currentDistance = 10.0f;
    private float x = 0.0f;
    private float y = 0.0f;
    private float distanceVelocity;
    
    public CameraController()
    {
    }
    
    public virtual void Start()
    {
    }
    
    public virtual void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
        }
        
        // Without a PlayerController on the target, the camera keeps its last pose.
        if (target.GetComponent("PlayerController")) 
        {
            object yrot = UnityScript.Lang.UnityRuntimeServices.GetProperty(target.GetComponent("PlayerController"), "yrot");
            object xrot = UnityScript.Lang.UnityRuntimeServices.GetProperty(target.GetComponent("PlayerController"), "xrot");
            // xrot is used as pitch and yrot as yaw, with no roll. Both must hold values that
            // unbox to float.
            Quaternion rotation = Quaternion.Euler(RuntimeServices.UnboxSingle(xrot), RuntimeServices.UnboxSingle(yrot), 0);
            Vector3 position = target.position + targetOffset;
            // The rotated back vector points behind the pivot, so the camera sits there while
            // facing along the same rotation.
            Vector3 direction = rotation * -Vector3.forward;
            
            float desiredDistance = AdjustLineOfSight(position, direction);
            
            // The distance eases toward the desired value instead of snapping when an obstacle
            // appears or clears.
            currentDistance = Mathf.SmoothDamp(currentDistance, desiredDistance, ref distanceVelocity, (closerSnapLag * 0.3f));
            
            transform.rotation = rotation;
            transform.position = position + (direction * currentDistance);
        }
    }
    
    public virtual float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit = new RaycastHit();
        
        // With distance 5, a hit at 3 gives 3 − 1 = 2; with no hit, the full 5 is used.
        if (Physics.Raycast(target, direction, out hit, distance)) return hit.distance - closerRadius; else return distance;
    }
    
    public virtual void Mute()
    {
        RuntimeServices.SetProperty(GetComponent("AudioListener"), "volume", 0f);
    }
    
    public virtual void UnMute()
    {
        RuntimeServices.SetProperty(GetComponent("AudioListener"), "volume", 1.0f);
    }
    
    public virtual bool IsMuted()
    {
        // The listener counts as muted only when its volume equals exactly 0; any other value
        // reads as unmuted.
        return RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(GetComponent("AudioListener"), "volume"), 0f);
    }
    
    public virtual void ToggleMute()
    {
        // This switches the volume between 0 and 1.
        if (IsMuted()) UnMute(); else Mute();
    }
    
    public virtual void Main()
    {
    }
}
