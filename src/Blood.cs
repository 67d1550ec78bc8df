/*
 * Moves this overlay to the main camera's x and y, with z at 0, every frame, and plays its "Blood"
 * animation on each life change that is a loss.
 */
using UnityEngine;

public class Blood : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
        AddDelegate();
	}

    public void AddDelegate()
    {
        RunScoreHelper.OnChangeLife += ChangeLife;
    }
	
	void Start () 
	{
	}

	void Update () 
	{
        Vector3 v3 = Camera.main.transform.position;
        transform.position = new Vector3(v3.x, v3.y, 0);

	}

    private void ChangeLife(int lifes, bool addLife)
    {
        if (!addLife)
        gameObject.GetComponent<Animator>().Play("Blood");
    }
}
