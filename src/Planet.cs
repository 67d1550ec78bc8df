using UnityEngine;

public class Planet : MonoBehaviour
{
    void Awake()
    {
        
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Plays the shaking animation; reached after a 2 second delay from JumpToNextScene.
    /// </summary>
    private void PlayFall()
    {
        gameObject.GetComponent<Animator>().Play("shakingstar");
    }

    private void MusicOver()
    {
        PlayFall();
    }

    public void JumpToNextScene()
    {
        Invoke("PlayFall", 2);
    }
}
