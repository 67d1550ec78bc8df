/*
 * Scrolls a background sideways at speedX while the owl moves, and moves it onto subBg's position
 * whenever the camera comes within offsetX of subBg. Handlers hooked to Owl and SoundHelper events
 * in Awake start or stop the scroll, set sprites, sorting order and height for a new track, and
 * return it to the start x on retry.
 */
using UnityEngine;

public class Background : MonoBehaviour {

	public GameObject subBg;
	public SpriteRenderer[] bgSprits;
	public int[] bgLayerOrder;
	public Sprite[] scBgSprite;
	[Range(0, 4)]
	public float offsetX;
	public float[] offsetY;
	private bool isStart = false;
	public float speedX = 1f;
	/// <summary>
	/// Camera x read in Awake, reused as the home x for track changes and retries.
	/// </summary>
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
		if (Camera.main.transform.position.x - subBg.transform.position.x <= offsetX) {
			transform.position = subBg.transform.position;
		}
	}
		
    public virtual void ChangeMusic(int musicIndex, int bpm) {
		transform.position = new Vector3 (mCameraPosX, offsetY[musicIndex], transform.position.z);
		for (int i = 0; i < bgSprits.Length; i++) {
			bgSprits [i].sprite = scBgSprite [musicIndex];
			// Sorting order changes only when bgLayerOrder has an entry for the track; offsetY and
			// scBgSprite need one for every index used.
			if (musicIndex < bgLayerOrder.Length) {
				bgSprits [i].sortingOrder = bgLayerOrder [musicIndex];
			}
		}
	}

	private void IsOwlMove(bool move) {
		isStart = move;
	}

	private void RetryGame() {
		Camera.main.transform.position = new Vector3 (mCameraPosX, Camera.main.transform.position.y, Camera.main.transform.position.z);
		transform.position = new Vector3 (mCameraPosX, transform.position.y, transform.position.z);
	}
}
