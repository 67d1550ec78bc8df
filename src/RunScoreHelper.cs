/*
 * Keeps score, tap streak and lives on top of ScoreHelper's tap grading. CheckResult stores the
 * latest graded tap. When BeatHelper reports a new beat, CheckLastBeat compares the stored tap
 * with that beat's entry and either extends the streak and awards multiplied points or breaks it.
 * ChangeLife adjusts lives and, at zero, logs an analytics event, pauses BeatHelper and raises
 * OnLifeOver. GameOver clears every static event and the cached instance.
 */
using UnityEngine;
using System.Collections;

public class RunScoreHelper : ScoreHelper {
	public int x2ScoreSeriesLine;
	public int x4ScoreSeriesLine;
	public int x8ScoreSeriesLine;
	public int PerScore;

	private int seriesTaps = 0;
	private int BestSeriesTaps = 0;
	private Hashtable lastTapInfo = null;

	private int ScoreValue;
	private int SuccessCounts = 0;
	private int SuccessPassLevel = 0;

	private int lifes = 3;
	private int MAX_LIFE = 3;

	public static event System.Action<Hashtable> OnCheckResult;
	public static event System.Action<int, bool> OnChangeLife;
	public static event System.Action<int> OnChangeScore;
	public static event System.Action OnLifeOver;
	public static event System.Action<int, int> OnChangeSeriesTaps;
	public static event System.Action<int> OnPlusScore;

	private static RunScoreHelper _instance = null;
	/// <summary>
	/// Looked up lazily on the object named GameController; it stays null if none exists, and
	/// GameOver clears it so the next lookup starts fresh.
	/// </summary>
	public static RunScoreHelper Instance {
		get {
			if(_instance == null) {
				GameObject obj = GameObject.Find("GameController");
				if(obj != null) {
					_instance = obj.GetComponent<RunScoreHelper>();
				}
			}
			return _instance;
		}
	}

	public int CurLifes {
		get {
			return lifes <= MAX_LIFE ? lifes : MAX_LIFE;
		}
	}
	public int Score {
		get {
			return ScoreValue;
		}
	}
	public int MaxTaps {
		get {
			return BestSeriesTaps;
		}
	}

	public override void Init () {
		PerScore = 1;
		ScoreValue = 0;
		seriesTaps = 0;
		BestSeriesTaps = 0;
		SoundHelper.OnChangeMusic += ChangeMusic;
		BeatHelper.OnCheckLastBeat += CheckLastBeat;
		SoundHelper.OnGameOver += GameOver;
		SoundHelper.OnRetryGame += RetryGame;
	}

	private void CalculateScore() {
		int resultValue = PerScore;
		if(seriesTaps < x2ScoreSeriesLine) {
			//nothing
		} else {
			int multiples = 0;
			if(seriesTaps >= x2ScoreSeriesLine && seriesTaps < x4ScoreSeriesLine) {
				multiples = 2;
				resultValue *= 2;
			}else if(seriesTaps >= x4ScoreSeriesLine && seriesTaps < x8ScoreSeriesLine) {
				multiples = 4;
				resultValue *= 4;
			}else if(seriesTaps >= x8ScoreSeriesLine) {
				multiples = 8;
				resultValue *= 8;
			}

			if(OnChangeSeriesTaps != null) {
				OnChangeSeriesTaps(seriesTaps, multiples);
			}
		}

		ScoreValue += resultValue;
		if(OnPlusScore != null) {
			OnPlusScore(resultValue);
		}
		if(OnChangeScore != null) {
			OnChangeScore(ScoreValue);
		}
	}

	private void CalculateSeriesTap(bool isSeries) {
		if(isSeries) {
			SuccessCounts++;
			seriesTaps++;
			CalculateScore();
		} else {
			// The best streak is updated only when a streak breaks, so MaxTaps does not include
			// the streak still running.
			BestSeriesTaps = BestSeriesTaps < seriesTaps ? seriesTaps : BestSeriesTaps;
			seriesTaps = 0;

			if(OnChangeSeriesTaps != null) {
				OnChangeSeriesTaps(0, 0);
			}
		}
	}

    public override void CheckResult(Hashtable data) {
        lastTapInfo = data;

        if (OnCheckResult != null) {
            OnCheckResult(data);
        }
	}

	/// <summary>
	/// Adds a signed delta and clamps the result to 0–3; for example, 1 life and a delta of -2
	/// clamp to 0 and end the run. A delta of 0 or less while at 0 raises LifeOver again.
	/// </summary>
	public void ChangeLife(int life, int beat) {
		lifes += life;
		if(lifes > MAX_LIFE) {
			lifes = MAX_LIFE;
		} else if(lifes < 0) {
			lifes = 0;
		}

		if(OnChangeLife != null) { 
			OnChangeLife(lifes, life > 0);
		}

		if(lifes <= 0) {
			LifeOver(beat);
		}
	}

	private void ChangeMusic(int musicIndex, int bpm) {
		SuccessPassLevel = musicIndex;
	}

	//  检测上一拍帧频的准确性
	private void CheckLastBeat(int beat) {
		if(beat == 1) {
			lastTapInfo = null;
			return;
		}

		Beats listData = DataSampleManager.Instance.Beats;
		// Index beat - 1 is the same entry that ScoreHelper.TapDown reads for beat number beat.
		int lastBeatInfoIndex = beat - 1;
		if(listData.beat_list.Count > lastBeatInfoIndex) {
			Beat beatInfo = listData.beat_list[lastBeatInfoIndex];
			if(beatInfo != null) {
				// Beats whose entry has action_beats 0 leave the streak untouched; otherwise a
				// missing tap, a tap stored for another beat, or a Bad grade breaks it.
				if(beatInfo.action_beats != 0) {
					if(lastTapInfo == null) {
						CalculateSeriesTap(false);
					} else {
						int tapBeat = (int)lastTapInfo["beat"];
						if(tapBeat != beat) {
							CalculateSeriesTap(false);
						} else {
							string grade = (string)lastTapInfo["grade"];
							if(grade == "Good" || grade == "Perfect") {
								CalculateSeriesTap(true);
							} else {
								CalculateSeriesTap(false);
							}
						}
					}
				}
			} else {
				Debug.Log("beatInfo is nil!!! Index : " + lastBeatInfoIndex);
			}
		} else {
			Debug.Log("beatIndex is too large !!! Index : " + lastBeatInfoIndex);
		}
	}

	/// <summary>
	/// Resets lives and score only; listeners get true, as if lives were gained.
	/// </summary>
	private void RetryGame() {
		lifes = MAX_LIFE;
		ScoreValue = 0;
		if(OnChangeLife != null) {
			OnChangeLife(lifes, true);
		}
		if(OnChangeScore != null) {
			OnChangeScore(ScoreValue);
		}
	}

	private void LifeOver(int beat) {
		//music , beat
		string designEventStr = "Dead:Music"+ (SuccessPassLevel+1) +":Beat"+ beat;
		GA_Interface.Instance.DesignEvent(designEventStr);

		BeatHelper.Instance.PauseGame();
		if(OnLifeOver != null) {
			OnLifeOver();
		}
	}

	public override void GameOver() {
		base.GameOver();
        OnCheckResult = null;
        OnChangeLife = null;
        OnChangeScore = null;
		OnLifeOver = null;
		OnChangeSeriesTaps = null;
		OnPlusScore = null;
		_instance = null;
	}
}
