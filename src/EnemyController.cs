/*
 * Drives one enemy. SetType chooses a variant: 1 is armoured, larger and tougher, and 2 is smaller
 * and faster. The variant is stored in mType, which FixedUpdate later reads to scale movement
 * force and damage. Each physics step during gamestate 1, the enemy turns toward the Player and
 * pushes itself there with a force. Within 1.2 units it counts down a timer and then hits.
 * GetStunned is a coroutine that sets stunned, which halts FixedUpdate for 3 seconds while star
 * particles show.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// This is the base force applied each physics step. Type 1 scales it by 0.95 to 31.35; type 2
    /// scales it by 1.4 to 46.2.
    /// </summary>
    public float movespeed = 33.0f;
    /// <summary>
    /// This is the time between hits. It is converted to a count of FixedUpdate calls as 50 ×
    /// attacktime, so 0.5 gives 25.
    /// </summary>
    public float attacktime = 0.5f;
    /// <summary>
    /// It starts at 0, so the first step in range drops it to −1 and attacks at once.
    /// </summary>
    private int attacktimer = 0;
    /// <summary>
    /// While true, FixedUpdate neither moves nor attacks.
    /// </summary>
    private bool beingJenked = false;
    private int mType = 0;
    /// <summary>
    /// Type 1 clears this; other types leave it true.
    /// </summary>
    public bool mDieNextHit = true;
    public bool stunned = false;
    
    public EnemyController()
    {
        
    }
    
    public virtual void Start()
    {
        
    }
    
    public virtual void SetType(object inType)
    {
        mType = RuntimeServices.UnboxInt32(inType);
        
        // Only the first skinned mesh renderer found among the children gets the new texture.
        object renderers = GetComponentsInChildren(typeof(SkinnedMeshRenderer));
        if (RuntimeServices.EqualityOperator(inType,1)) 
        {
            Texture2D newTexture1 = (Texture2D)Resources.Load("romanArmor_diffuse", typeof(Texture2D));
            object renderer = RuntimeServices.GetSlice(renderers, "", new object[]{ 0});
            object material = UnityScript.Lang.UnityRuntimeServices.GetProperty(renderer, "material");
            RuntimeServices.SetProperty(material, "mainTexture", newTexture1);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{ new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(renderer, "material", material), new UnityScript.Lang.UnityRuntimeServices.SliceValueTypeChange(renderers, 0, renderer)});
            // The armoured type is scaled to 1.25 and the fast type to 0.8.
            transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
            mDieNextHit = false;
        }
        else if (RuntimeServices.EqualityOperator(inType,2)) 
        {
            Texture2D newTexture2 = (Texture2D)Resources.Load("romanSpeed_diffuse", typeof(Texture2D));
            object renderer = RuntimeServices.GetSlice(renderers, "", new object[]{ 0});
            object material = UnityScript.Lang.UnityRuntimeServices.GetProperty(renderer, "material");
            RuntimeServices.SetProperty(material, "mainTexture", newTexture2);
            UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{ new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(renderer, "material", material), new UnityScript.Lang.UnityRuntimeServices.SliceValueTypeChange(renderers, 0, renderer)});
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            object animations = GetComponentsInChildren(typeof(Animation));
            // The fast type's idle animation plays at 1.4 speed, matching its 1.4 force
            // multiplier.
            RuntimeServices.SetProperty(RuntimeServices.GetSlice(RuntimeServices.GetSlice(animations, "", new object[]{ 0}), "animation", new object[]{ "idle"}), "speed", 1.4f);
        }
    }
    
    /// <summary>
    /// Freezing all rotation stops the enemy turning for 3 seconds. Afterward only X and Z stay
    /// frozen, so it can turn around Y again.
    /// </summary>
    public virtual IEnumerator GetStunned()
    {
        object anim = GetComponentsInChildren(typeof(Animation));
        stunned = true;
        ToggleStars(true);
        // Blending idle toward weight 0 fades it out while stunned; weight 1 brings it back.
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(anim, "", new object[]{ 0}), "animation"), "Blend", new object[]{ "idle", 0}, typeof(MonoBehaviour));
        
        rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        yield return new WaitForSeconds(3);
        rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(anim, "", new object[]{ 0}), "animation"), "Blend", new object[]{ "idle", 1}, typeof(MonoBehaviour));
        
        stunned = false;
        ToggleStars(false);
    }
    
    public virtual void FixedUpdate()
    {
        // The Player is looked up every physics step. Any gamestate other than 1 leaves the enemy
        // idle.
        if (RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(GameObject.Find("Player").GetComponent("Game"), "gamestate"), 1)) 
        {
            if (stunned) return;
            if (!beingJenked) 
            {
                GameObject player = GameObject.Find("Player");
                Vector3 dirtoplayer = player.transform.position - transform.position;
                // Zeroing Y keeps the facing and push horizontal, so the enemy only turns around
                // the vertical axis.
                dirtoplayer.y = 0;
                dirtoplayer.Normalize();
                
                transform.rotation = Quaternion.LookRotation(dirtoplayer);
                
                Vector3 moveDir = movespeed * dirtoplayer;
                if (mType == 1) moveDir *= 0.95f; else if (mType == 2) moveDir *= 1.4f;
                rigidbody.AddForce(moveDir);
                Vector3 enemyDist = player.transform.position - transform.position;
                enemyDist.y = 0;
                // Only the flat distance counts, so height differences don't keep an enemy from
                // attacking.
                if (enemyDist.magnitude >= 1.2f)
                    return;
                // The timer only ticks while in range, so stepping out and back resumes the same
                // countdown.
                attacktimer = attacktimer - 1;
                if (attacktimer < 1) 
                {
                    float bonusdamage = 1.0f;
                    // Damage is 1 by default, 1.25 for type 1 and 0.75 for type 2. It is passed
                    // negated to UpdateHealth.
                    if (mType == 1) bonusdamage = 1.25f; else if (mType == 2) bonusdamage = 0.75f;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(player.GetComponent(typeof(PlayerController)), "UpdateHealth", new object[]{ -bonusdamage}, typeof(MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(GameObject.Find("Player").GetComponent("SoundPlayer"), "PlaySwordHit", new object[0], typeof(MonoBehaviour));
                    
                    attacktimer = (int)(50*attacktime);
                    
                    // One shared blood emitter is moved 1.3 units above the Player and emits a
                    // single particle per hit.
                    GameObject.Find("Blood_particle").transform.position = player.transform.position + new Vector3(0, 1.3f, 0);
                    UnityScript.Lang.UnityRuntimeServices.Invoke(GameObject.Find("Blood_particle").GetComponent(typeof(ParticleEmitter)), "Emit", new object[]{ 1}, typeof(MonoBehaviour));
                }
            }
        }
    }
    
    /// <summary>
    /// This sets emit only on child emitters named "star_stunned"; any other child emitters are
    /// left as they were.
    /// </summary>
    public virtual void ToggleStars(object turnon)
    {
        object particles = GetComponentsInChildren(typeof(ParticleEmitter));
        IEnumerator emitters = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(particles);
        while (emitters.MoveNext()) 
        {
            object star = emitters.Current;
            if (RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(star, "name"), "star_stunned")) 
            {
                RuntimeServices.SetProperty(star, "emit", turnon);
                UnityScript.Lang.UnityRuntimeServices.Update(emitters, star);
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
