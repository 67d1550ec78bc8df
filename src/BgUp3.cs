/*
 * When BeatHelper reports a jump to the next scene on track 2, activates the planet and calls its
 * JumpToNextScene.
 */
using UnityEngine;

public class BgUp3 : MonoBehaviour {

	public GameObject planet;

	void Start () {
		BeatHelper.OnJumpToNextScene += JumpToNextScene;
	}

	void Update () {
	}

	private void JumpToNextScene(int musicIndex) {
		if (musicIndex == 2) {
			planet.SetActive (true);
			planet.GetComponent<Planet> ().JumpToNextScene ();
		}
	}
}
