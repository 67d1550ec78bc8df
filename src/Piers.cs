/*
 * Spawns the platforms the player steps on from beat data, one slot per beat index, and keeps a
 * sliding window of recent slots keyed by index. Update spawns the next slot when the slot
 * PierNum-1 behind the newest is missing, or when that slot lies more than 11.36 units right of
 * the camera in x. ProducePier advances the index and creates either a prefab pier, with an
 * optional health pickup, or an empty placeholder. It then destroys the slot PierNum behind. Retry
 * or a music change clears everything and restarts from the beat-0 placeholder.
 */
using UnityEngine;
using System.Collections;

public class Piers : MonoBehaviour
{
    /// <summary>
    /// Because ProducePier destroys the slot PierNum behind the newest, mPiers keeps at most six
    /// slots, indices mIndex-5 through mIndex.
    /// </summary>
    private const int PierNum = 6;
    /// <summary>
    /// Index of the newest slot; 0 means only the placeholder exists.
    /// </summary>
    private int mIndex;
    /// <summary>
    /// Maps slot index to either a pier prefab instance or an empty object named "null" for beats
    /// without a pier.
    /// </summary>
    private Hashtable mPiers = new Hashtable();

    /// <summary>
    /// Maps beat index to health pickup; entries are removed only by RetryGame.
    /// </summary>
    private Hashtable mHealths = new Hashtable();
    public GameObject treePrefab;
    public GameObject elephantPrefab;
    public GameObject giraffePrefab;
    public GameObject stumpPrefab;
    public GameObject alpacaPrefab;
    public GameObject rockPrefab;
    public GameObject branchePrefab;
    public GameObject wolfPrefab;
    public GameObject blackcloudPrefab;
    public GameObject cloudPrefab;
    public GameObject rainbowPrefab;
    public GameObject starPrefab;

	public GameObject healthPrefab;

    private Vector3 mStartPos;
    /// <summary>
    /// Spacing between consecutive beat slots; slot i is placed PierDis * i along the row.
    /// </summary>
    private float mPierDis = 3.5f;
	public float PierDis
	{ get{ return  mPierDis;} set{ mPierDis = value;}}
	
    private static Piers _instance = null;
    /// <summary>
    /// Lazily finds the object named "Piers" and caches its component. It returns null if that
    /// object is absent, and GameOver clears the cache.
    /// </summary>
    public static Piers Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("Piers");
                if (go != null)
                {
                    _instance = go.GetComponent<Piers>();
                }
            }
            return _instance;
        }
    }
	
    void Awake()
    {
        SoundHelper.OnRetryGame += RetryGame;
        SoundHelper.OnGameOver += GameOver;
    }
	
    // Use this for initialization
    void Start()
    {
        AddPier0();
    }

    /// <summary>
    /// Slot 0 is always an empty placeholder at the origin, so TreadPier skips it and Update has a
    /// reference slot before any beat spawns.
    /// </summary>
    void AddPier0()
    {
        GameObject go = new GameObject();
        go.transform.localPosition = Vector3.zero;
        go.transform.SetParent(transform, false);
        go.name = "null";
        mPiers[0] = go;
    }
	
    // Update is called once per frame
    void Update()
    {
        // With PierNum 6 this checks slot mIndex-5. From a fresh start, one slot spawns per frame
        // until mIndex reaches 5. After that a slot spawns only while slot mIndex-5 is more than
        // 11.36 units right of the camera.
        if (mPiers.Contains(mIndex - PierNum + 1))
        {
            GameObject go = (GameObject)mPiers[mIndex - PierNum + 1];
            if (Camera.main.transform.position.x - go.transform.position.x < -11.36)
            {
                ProducePier();
            }
        }
        else
        {
            ProducePier();
        }
    }

    /// <summary>
    /// A music change resets the row exactly like a retry.
    /// </summary>
    public void ChangeMusic()
    {
        RetryGame();
    }

    /// <summary>
    /// Empties the window and its pickups and restores the beat-0 placeholder so spawning restarts
    /// from index 1.
    /// </summary>
    private void RetryGame()
    {
        mIndex = 0;
        foreach (GameObject go in mPiers.Values)
        {
            Destroy(go);
        }
        mPiers.Clear();
        foreach (GameObject go in mHealths.Values)
        {
            Destroy(go);
        }
        mHealths.Clear();
        AddPier0();
    }

    //检查当前节奏是否有平台
    public bool HasPier(int index)
    {
        // Returns true only when beat data is loaded, the index is inside beat_list and
        // stilt_beats is positive.
        Beats beats = DataSampleManager.Instance.Beats;
        if (beats == null)
        {
            return false;
        }
        if (beats.beat_list.Count > index)
        {
            return beats.beat_list[index].stilt_beats > 0;
        }
        return false;
    }

    private GameObject PierGO(int index)
    {
        // The type stays empty when data is missing or the index is past the list. Unknown names,
        // including the empty one, fall back to the tree prefab.
        string type = string.Empty;
        Beats beats = DataSampleManager.Instance.Beats;
        if (beats != null)
        {
            if (beats.beat_list.Count > index)
            {
                type = beats.beat_list[index].stilt_name;
            }
        }

        GameObject go;
        GameObject prefab = treePrefab;
        if (type == "Elephant")
        {
            prefab = elephantPrefab;
        }
        else if (type == "Giraffe")
        {
            prefab = giraffePrefab;
        }
        else if (type == "Stump")
        {
            prefab = stumpPrefab;
        }
        else if (type == "Tree")
        {
            prefab = treePrefab;
        }
        else if (type == "Wolf")
        {
            prefab = wolfPrefab;
        }
        else if (type == "Rock")
        {
            prefab = rockPrefab;
        }
        else if (type == "Branche")
        {
            prefab = branchePrefab;
        }
        else if (type == "Alpaca")
        {
            prefab = alpacaPrefab;
        }
        else if (type == "Blackcload")
        {
            prefab = blackcloudPrefab;
        }
        else if (type == "Cloud")
        {
            prefab = cloudPrefab;
        }
        else if (type == "Rainbow")
        {
            prefab = rainbowPrefab;
        }
        else if (type == "Star")
        {
            prefab = starPrefab;
        }

        // The instance is stored under mIndex; the only caller passes mIndex as index, so the two
        // match.
        go = prefab.GetComponent<PierPrefab>().ProducePier(PierDis * index);
        go.transform.SetParent(transform, false);
        mPiers[mIndex] = go;
        return go;
    }

    //检查当前是否在杜鹃鸟食道
    public bool HasHealth(int index)
    {
        // A pickup spawns only where blood_apear is positive; missing data or an out-of-range
        // index gives none.
        Beats beats = DataSampleManager.Instance.Beats;
        if (beats == null)
        {
            return false;
        }

        if (beats.beat_list.Count > index)
        {

            return beats.beat_list[index].blood_apear > 0;
        }
        return false;
    }

    public GameObject GetPier(int index)
    {
        // Returns null for indices that were never spawned or have already left the window.
        if (mPiers.Contains(index))
        {
            return mPiers[index] as GameObject;
        }
        return null;
    }

    public bool IsHighPier(int index)
    {
        if (mPiers.Contains(index))
        {
            GameObject go = mPiers[index] as GameObject;
            // Placeholders carry no PierPrefab, so they count as not high.
            if (go.GetComponent<PierPrefab>() != null)
            {
                return go.GetComponent<PierPrefab>().isHighPier;
            }
            return false;
        }
        return false;
    }

    public bool IsHighDropPier(int index)
    {
        // Reads teach_beats from beat data rather than from a spawned object, so it also answers
        // for indices outside the window.
        Beats beats = DataSampleManager.Instance.Beats;
        if (beats != null)
        {
            if (beats.beat_list.Count > index)
            {
                return beats.beat_list[index].teach_beats > 0;
            }
        }
        return false;
    }

    public void ProducePier()
    {
        // The index advances first, so spawned slots start at 1, after the beat-0 placeholder.
        mIndex++;

        if (HasPier(mIndex))
        {
            PierGO(mIndex);
            if (HasHealth(mIndex))
            {
                // The pickup sits 0.8 units past the slot and 2.5 up; for index 4 with PierDis 3.5
                // that is local (-14.8, 2.5, 0).
                Vector3 v3 = new Vector3(-1 * PierDis * mIndex - 0.8f, 2.5f, 0);
                GameObject go = Instantiate(healthPrefab, v3, Quaternion.identity) as GameObject;
                go.transform.SetParent(transform, false);
                mHealths[mIndex] = go;
            }
        }
        else
        {
            // The placeholder's local x is -PierDis * mIndex, for example -10.5 for index 3; the
            // name "null" makes TreadPier skip it.
            GameObject go = new GameObject();
            go.transform.localPosition = Vector3.left * PierDis * mIndex;
            go.transform.SetParent(transform, false);
            go.name = "null";
            mPiers[mIndex] = go;
        }
		
        // Removes the slot that has just fallen out of the six-slot window.
        if (mPiers.Contains(mIndex - PierNum))
        {
            GameObject go = (GameObject)mPiers[mIndex - PierNum];
            Destroy(go);
            mPiers.Remove(mIndex - PierNum);
        }
    }

    public void TreadPier(int index)
    {
        // Absent indices and placeholders are ignored, and only real piers are told they were
        // trodden on.
        if (mPiers.Contains(index))
        {
            GameObject go = (GameObject)mPiers[index];
            if (go.name != "null")
            {
                go.GetComponent<PierPrefab>().Treaded();
            }

        }
    }

    private void EatHealth(int index)
    {
        if (mHealths.Contains(index))
        {
            GameObject go = (GameObject)mHealths[index];
            go.GetComponent<Animator>().Play("eated");
        }
    }

    public void Beat(int index)
    {
        
    }

    public void GameOver()
    {
        // Clears the cache so the next Instance access looks the object up again.
        _instance = null;
    }
}
