/*
 * Drives a physics-driven character. While the Player's Game component reports gamestate 1, each
 * fixed step it does one of two things: it flees mice while panicking, or it walks to the nearest
 * steak; it also strikes the nearest enemy in range and shoves the player when close. FixedUpdate
 * picks the behaviour and pushes the rigidbody. RotateTo turns the body a few degrees per call.
 * UpdateAnims blends the walk, idle and panic animations from the chasingSteak and inPaniek flags,
 * which FixedUpdate and the mouse callbacks set. Jenk is a coroutine that stuns an enemy on its
 * first hit and, on a later hit, launches it, scores, drops gear and destroys it. Scene objects
 * and components are looked up by name through late-bound runtime calls every step.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FatGuyScript : MonoBehaviour
{
	/// <summary>
	/// True while a steak within 1000 units is being walked to. It stops the guy turning toward
	/// enemies and the player, and it selects the walk blend in UpdateAnims.
	/// </summary>
	private bool chasingSteak;

	/// <summary>
	/// Drop prefabs for the base enemy type. In Jenk, helmet and shield also have _Armor and _Speed
	/// variants chosen by the enemy's mType; sword has only an _Armor variant, and sandals have
	/// none.
	/// </summary>
	public Transform shieldPrefab;

	public Transform helmetPrefab;

	public Transform swordPrefab;

	public Transform sandalsPrefab;

	public Transform shieldPrefab_Armor;

	public Transform helmetPrefab_Armor;

	public Transform swordPrefab_Armor;

	public Transform shieldPrefab_Speed;

	public Transform helmetPrefab_Speed;

	/// <summary>
	/// Force added per fixed step toward a steak. Panic flight uses 1.1 times this value, which is
	/// 220 with the default.
	/// </summary>
	public float moveForce;

	private object initialPos;

	/// <summary>
	/// Enemy strike range, measured on the flattened distance. Below 3 the enemy is hit; from 3 up
	/// to 4 the guy only turns to face it.
	/// </summary>
	private int jenkdist;

	/// <summary>
	/// Full 3D distance below which JenkPlayer runs. It runs again on every fixed step the player
	/// stays that close.
	/// </summary>
	private float jenkplayerdist;

	/// <summary>
	/// Set by OhGodMouse and cleared by MouseNoMore. While true, the guy flees mice, sheds tears
	/// and ignores steaks.
	/// </summary>
	private bool inPaniek;

	/// <summary>
	/// Kills in the current combo. Each kill in Jenk adds one and resets killtimer to 50;
	/// FixedUpdate counts killtimer down and zeroes this counter once it reaches 0.
	/// </summary>
	private int killcounter;

	private int killtimer;

	public FatGuyScript()
	{
		// Defaults. moveForce is a public serialized field, so a value saved on the component
		// replaces this one.
		moveForce = 200f;
		jenkdist = 3;
		jenkplayerdist = 2.25f;
	}

	public virtual void Start()
	{
		initialPos = transform.position;
	}

	public virtual void FixedUpdate()
	{
		// All behaviour is gated on gamestate 1. UpdateAnims and the dust emitter below still run
		// in every other state.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.Find("Player").GetComponent("Game"), "gamestate"), 1))
		{
			if (killtimer > 0)
			{
				killtimer = killtimer - 1;
			}
			else
			{
				killcounter = 0;
			}
			if (inPaniek)
			{
				// For each mouse, the body turns away from it and is pushed forward. With two
				// mice, one step applies two turns of up to 4 degrees each and two pushes.
				RuntimeServices.SetProperty(GameObject.Find("tears").GetComponent(typeof(ParticleEmitter)), "emit", true);
				int mouseIndex = 0;
				GameObject[] mice = GameObject.FindGameObjectsWithTag("Mouse");
				int mouseCount = mice.Length;
				while (mouseIndex < mouseCount)
				{
					Vector3 toMouse = mice[mouseIndex].transform.position - transform.position;
					toMouse.y = 0;
					toMouse.Normalize();
					RotateTo(Quaternion.LookRotation(-toMouse));
					rigidbody.AddForce(transform.forward * moveForce * 1.1f);
					mouseIndex = mouseIndex + 1;
				}
			}
			// Held boxed as object. Later branches set its y and call Normalize through late-bound
			// calls before unboxing it for LookRotation.
			object toTarget = null;
			if (!inPaniek)
			{
				RuntimeServices.SetProperty(GameObject.Find("tears").GetComponent(typeof(ParticleEmitter)), "emit", false);
				GameObject nearestSteak = null;
				// Sentinel distance. With no steaks it stays 1E+07, which fails both the 1.8 and
				// 1000 tests, so the null nearestSteak is never used.
				float steakDist = 1E+07f;
				int steakIndex = 0;
				GameObject[] steaks = GameObject.FindGameObjectsWithTag("Steak");
				int steakCount = steaks.Length;
				while (steakIndex < steakCount)
				{
					// Steaks that have fallen below y = -5 are destroyed and not considered as
					// targets.
					if (steaks[steakIndex].transform.position.y < -5)
					{
						UnityEngine.Object.Destroy(steaks[steakIndex]);
					}
					else
					{
						Vector3 toSteak = steaks[steakIndex].transform.position - transform.position;
						toSteak.y = 0;
						float dist = toSteak.magnitude;
						if (dist < steakDist)
						{
							nearestSteak = steaks[steakIndex];
							steakDist = dist;
						}
					}
					steakIndex = steakIndex + 1;
				}
				// A steak within 1.8 units is eaten. Spin is zeroed so the body stops turning, and
				// chasing ends.
				if (steakDist < 1.8f)
				{
					UnityEngine.Object.Destroy(nearestSteak);
					rigidbody.angularVelocity = Vector3.zero;
					chasingSteak = false;
				}
				else if (steakDist < 1000f)
				{
					// Steer at most 4 degrees toward the steak, then push along the new facing.
					chasingSteak = true;
					Vector3 steakDir = nearestSteak.transform.position - transform.position;
					steakDir.y = 0;
					steakDir.Normalize();
					RotateTo(Quaternion.LookRotation(steakDir));
					rigidbody.AddForce(transform.forward * moveForce);
				}
				else
				{
					chasingSteak = false;
				}
			}
			GameObject nearestEnemy = null;
			// Same sentinel as for steaks. With no enemies, 1E+07 is not below 3 or 4, so neither
			// branch touches the null nearestEnemy.
			float enemyDist = 1E+07f;
			int enemyIndex = 0;
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			int enemyCount = enemies.Length;
			while (enemyIndex < enemyCount)
			{
				Vector3 toEnemy = enemies[enemyIndex].transform.position - transform.position;
				toEnemy.y = 0;
				float dist = toEnemy.magnitude;
				if (dist < enemyDist)
				{
					nearestEnemy = enemies[enemyIndex];
					enemyDist = dist;
				}
				enemyIndex = enemyIndex + 1;
			}
			// Example: at 3.5 units the guy only turns to face the enemy (when free to turn); at 2
			// units he strikes.
			if (!(enemyDist < jenkdist))
			{
				if (enemyDist < jenkdist + 1)
				{
					if (!chasingSteak && !inPaniek)
					{
						toTarget = nearestEnemy.transform.position - transform.position;
						RuntimeServices.SetProperty(toTarget, "y", 0);
						UnityRuntimeServices.Invoke(toTarget, "Normalize", new object[0], typeof(MonoBehaviour));
						RotateTo(Quaternion.LookRotation((Vector3)toTarget));
					}
				}
			}
			else if (!chasingSteak && !inPaniek)
			{
				// Jenk is started on every step an enemy stays within range. The first run sets
				// mDieNextHit, so a later run takes the kill branch; beingJenked stops that branch
				// from running twice for one enemy.
				rigidbody.angularVelocity = Vector3.zero;
				toTarget = nearestEnemy.transform.position - transform.position;
				RuntimeServices.SetProperty(toTarget, "y", 0);
				UnityRuntimeServices.Invoke(toTarget, "Normalize", new object[0], typeof(MonoBehaviour));
				RotateTo(Quaternion.LookRotation((Vector3)toTarget));
				StartCoroutine_Auto(Jenk(nearestEnemy));
				GameObject fatman = GameObject.Find("fatman4");
				// Plays the hit animation at full weight and 1.5 speed over the blend that
				// UpdateAnims sets.
				fatman.animation["hit"].enabled = true;
				fatman.animation["hit"].speed = 1.5f;
				fatman.animation["hit"].weight = 1f;
			}
			else
			{
				// While chasing a steak or panicking, the enemy is still struck, but without
				// turning toward it or playing the hit animation.
				StartCoroutine_Auto(Jenk(nearestEnemy));
			}
			GameObject player = GameObject.Find("Player");
			Vector3 toPlayer = player.transform.position - transform.position;
			float playerDist = toPlayer.magnitude;
			// Unlike enemies, the player distance keeps its height component.
			if (playerDist < jenkplayerdist)
			{
				JenkPlayer();
				GameObject fatman = GameObject.Find("fatman4");
				fatman.animation["hit"].enabled = true;
				fatman.animation["hit"].speed = 1.5f;
				fatman.animation["hit"].weight = 1f;
			}
			// Faces the player when closer than 3 units, unless busy with a steak or a panic.
			if (!(playerDist >= 3) && !chasingSteak && !inPaniek)
			{
				toTarget = player.transform.position - transform.position;
				RuntimeServices.SetProperty(toTarget, "y", 0);
				UnityRuntimeServices.Invoke(toTarget, "Normalize", new object[0], typeof(MonoBehaviour));
				RotateTo(Quaternion.LookRotation((Vector3)toTarget));
			}
		}
		UpdateAnims();
		// Dust is emitted only while speed exceeds 1.
		if (rigidbody.velocity.magnitude <= 1)
		{
			RuntimeServices.SetProperty(GameObject.Find("dust_fatguy").GetComponent(typeof(ParticleEmitter)), "emit", false);
		}
		else
		{
			RuntimeServices.SetProperty(GameObject.Find("dust_fatguy").GetComponent(typeof(ParticleEmitter)), "emit", true);
		}
	}

	public virtual void UpdateAnims()
	{
		// Each call moves every weight 0.1 toward its target and clamps it to 0..1. A full blend,
		// such as panic from 0 to 1, therefore takes 10 calls.
		GameObject fatman = GameObject.Find("fatman4");
		fatman.animation["walk"].enabled = true;
		fatman.animation["idle"].enabled = true;
		fatman.animation["panic"].enabled = true;
		fatman.animation["walk"].speed = 1.75f;
		fatman.animation["panic"].speed = 1.75f;
		if (inPaniek)
		{
			fatman.animation["panic"].weight = fatman.animation["panic"].weight + 0.1f;
			fatman.animation["idle"].weight = fatman.animation["idle"].weight - 0.1f;
			fatman.animation["walk"].weight = fatman.animation["walk"].weight - 0.1f;
		}
		else
		{
			fatman.animation["panic"].weight = fatman.animation["panic"].weight - 0.1f;
			if (chasingSteak)
			{
				fatman.animation["walk"].weight = fatman.animation["walk"].weight + 0.1f;
				fatman.animation["idle"].weight = fatman.animation["idle"].weight - 0.1f;
			}
			else
			{
				fatman.animation["walk"].weight = fatman.animation["walk"].weight - 0.1f;
				fatman.animation["idle"].weight = fatman.animation["idle"].weight + 0.1f;
			}
		}
		fatman.animation["walk"].weight = Mathf.Clamp(fatman.animation["walk"].weight, 0, 1f);
		fatman.animation["idle"].weight = Mathf.Clamp(fatman.animation["idle"].weight, 0, 1f);
		fatman.animation["panic"].weight = Mathf.Clamp(fatman.animation["panic"].weight, 0, 1f);
	}

	public virtual IEnumerator Jenk(object a_target)
	{
		// Horizontal unit direction to the target plus 1.5 upward, left unnormalized. Times 15, a
		// target along +x gets velocity (15, 22.5, 0).
		Vector3 target = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(a_target, "transform"), "position"), transform.position);
		target.y = 0;
		target.Normalize();
		target += new Vector3(0, 1.5f, 0);
		// Two-hit rule. The first hit only stuns; a hit with mDieNextHit already set kills.
		if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(a_target, "GetComponent", new object[1] { "EnemyController" }), "mDieNextHit")))
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(a_target, "GetComponent", new object[1] { "EnemyController" }), "beingJenked"), false))
			{
				// Flagged first, so further Jenk runs started by FixedUpdate skip this branch
				// while the 1.5 second wait below runs.
				RuntimeServices.SetProperty(RuntimeServices.Invoke(a_target, "GetComponent", new object[1] { "EnemyController" }), "beingJenked", true);
				object body = UnityRuntimeServices.GetProperty(a_target, "rigidbody");
				// Launch setup: zero drag, no constraints, a large angular velocity cap and a
				// random acceleration torque of up to 1000 per axis, so the enemy flies off
				// tumbling.
				RuntimeServices.SetProperty(body, "velocity", target * 15);
				// Each late-bound write to the fetched rigidbody is passed back to the target's
				// rigidbody member through the runtime's value-type change step.
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
				{
					new UnityRuntimeServices.MemberValueTypeChange(a_target, "rigidbody", body)
				});
				body = UnityRuntimeServices.GetProperty(a_target, "rigidbody");
				RuntimeServices.SetProperty(body, "drag", 0);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
				{
					new UnityRuntimeServices.MemberValueTypeChange(a_target, "rigidbody", body)
				});
				body = UnityRuntimeServices.GetProperty(a_target, "rigidbody");
				RuntimeServices.SetProperty(body, "angularDrag", 0);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
				{
					new UnityRuntimeServices.MemberValueTypeChange(a_target, "rigidbody", body)
				});
				body = UnityRuntimeServices.GetProperty(a_target, "rigidbody");
				RuntimeServices.SetProperty(body, "maxAngularVelocity", 10000);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
				{
					new UnityRuntimeServices.MemberValueTypeChange(a_target, "rigidbody", body)
				});
				body = UnityRuntimeServices.GetProperty(a_target, "rigidbody");
				RuntimeServices.SetProperty(body, "constraints", RigidbodyConstraints.None);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
				{
					new UnityRuntimeServices.MemberValueTypeChange(a_target, "rigidbody", body)
				});
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(a_target, "rigidbody"), "AddTorque", new object[4]
				{
					UnityEngine.Random.value * 1000,
					UnityEngine.Random.value * 1000,
					UnityEngine.Random.value * 1000,
					ForceMode.Acceleration
				}, typeof(MonoBehaviour));
				// One point per kill, added through the player's PlayerController.
				UnityRuntimeServices.Invoke(GameObject.Find("Player").GetComponent("PlayerController"), "UpdateScore", new object[1] { 1 }, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(GameObject.Find("Player").GetComponent("SoundPlayer"), "PlayPunch", new object[0], typeof(MonoBehaviour));
				// The enemy type is read once here. It chooses both the scream and the drop
				// variant below.
				object enemyType = UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(a_target, "GetComponent", new object[1] { "EnemyController" }), "mType");
				UnityRuntimeServices.Invoke(GameObject.Find("Player").GetComponent("SoundPlayer"), "PlayScream", new object[1] { enemyType }, typeof(MonoBehaviour));
				killcounter = killcounter + 1;
				killtimer = 50;
				// Example: with kills each within 50 steps of the last, the fifth kill makes
				// killcounter 5. That plays PlayBaseball and restarts the combo.
				if (killcounter > 4)
				{
					UnityRuntimeServices.Invoke(GameObject.Find("Player").GetComponent("SoundPlayer"), "PlayBaseball", new object[0], typeof(MonoBehaviour));
					killcounter = 0;
					killtimer = 0;
				}
				// Blood and smack effects are moved 1.5 above the target, and one particle each is
				// emitted.
				GameObject.Find("Blood_particle").transform.position = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(a_target, "transform"), "position"), new Vector3(0, 1.5f, 0));
				UnityRuntimeServices.Invoke(GameObject.Find("Blood_particle").GetComponent(typeof(ParticleEmitter)), "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
				GameObject smack = GameObject.Find("smack_particle");
				object stars = GameObject.Find("stars").GetComponent(typeof(ParticleEmitter));
				object boingText = GameObject.Find("boingtext").GetComponent(typeof(ParticleEmitter));
				smack.transform.position = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(a_target, "transform"), "position"), new Vector3(0, 1.5f, 0));
				UnityRuntimeServices.Invoke(stars, "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(boingText, "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
				// Turns off every particle emitter under the target. UnityRuntimeServices.Update
				// writes each changed element back through the enumerator.
				object particles3 = UnityRuntimeServices.Invoke(a_target, "GetComponentsInChildren", new object[1] { typeof(ParticleEmitter) }, typeof(MonoBehaviour));
				IEnumerator emitters = UnityRuntimeServices.GetEnumerator(particles3);
				while (emitters.MoveNext())
				{
					object emitter = emitters.Current;
					RuntimeServices.SetProperty(emitter, "emit", false);
					UnityRuntimeServices.Update(emitters, emitter);
				}
				// Random.Range with ints excludes the upper bound, so dropKind is 0 to 3 and picks
				// one of four drop kinds.
				int dropKind = UnityEngine.Random.Range(0, 4);
				object drop = null;
				object position = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(a_target, "transform"), "position");
				// Helmets spawn 2 units above the enemy; every other drop spawns 1 unit above.
				if (dropKind == 0)
				{
					// mType 0 gives the base prefab, 1 the _Armor one, and any other value the
					// _Speed one.
					if (RuntimeServices.EqualityOperator(enemyType, 0))
					{
						drop = UnityEngine.Object.Instantiate(helmetPrefab, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 2, 0)), Quaternion.identity);
					}
					else if (RuntimeServices.EqualityOperator(enemyType, 1))
					{
						drop = UnityEngine.Object.Instantiate(helmetPrefab_Armor, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 2, 0)), Quaternion.identity);
					}
					else
					{
						drop = UnityEngine.Object.Instantiate(helmetPrefab_Speed, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 2, 0)), Quaternion.identity);
					}
				}
				else if (dropKind == 1)
				{
					if (RuntimeServices.EqualityOperator(enemyType, 0))
					{
						drop = UnityEngine.Object.Instantiate(shieldPrefab, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 1, 0)), Quaternion.identity);
					}
					else if (RuntimeServices.EqualityOperator(enemyType, 1))
					{
						drop = UnityEngine.Object.Instantiate(shieldPrefab_Armor, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 1, 0)), Quaternion.identity);
					}
					else
					{
						drop = UnityEngine.Object.Instantiate(shieldPrefab_Speed, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 1, 0)), Quaternion.identity);
					}
				}
				else if (dropKind == 2)
				{
					// Only mType 1 changes the sword; types 0 and 2 and any others get the base
					// swordPrefab.
					if (RuntimeServices.EqualityOperator(enemyType, 1))
					{
						drop = UnityEngine.Object.Instantiate(swordPrefab_Armor, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 1, 0)), Quaternion.identity);
					}
					else
					{
						drop = UnityEngine.Object.Instantiate(swordPrefab, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 1, 0)), Quaternion.identity);
					}
				}
				else if (dropKind == 3)
				{
					// Sandals keep the enemy's rotation; the other drops spawn unrotated.
					drop = UnityEngine.Object.Instantiate(sandalsPrefab, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", position, new Vector3(0, 1, 0)), (Quaternion)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(a_target, "transform"), "rotation"));
				}
				// Only drop kinds 0 to 2 get a rigidbody setup here.
				if (dropKind != 3)
				{
					object dropBody = UnityRuntimeServices.GetProperty(drop, "rigidbody");
					// Drops fly off with the same velocity as the enemy, but with drag 1 and a
					// smaller random torque of up to 500 per axis.
					RuntimeServices.SetProperty(dropBody, "velocity", target * 15);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
					{
						new UnityRuntimeServices.MemberValueTypeChange(drop, "rigidbody", dropBody)
					});
					dropBody = UnityRuntimeServices.GetProperty(drop, "rigidbody");
					RuntimeServices.SetProperty(dropBody, "drag", 1);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
					{
						new UnityRuntimeServices.MemberValueTypeChange(drop, "rigidbody", dropBody)
					});
					dropBody = UnityRuntimeServices.GetProperty(drop, "rigidbody");
					RuntimeServices.SetProperty(dropBody, "angularDrag", 1);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
					{
						new UnityRuntimeServices.MemberValueTypeChange(drop, "rigidbody", dropBody)
					});
					dropBody = UnityRuntimeServices.GetProperty(drop, "rigidbody");
					RuntimeServices.SetProperty(dropBody, "maxAngularVelocity", 10000);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
					{
						new UnityRuntimeServices.MemberValueTypeChange(drop, "rigidbody", dropBody)
					});
					dropBody = UnityRuntimeServices.GetProperty(drop, "rigidbody");
					RuntimeServices.SetProperty(dropBody, "constraints", RigidbodyConstraints.None);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
					{
						new UnityRuntimeServices.MemberValueTypeChange(drop, "rigidbody", dropBody)
					});
					UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(drop, "rigidbody"), "AddTorque", new object[4]
					{
						UnityEngine.Random.value * 500,
						UnityEngine.Random.value * 500,
						UnityEngine.Random.value * 500,
						ForceMode.Acceleration
					}, typeof(MonoBehaviour));
				}
				// The enemy stays in the scene for 1.5 seconds of flight before the object passed
				// as a_target is destroyed.
				yield return new WaitForSeconds(1.5f);
				UnityEngine.Object.Destroy((UnityEngine.Object)RuntimeServices.Coerce(a_target, typeof(UnityEngine.Object)));
			}
		}
		else
		{
			// First hit: marks the enemy for death, calls its GetStunned and knocks it back with
			// the same velocity as the kill. Punch sound and hit effects play, but no score or
			// drop.
			RuntimeServices.SetProperty(RuntimeServices.Invoke(a_target, "GetComponent", new object[1] { "EnemyController" }), "mDieNextHit", true);
			UnityRuntimeServices.Invoke(RuntimeServices.Invoke(a_target, "GetComponent", new object[1] { "EnemyController" }), "GetStunned", new object[0], typeof(MonoBehaviour));
			object body = UnityRuntimeServices.GetProperty(a_target, "rigidbody");
			RuntimeServices.SetProperty(body, "velocity", target * 15);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
			{
				new UnityRuntimeServices.MemberValueTypeChange(a_target, "rigidbody", body)
			});
			UnityRuntimeServices.Invoke(GameObject.Find("Player").GetComponent("SoundPlayer"), "PlayPunch", new object[0], typeof(MonoBehaviour));
			GameObject.Find("Blood_particle").transform.position = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(a_target, "transform"), "position"), new Vector3(0, 1.5f, 0));
			UnityRuntimeServices.Invoke(GameObject.Find("Blood_particle").GetComponent(typeof(ParticleEmitter)), "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
			GameObject smack = GameObject.Find("smack_particle");
			object stars = GameObject.Find("stars").GetComponent(typeof(ParticleEmitter));
			object boingText = GameObject.Find("boingtext").GetComponent(typeof(ParticleEmitter));
			smack.transform.position = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(a_target, "transform"), "position"), new Vector3(0, 1.5f, 0));
			UnityRuntimeServices.Invoke(stars, "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(boingText, "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
		}
	}

	public virtual void JenkPlayer()
	{
		GameObject player = GameObject.Find("Player");
		// The direction is not flattened before the upward 1 is added. Example: a player 1 unit
		// away along +x gives (1,1,0) times 25, so velocity (25, 25, 0).
		Vector3 pushDir = player.transform.position - transform.position;
		pushDir.Normalize();
		pushDir += new Vector3(0, 1, 0);
		player.rigidbody.velocity = pushDir * 25;
		// Costs 5 health on every call, so every fixed step the player stays within 2.25 units.
		UnityRuntimeServices.Invoke(player.GetComponent("PlayerController"), "UpdateHealth", new object[1] { -5 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(GameObject.Find("Player").GetComponent("SoundPlayer"), "PlayPunch", new object[0], typeof(MonoBehaviour));
		// Blood is placed 1.3 above the player and smack 1.5 above.
		GameObject.Find("Blood_particle").transform.position = player.transform.position + new Vector3(0, 1.3f, 0);
		UnityRuntimeServices.Invoke(GameObject.Find("Blood_particle").GetComponent(typeof(ParticleEmitter)), "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
		GameObject smack = GameObject.Find("smack_particle");
		object stars = GameObject.Find("stars").GetComponent(typeof(ParticleEmitter));
		object boingText = GameObject.Find("boingtext").GetComponent(typeof(ParticleEmitter));
		smack.transform.position = player.transform.position + new Vector3(0, 1.5f, 0);
		UnityRuntimeServices.Invoke(stars, "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(boingText, "Emit", new object[1] { 1 }, typeof(MonoBehaviour));
	}

	public virtual void OhGodMouse()
	{
		// The scream plays only on entering panic. Repeated calls while already panicking do
		// nothing.
		if (!inPaniek)
		{
			UnityRuntimeServices.Invoke(GameObject.Find("Player").GetComponent("SoundPlayer"), "PlayFemaleScream", new object[0], typeof(MonoBehaviour));
			inPaniek = true;
		}
	}

	public virtual void MouseNoMore()
	{
		// Ends the panic and clears the spawner's mouseActive flag.
		inPaniek = false;
		RuntimeServices.SetProperty(GameObject.Find("Player").GetComponent("EnemySpawner"), "mouseActive", false);
	}

	public virtual void RotateTo(object rotateto)
	{
		// Turns at most 4 degrees per call toward the goal. A 90 degree turn takes 23 calls, the
		// last one covering 2 degrees. Several calls in one step add up, each starting from the
		// rotation the previous call left.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, (Quaternion)rotateto, 4);
	}

	public virtual void Main()
	{
	}
}
