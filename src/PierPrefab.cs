/*
 * A pier that plays shake on every SoundHelper beat until Treaded switches it to warp; ProducePier
 * clones this object at x = -posX and height PierY.
 */
using UnityEngine;

public class PierPrefab : MonoBehaviour {
	public float PierY;
	public bool isHighPier;
	private bool isTreaded = false;

	private Animator animator;

	// Use this for initialization
	private void Awake () {
		SoundHelper.OnBeatUpdate += Shake;
		animator = gameObject.GetComponent<Animator>();
	}
	
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	public GameObject ProducePier(float posX) {
		return Instantiate(gameObject, Vector3.left * posX + Vector3.up * PierY, Quaternion.identity ) as GameObject;
	}

	private void Shake(int beat) {
		if(!isTreaded) {
			animator.Play("shake");
		}
	}
	
	public void Treaded() {
		animator.Play("warp");
		isTreaded = true;
	}

	/// <summary>
	/// Unsubscribing keeps the static beat event from calling a destroyed pier.
	/// </summary>
	private void OnDestroy() {
		SoundHelper.OnBeatUpdate -= Shake;
	}
}
