using UnityEngine;

/// <summary>
/// Singleton on the object named "Main Camera". Keeps the camera at the distance from Target that it
/// had when Target was set: x always, y unless lockCameraY; nothing while lockCamera.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    private static CameraFollow _instance = null;

    public static CameraFollow Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("Main Camera");
                if (go != null)
                {
                    _instance = go.GetComponent<CameraFollow>();
                }
            }

            return _instance;
        }
    }

    public bool lockCamera;

    public bool lockCameraY;

    private Transform mTarget;

    private Vector3 mOffset;

    private Vector3 mStartPos;

    public Transform Target
    {
        get
        {
            return mTarget;
        }
        set
        {
            mTarget = value;
            if (mTarget != null)
            {
                mOffset = transform.position - mTarget.position;
            }
        }
    }

    void Awake()
    {
        mStartPos = transform.position;
    }

    void LateUpdate()
    {
        if (mTarget == null || lockCamera)
        {
            return;
        }

        float y = lockCameraY ? transform.position.y : mTarget.position.y + mOffset.y;
        transform.position = new Vector3(mTarget.position.x + mOffset.x, y, transform.position.z);
    }

    public void RetryGame()
    {
        transform.position = mStartPos;
        lockCamera = false;
    }

    void OnDestroy()
    {
        _instance = null;
    }
}
