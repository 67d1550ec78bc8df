/*
 * Moves the object right at speedX while the owl is moving. Once it is flyX or more right of its
 * start, it jumps back by twice flyX. With the defaults and a start of 0, it goes from about 10.24
 * back to -10.24.
 */
using UnityEngine;

public class StarFly : MonoBehaviour
{
    private float startX;
    public float speedX = 2.5f;
    public float flyX = 10.24f;
    private bool isMove = true;

    void Awake()
    {
        startX = transform.localPosition.x;
        Owl.OnStartMove += StartMove;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        transform.localPosition += Vector3.right * speedX * Time.deltaTime;
        if (transform.localPosition.x - startX >= flyX)
        {
            transform.localPosition += Vector3.left * flyX * 2;
        }
    }

    void StartMove(bool move)
    {
        isMove = move;
    }
}
