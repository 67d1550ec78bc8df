/*
 * Calls GP_Interface.Instance.Init in Awake and does nothing else.
 */
using UnityEngine;

public class GooglePlay : MonoBehaviour {

	void Awake() {
		GP_Interface.Instance.Init ();
	}

	void Start () {
	}

	void Update () {
	}
}
