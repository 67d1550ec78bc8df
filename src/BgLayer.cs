/*
 * On each track change, activates only transitionBg[musicIndex - 1], so track 0 hides them all.
 */
using UnityEngine;

public class BgLayer : MonoBehaviour {

	public GameObject[] transitionBg;

	void Awake () {
		SoundHelper.OnChangeMusic += ChangeMusic;
	}

	void Start () {
	}

	void Update () {
	}

	private void ChangeMusic(int musicIndex, int bpm) {
		for (int i = 0; i < transitionBg.Length; i++) {
			transitionBg [i].SetActive (musicIndex == (i + 1));
		}
	}
}
