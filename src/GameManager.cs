/*
 * Switches the game between home, battle and in-game UI screens by instantiating and destroying
 * prefabs. Each Load method destroys any previous copy before creating a new one, and each Remove
 * method destroys and forgets its copy. The public transition methods combine these: one path goes
 * from home to battle, and two go back to home. Awake opens on the home UI.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance = null;

    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = GameObject.Find("GameManager");

                if (obj != null)
                {
                    _instance = obj.GetComponent<GameManager>();
                }
            }

            return _instance;
        }
    }

    // ============ 资源 \ 加载 \ 销毁 ============
    private GameObject mBattle;
    private GameObject mGameUI;
    private GameObject mHomeUI;

    public Transform mUIRoot;

    public GameObject battlePrefab;
    public GameObject gameUIPrefab;
    public GameObject homeUIPrefab;

    /// <summary>
    /// Awake requests a 120 fps target and shows the home UI at startup.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 120;

        LoadHomeUI();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LoadBattleScene()
    {
        if (mBattle != null)
        {
            Destroy(mBattle);
        }

        // The battle scene is left at the hierarchy root; only the UI prefabs are parented under
        // mUIRoot.
        mBattle = Instantiate(battlePrefab, Vector3.zero, Quaternion.identity) as GameObject;
    }

    private void RemoveBattleScene()
    {
        if (mBattle != null)
        {
            Destroy(mBattle);
            mBattle = null;
        }
    }

    private void LoadHomeUI()
    {
        if (mHomeUI != null)
        {
            Destroy(mHomeUI);
        }

        mHomeUI = Instantiate(homeUIPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        // 为了让sysmbol 本地化
        mHomeUI.transform.SetParent(mUIRoot, false);
    }

    private void RemoveHomeUI()
    {
        if (mHomeUI != null)
        {
            Destroy(mHomeUI);
            mHomeUI = null;
        }
    }

    private void LoadGameUI()
    {
        if (mGameUI != null)
        {
            Destroy(mGameUI);
        }

        mGameUI = Instantiate(gameUIPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        // 为了让sysmbol 本地化
        mGameUI.transform.SetParent(mUIRoot, false);
    }

    private void RemoveGameUI()
    {
        if (mGameUI != null)
        {
            Destroy(mGameUI);
            mGameUI = null;
        }
    }

    public void PauseToHome()
    {
        // The home UI is created before the battle objects are torn down.
        LoadHomeUI();
        RemoveGameUI();
        RemoveBattleScene();
    }

    public void GameoverToHome()
    {
        // Releases both camera locks before returning home, so the home screen is not held by the
        // battle camera state.
        CameraFollow.Instance.lockCamera = false;
        CameraFollow.Instance.lockCameraY = false;

        LoadHomeUI();
        RemoveBattleScene();
        RemoveGameUI();
    }

    public void HomeToBattle()
    {
        // Battle objects and game UI are created before the home UI is removed.
        LoadBattleScene();
        LoadGameUI();
        RemoveHomeUI();
    }
}
