/*
 * Background that follows the target's x in every LateUpdate and shows bgs[musicIndex] after each
 * track change. When Owl.OnBgNotFollowOwl fires, the target is cleared, and from then on the
 * background stays where it is.
 */
using UnityEngine;

public class LastBg : MonoBehaviour {

	public Transform targetToFollow;
	public Sprite[] bgs;
	public SpriteRenderer curSpriteRenderer;

	void Start () {
		SoundHelper.OnChangeMusic += ChangeMusic;
		Owl.OnBgNotFollowOwl += BgNotFollowOwl;
	}
	
	void Update () {
		
	}

	void LateUpdate() {
		if (targetToFollow == null) {
			return;
		}
		transform.position = new Vector3 (targetToFollow.position.x, transform.position.y, transform.position.z);
	}

	private void ChangeMusic(int musicIndex, int bpm) {
		ChangeBg (musicIndex);
	}

	private void ChangeBg(int musicIndex) {
		curSpriteRenderer.sprite = bgs [musicIndex];
	}

	private void BgNotFollowOwl() {
		targetToFollow = null;
	}
}
