/*
 * Grades each touch against the nearest beat and hands the grade, as a Hashtable, to the virtual
 * CheckResult that subclasses override.
 */
using UnityEngine;
using System.Collections;

public class ScoreHelper : MonoBehaviour {
	public static event System.Action<int> OnResult;
	
	public float perfectLine;
	public float goodLine;

	private int lastBeat;

	private void Awake() {
		lastBeat = -1;
		SoundHelper.OnTapDown += TapDown;

		Init();
	}

	private void TapDown(int beat, float percent) {
		float tapLine = 0f;
		bool isLeft = false;
		// Taps before mid-beat are late hits on this beat, and later ones are early hits on the
		// next; percent 0.9 counts for beat + 1 with a distance of 0.1. Only the first tap per
		// beat is graded.
		if(percent < 0.5) {
			tapLine = percent;
		} else {
			beat ++;
			tapLine = 1f - percent;
			isLeft = true;
		}

		if(lastBeat == beat) {
			return;
		}
		lastBeat = beat;

		Beats listData = DataSampleManager.Instance.Beats;
		if(beat > listData.beat_list.Count) {
			return;
		}

		if(listData.beat_list[beat - 1].stilt_beats == 0) {
			//Don't need Tap 
			return ;
		}

		string result = string.Empty;
		if(tapLine < perfectLine) {
			result = "Perfect";
		} else if(tapLine > goodLine) {
			result = "Bad";
		} else {
			result = "Good";
		}

		Hashtable data = new Hashtable();
		data.Add("beat", beat);
		data. Add("line", tapLine);
		data. Add("isLeft", isLeft);
		data.Add("grade", result);
		CheckResult(data);
	}

	public virtual void Init() {
	}

	public virtual void CheckResult(Hashtable data) {
	}

	public virtual void GameOver() {
		OnResult = null;
	}
}
