/*
 * Each physics step steers this body toward "FatGuy" on the horizontal plane, with a small random
 * wobble and a drifting side angle, and pushes it forward.
 */
using UnityEngine;

[System.Serializable]
public class Mouse : MonoBehaviour {
	float addedangle = 0;
	bool goingleft = false;
	public
	virtual void Start () {
		addedangle = 0;
	}
	
	public
	virtual void FixedUpdate () {
		Vector3 target = GameObject.Find("FatGuy").transform.position;
		Vector3 targetDirectiondistance = (target - transform.position);
		targetDirectiondistance.y = 0;
		// Calls are sent only below 5 or above 6 units, so nothing flips at a single edge, and
		// they repeat every step.
		if ((targetDirectiondistance.magnitude < 5)) {
			GameObject.Find("FatGuy").GetComponent<FatGuyScript>().OhGodMouse();
		}
		else
		if ((targetDirectiondistance.magnitude > 6)) {
			GameObject.Find("FatGuy").GetComponent<FatGuyScript>().MouseNoMore();
		}
		Vector3 targetDirection = (target - transform.position);
		targetDirection.y = 0;
		targetDirection.Normalize();
		Vector3 mod = Random.insideUnitSphere;
		mod.y = 0;
		targetDirection += (mod * 0.1f);
		targetDirection.Normalize();
		if (goingleft) {
			addedangle += (Random.value * 2);
			// The chance to turn back grows with the drift: at addedangle 50 it is 2 in 50, or 4%
			// per step.
			if ((Random.Range(0f,50f) < (1 + (addedangle / 50)))) {
				goingleft = false;
			}
		}
		else {
			addedangle -= (Random.value * 2);
			if ((Random.Range(0f,50f) < (1 + ((-addedangle) / 50)))) {
				goingleft = true;
			}
		}
		Quaternion dirRotation = (Quaternion.LookRotation(targetDirection) * Quaternion.Euler(0, addedangle, 0));
		transform.rotation = dirRotation;
		Vector3 lv = (31) * transform.forward;
		// Pushes only while more than 3.5 units away, along a forward that includes the drift
		// angle.
		if ((targetDirectiondistance.magnitude > 3.5)) {
			rigidbody.AddForce(lv);
		}
	}
}
