/*
 * Moves a transition background right while the owl moves, and snaps it onto subBg once the camera
 * is within 1.2 units of subBg in x. A music change or a retry returns it to the camera's x as
 * captured in Awake.
 */
using UnityEngine;

public class TransitionBg : MonoBehaviour {
	
    protected float mCameraPosX;
    public GameObject subBg;
    public float speedX = 1f;
    private bool isStart = false;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        mCameraPosX = Camera.main.transform.position.x;
        Owl.OnStartMove += IsOwlMove;
        SoundHelper.OnChangeMusic += ChangeMusic;
        SoundHelper.OnRetryGame += RetryGame;
    }

	void Start () {
	}
	
	// Update is called once per frame
    void Update()
    {
        if (isStart)
            transform.position += Vector3.right * speedX * Time.deltaTime;
        if (Camera.main.transform.position.x - subBg.transform.position.x <= 1.2f)
        {
            transform.position = subBg.transform.position;
        }
    }

    public virtual void ChangeMusic(int musicIndex, int bpm)
    {
        transform.position = new Vector3(mCameraPosX, transform.position.y, transform.position.z);        
    }

    private void IsOwlMove(bool move)
    {
        isStart = move;
    }

    private void RetryGame()
    {
        transform.position = new Vector3(mCameraPosX, transform.position.y, transform.position.z);
    }
}
