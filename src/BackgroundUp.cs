/*
 * Scrolling background variant with its own speed, moving left at 7 units per second by default,
 * and a single sprite set. It follows Owl.OnStartMove, snaps onto subBg once the camera comes
 * within offsetX of it, and on a track change returns to the start x and shows
 * scBgSprite[musicIndex] on every renderer.
 */
using UnityEngine;

public class BackgroundUp : MonoBehaviour {

	public GameObject subBg;
	public SpriteRenderer[] bgSprits;
	public Sprite[] scBgSprite;
	public float offsetX;
	private bool isStart = false;
	public float speedX = -7f;
	protected float mCameraPosX;

	void Awake () {
		Init ();
	}

	private void Init() {
		mCameraPosX = Camera.main.transform.position.x;
		Owl.OnStartMove += IsOwlMove;
		SoundHelper.OnChangeMusic += ChangeMusic;
		SoundHelper.OnRetryGame += RetryGame;
	}

	void Start () {
	}

	void Update () {
		if (isStart) {
			transform.position += Vector3.right * speedX * Time.deltaTime;
		}
		// For example, camera at 10 and subBg at 7 give 3, which snaps for any offsetX of 3 or
		// more.
		if (Camera.main.transform.position.x - subBg.transform.position.x <= offsetX) {
			transform.position = subBg.transform.position;
		}
	}

	private void IsOwlMove(bool move) {
		isStart = move;
	}

	private void ChangeMusic(int musicIndex, int bpm) {
		// Unlike Background, the height is kept; only x goes back to the camera x saved in Awake.
		transform.position = new Vector3 (mCameraPosX, transform.position.y, transform.position.z);
		ChangeBgUp (musicIndex);
	}

	private void RetryGame() {
		Camera.main.transform.position = new Vector3 (mCameraPosX, Camera.main.transform.position.y, Camera.main.transform.position.z);
		transform.position = new Vector3 (mCameraPosX, transform.position.y, transform.position.z);
	}

	private void ChangeBgUp(int musicIndex) {
		for (int i = 0; i < bgSprits.Length; i++) {
			bgSprits [i].sprite = scBgSprite [musicIndex];
		}
	}
}
