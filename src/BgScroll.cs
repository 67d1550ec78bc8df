/*
 * Keeps this object active for track 0 only and deactivates it for any later track.
 */
using UnityEngine;

public class BgScroll : MonoBehaviour {

	void Awake () {
		SoundHelper.OnChangeMusic += ChangeMusic;
	}

	void Start () {
	}

	void Update () {
	}

	public void ChangeMusic(int musicIndex, int bpm) {
		if (musicIndex > 0) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
		}
	}
}
