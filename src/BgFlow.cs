/*
 * Shifts bgLayer opposite to each move reported by Owl.OnMoveUp, scaled by speedScale, and wraps
 * it vertically between bg1 and bg2. flowUp holds the direction: 1 up, 2 down, 0 level. Any track
 * change after the first resets the layer's y and moves this object to changeSceneY.
 */
using UnityEngine;

public class BgFlow : MonoBehaviour {

	public GameObject bgLayer;
	public GameObject bg1;
	public GameObject bg2;
	public Transform subBgLeft;
	public float changeSceneY;
	/// <summary>
	/// Starting local positions of bg1 and bg2; their y gap is the wrap distance used when flowing
	/// down.
	/// </summary>
	private Vector3 bg1Pos;
	private Vector3 bg2Pos;
	public Transform targetToFollow;
	private int flowUp;
	public float speedScale = 1;

	void Awake () {
		bg1Pos = bg1.transform.localPosition;
		bg2Pos = bg2.transform.localPosition;
		Owl.OnMoveUp += Flow;
		SoundHelper.OnChangeMusic += ChangeMusic;
	}

	void Start () {
	}

	void Update () {
	}

	private void CheckFlowDirect(float y) {
		if (y > 0 && flowUp != 1) {
			flowUp = 1;
		} else if (y < 0 && flowUp != 2) {
			flowUp = 2;
		} else  if (y == 0 && flowUp != 0) {
			// Level movement resets the layer only while the target is below y 5; otherwise the
			// last direction stays.
			if (targetToFollow.position.y < 5) {
				flowUp = 0;
				bgLayer.transform.localPosition = new Vector3 (bgLayer.transform.localPosition.x, 0, 0);
			}
		}
	}

	private void Flow(float x_, float y_) {
		float x = speedScale * x_;
		float y = speedScale * y_;
		CheckFlowDirect (y);
		bgLayer.transform.localPosition += new Vector3 (-x, -y, 0);
		if (flowUp == 1 && bg2.transform.position.y <= transform.position.y) {
			bgLayer.transform.position = new Vector3 (bgLayer.transform.position.x, bg2.transform.position.y, 0);
		} else if (flowUp == 2 && bg1.transform.position.y >= transform.position.y) {
			// For example, bg1 at y 3 with an original gap of 10 puts the layer at y -7.
			bgLayer.transform.position = new Vector3 (bgLayer.transform.position.x, bg1.transform.position.y - (bg2Pos.y - bg1Pos.y), 0);
		}
		// Within 2.4 units of subBgLeft, the layer's x is set to subBgLeft's x.
		if (transform.position.x <= subBgLeft.position.x + 2.4f) {
			bgLayer.transform.position = new Vector3 (subBgLeft.position.x, bgLayer.transform.position.y, 0);
		}
	}

	private void ChangeMusic(int musicIndex, int bpm) {
		if (musicIndex > 0) {
			bgLayer.transform.localPosition = new Vector3 (bgLayer.transform.localPosition.x, 0, 0);
			transform.localPosition = new Vector3 (transform.localPosition.x, changeSceneY, 0);
			flowUp = 0;
		}
	}
}
