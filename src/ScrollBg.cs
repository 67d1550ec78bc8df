/*
 * Moves right at speedX while the owl moves, and snaps onto subBg whenever the camera x is at most
 * subBg's x plus 2.
 */
using UnityEngine;

public class ScrollBg : MonoBehaviour {

	public float speedX;
	public GameObject subBg;
	private bool isStart = false;

	void IsOwlMove(bool move) {
		isStart = move;
	}

	void Start () {
		Owl.OnStartMove += IsOwlMove;
	}

	void Update () {
		if (isStart && speedX != 0) {
			transform.position += (Vector3.right * speedX * Time.deltaTime);
		}
		// With subBg at 10, any camera x up to 12 snaps, including positions left of subBg.
		if (Camera.main.transform.position.x <= subBg.transform.position.x + 2) {
			transform.position = subBg.transform.position;
		}
	}
}
