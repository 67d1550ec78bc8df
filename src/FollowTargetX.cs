/*
 * Copies the target's x onto this object in every LateUpdate, keeping its own y and z.
 */
using UnityEngine;

public class FollowTargetX : MonoBehaviour {

	public Transform targetTransform;
	
	void Start () {
		
	}
	
	void Update () {
		
	}

	void LateUpdate() {
		transform.position = new Vector3 (targetTransform.position.x, transform.position.y, transform.position.z);
	}
}
