/*
 * Plays one grade animation per beat. A check result plays bad, Perfect or Good, and a last-beat
 * notice plays bad. Either is ignored if that beat was already handled.
 */
using UnityEngine;
using System.Collections;

public class TouchState : MonoBehaviour
{
    Animator animator;
    int beatLast;
	// Use this for initialization
	void Awake () 
	{
        animator = gameObject.GetComponent<Animator>();
        RunScoreHelper.OnCheckResult += CheckResult;
        BeatHelper.OnCheckLastBeat += CheckLastBeat;
	}
	
	void Start () 
	{
	}

    void Update()
    {
	                        
	}

    private void CheckResult(Hashtable data)
    {
        // The table must hold an int under "beat" and a string under "grade"; other grades play
        // nothing but still mark the beat as handled.
        int beat = (int)data["beat"];
        string grade = (string)data["grade"];
        if (beatLast == beat)
            return;
        beatLast = beat;
        if (grade == "Bad")
        {
            animator.Play("bad");
        }
        else if (grade == "Perfect")
        {
            animator.Play("Perfect");
        }
        else if (grade == "Good")
        {
            animator.Play("Good");
        }
    }

    private void CheckLastBeat(int beat)
    {
        if (beatLast == beat)
            return;
        beatLast = beat;
        animator.Play("bad");
    }
}
