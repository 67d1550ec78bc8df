/*
 * Moves right at speedX per second, and once disFromCamera or more ahead of the camera jumps back
 * twice that distance, e.g. from camera plus 10.24 to camera minus 10.24.
 */
using UnityEngine;

public class Fly : MonoBehaviour {

	private Transform mainCameraTransform;
	public float disFromCamera = 10.24f;
	public float speedX = 3;

	void Awake () {
		mainCameraTransform = Camera.main.transform;
	}
	
	void Start () {
	}
	
	void Update () {
		if (transform.position.x - mainCameraTransform.position.x >= disFromCamera) {
			transform.position += Vector3.left * disFromCamera * 2;
		} else {
			transform.position += Vector3.right * speedX * Time.deltaTime;
		}
	}
}
