/*
 * Drives the owl and the piers from beat and music events. A track change sets the beat length
 * from bpm and the owl speed to one pier distance per beat. The first change also schedules
 * BeatHelper's StartGame two beats later. Beat callbacks trigger jumps, pier treading and drops,
 * and Bad grades on beats with stilts can cost a life.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameController : MonoBehaviour {

    private Owl mOwl;
    private Piers mPiers;
    public GameObject owl;
    public GameObject piers;

    private int mBpm;
    private float mBeatTime;

	/// <summary>
	/// Invoked with the track index on the first beat of a track that asks for a jump; set to null
	/// on game over, dropping all handlers.
	/// </summary>
	public static Action<int> OnFirstJump;
	private bool mNotJumpInMusic = true;
	private bool mIsStart = false;
	/// <summary>
	/// True from start or retry until the first Stilt_beats call, which is skipped; meanwhile
	/// BeatUpdate makes warm-up jumps.
	/// </summary>
	private bool mIsStartNullBeat = true;
	private Beats mBeats;
	private int mMusicIndex;

	void AddObserver() {
		SoundHelper.OnBeatUpdate += BeatUpdate;
		BeatHelper.OnStilt_beats += Stilt_beats;
		BeatHelper.OnCheckLastBeat += CheckLastBeat;
		SoundHelper.OnChangeMusic += ChangeMusic;
		RunScoreHelper.OnCheckResult += CheckResult;
		SoundHelper.OnRetryGame += RetryGame;
		SoundHelper.OnGameOver += GameOver;
	}
	
	void Awake () {
		AddObserver ();
		mOwl = owl.GetComponent<Owl> ();
		mPiers = piers.GetComponent<Piers> ();
	}

	void Start () {
	}

	void Update () {
	}

	void GoStartGame() {
		Invoke ("StartGame", mBeatTime * 2);
	}

	void StartGame() {
		BeatHelper.Instance.StartGame ();
	}
	
	private void ChangeMusic(int musicIndex, int bpm) {
		mNotJumpInMusic = true;
		mMusicIndex = musicIndex;
		mBeats = DataSampleManager.Instance.Beats;
		SetBpm (bpm);
		mPiers.ChangeMusic ();
		if (mIsStart) {
			int i = 0;
			while (mBeats.beat_list [i].stilt_beats == 0) {
				++i;
			}
			mOwl.ChangeMusic (i, false);
		}
		// Only the first track change schedules StartGame.
		if (!mIsStart) {
			mIsStart = true;
			GoStartGame ();
		}
	}

	private void SetBpm(int bpm) {
		mBpm = bpm;
		// At 120 bpm a beat is 0.5 s; with a pier distance of 2 the owl speed is 4 per second.
		mBeatTime = 60f / mBpm;
		mOwl.BeatTime = mBeatTime;
		mOwl.OwlSpeed = mPiers.PierDis / mBeatTime;
	}

	private void RetryGame() {
		mIsStartNullBeat = true;
		GoStartGame ();
	}

	void GameOver() {
		OnFirstJump = null;
	}

	private void Stilt_beats(int beat, int jumpBeats) {
		if (mIsStartNullBeat) {
			mIsStartNullBeat = false;
		} else {
			mOwl.DoJump (beat, jumpBeats, false);
			mPiers.TreadPier (beat - 1);
		}
		if (mNotJumpInMusic && jumpBeats > 0) {
			mNotJumpInMusic = false;
			if (null != OnFirstJump) {
				OnFirstJump (mMusicIndex);
			}
		}
	}

	private void BeatUpdate(int beat) {
		mOwl.ResetOwlPos (beat);
		if (mIsStartNullBeat) {
			if (beat < 15) {
				mOwl.Jump ();
				mOwl.ResetJump (beat, 1, false);
			} else {
				mOwl.DoJump (beat, 1, true);
			}
			mPiers.TreadPier (beat - 1);
		} else {
			if (beat >= 2 && beat < mBeats.beat_list.Count) {
				// Drop when two beats without stilts precede one with stilts; beat 5 checks
				// entries 3, 4 and 5.
				if (mBeats.beat_list [beat - 2].stilt_beats == 0 && 
					mBeats.beat_list [beat - 1].stilt_beats == 0 &&
					mBeats.beat_list [beat].stilt_beats > 0) {
					mOwl.Drop ();
				}
			}
		}
	}

	private void CheckResult(Hashtable data) {
		int beat = (int)data["beat"];
		string grade = (string)data["grade"];

		// Here beat is 1-based, read as beat_list[beat - 1]; grades on beats without stilts are
		// ignored.
		if (beat > mBeats.beat_list.Count) {
			return;
		}
		int stilt_beats = mBeats.beat_list [beat - 1].stilt_beats;
		if (stilt_beats == 0) {
			return;
		}
		if (grade == "Bad") {
			if (mOwl.Bad (beat, mMusicIndex)) {
				RunScoreHelper.Instance.ChangeLife (-1, beat);
			}
		} else {
			mOwl.Good (beat);
		}
	}

	private void CheckLastBeat(int beat) {
		if (beat > mBeats.beat_list.Count) {
			return;
		}
		int stilt_beats = mBeats.beat_list [beat - 1].stilt_beats;
		if (stilt_beats == 0) {
			return;
		}
		if (mOwl.Bad(beat, mMusicIndex)) {
			RunScoreHelper.Instance.ChangeLife (-1, beat);
		}
	}
}
