/*
 * On each track change activates only scenes[musicIndex]; an index past the array hides every
 * scene.
 */
using UnityEngine;

public class SceneCtrl : MonoBehaviour {

	public GameObject[] scenes;

	void Awake () {
		SoundHelper.OnChangeMusic += ChangeMusic;
	}

	void Start () {
	}

	void Update () {
	}

	private void ChangeMusic(int musicIndex, int bpm) {
		for (int i = 0; i < scenes.Length; i++) {
			scenes [i].SetActive (musicIndex == i);
		}
	}
}
