/*
 * Pickup destroyed once offscreen; when the owl touches it on a successful beat it plays "eated"
 * and adds one life.
 */
using UnityEngine;

public class Health : MonoBehaviour {

	private Animator mAnimator;

	void Start () {
		mAnimator = gameObject.GetComponent<Animator> ();
	}

	void OnBecameInvisible () {
		Destroy (gameObject);
	}

	void OnTriggerEnter2D(Collider2D other) {
		Owl owl = other.gameObject.GetComponent<Owl> ();
		if (owl.IsBeatSuccess) {
			mAnimator.Play ("eated");
			RunScoreHelper.Instance.ChangeLife (1, -1);
		}
	}

}
