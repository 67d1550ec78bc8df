/*
 * Plays a list of songs and turns the playback position into 1-based beat numbers, which it
 * broadcasts through static events. On each unpaused frame, Update checks that music is still
 * playing. It moves to the next song through SetBpms and PlayMusic, or ends with MusicOver once
 * bpms runs out. It then derives the beat, calls the CheckFunc hook, raises OnBeatUpdate once per
 * new beat and forwards new touches as OnTapDown. The pause flag lives in
 * DataSampleManager.Instance and is shared with other scripts.
 */
using UnityEngine;

public class SoundHelper : MonoBehaviour {
	public AudioSource MusicAudio;
	public AudioSource WinAudio;
	public AudioSource LoseAudio;
	public AudioSource TeachAudio;
	public AudioSource PrepearAudio;
	public AudioSource BeatAudio;

	public AudioClip[] MusicClips;
	public AudioClip[] WinClips;
	public AudioClip[] TeachClips;
	public AudioClip[] LoseClips;
	public AudioClip[] PrepearClips;
	public AudioClip BeatEffect;

	[HideInInspector]
	public int LastBeatCount = -1;
	/// <summary>
	/// One tempo per song; its length decides how many songs play before MusicOver.
	/// </summary>
	public int[] bpms;

	/* Per Music */
	protected int ClipsIndex = 0;
	private int bpm;
	[HideInInspector]
	public float samplesPerBeat;
	private float secondsPerBeat;

	public static event System.Action<int> OnBeatUpdate;

	public static event System.Action<int, float> OnTapDown;

	public static event System.Action<int, int> OnChangeMusic;

	public static event System.Action OnGameOver;

	public static event System.Action OnRetryGame;

	public static event System.Action OnPauseGame;
	public static event System.Action OnContinueGame;
	public static event System.Action OnMusicOver;

	private void Awake() {
	}

	private void Start () {
		Init();
	}

	public virtual void Init () {
		ClipsIndex = 0;
		SetBpms();
	}

	public virtual void StartGame() {
		DataSampleManager.Instance.Pause = false;
		PlayMusic();
	}

	private bool SetBpms() {
		// Resetting LastBeatCount makes the first beat of the new song raise OnBeatUpdate even if
		// its number matches the last one.
		LastBeatCount = -1;
		if(bpms.Length <= ClipsIndex) {
			//GameOver
			return false;
		}

		DataSampleManager.Instance.BeatsIndex = ClipsIndex;
		
		bpm = bpms[ClipsIndex];
		if(OnChangeMusic != null) {
			OnChangeMusic(ClipsIndex, bpm);
		}

		secondsPerBeat = 60f / bpm;
		// Uses the sample rate of the clip PlayMusic will play; e.g. 120 bpm is 0.5 s per beat, 22050
		// samples at 44100 Hz.
		AudioClip clip = MusicClips.Length > ClipsIndex ? MusicClips[ClipsIndex] : MusicAudio.clip;
		samplesPerBeat = secondsPerBeat * clip.frequency;
		return true;
	}

	// Update is called once per frame
	private void Update () {
		if(DataSampleManager.Instance.Pause) {
			return;
		} 

		if(!CheckMusic()) {
			MusicOver();
			return;
		}

		int timeSamples = MusicAudio.timeSamples;
		// Beats are counted from a quarter beat into the song: with 22050 samples per beat and
		// timeSamples 30000, 30000 - 5512 = 24488 gives beat (int)1.11 + 1 = 2.
		int tapClampSamples = timeSamples - (int)(samplesPerBeat * 0.25f);
		int beatClampSamples = timeSamples - (int)(samplesPerBeat * 0.25f);

		//0.25 Can Tap Beat
		if(tapClampSamples < 0) {
			return ;
		}

		int beat = (int)(tapClampSamples / samplesPerBeat) + 1;
		CheckFunc(beat, beatClampSamples);
		if(beat != LastBeatCount) {
			LastBeatCount = beat;
			BeatUpdate(beat);
		}

		CheckTap(beat, beatClampSamples);
	}

	public virtual void CheckFunc(int beat, int timeSamples) {

	}

	private bool CheckMusic() {
		if(!MusicAudio.isPlaying) {
			ClipsIndex ++;
			bool isContinue = SetBpms();
			if(!isContinue) {
				return false;
			}
			PlayMusic();
		}
		return true;
	}

	private void CheckTap(int beat, int timeSamples) {
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				TapDown(beat, timeSamples);
			}
		}
	}

	private void TapDown(int beat, int timeSamples) {	
		// Because the samples passed in are already shifted, the percent is measured from the
		// start of the current beat: 24488 % 22050 = 2438, about 0.11.
		float tapSamples = timeSamples % samplesPerBeat;
		float tapPercent = tapSamples / samplesPerBeat;
		
		if(OnTapDown != null) {
			OnTapDown(beat, tapPercent);
		}
	}

	public virtual void BeatUpdate(int beat) {
		if(OnBeatUpdate != null) {
			OnBeatUpdate(beat);
		}
	}

	/// <summary>
	/// With no clip for the index nothing plays, so the next frame's CheckMusic advances to the
	/// following index.
	/// </summary>
	private void PlayMusic() {
		if(MusicClips.Length > ClipsIndex) {
			MusicAudio.clip = MusicClips[ClipsIndex];
			MusicAudio.Play();
		}
	}

	private void PlayBeatEffect() {
	}

	public void PlayTeachEffect() {
		if(TeachClips.Length > ClipsIndex) {
			TeachAudio.clip = TeachClips[ClipsIndex];
			TeachAudio.Play();
		}
	}
	public void PlayWinEffect() {
		if(WinClips.Length > ClipsIndex) {
			WinAudio.clip = WinClips[ClipsIndex];
			WinAudio.Play();
		}
	}
	public void PlayLoseEffect() {
		if(LoseClips.Length > ClipsIndex) {
			LoseAudio.clip = LoseClips[ClipsIndex];
			LoseAudio.Play();
		}
	}
	public void PlayPrepearEffect() {
		if(PrepearClips.Length > ClipsIndex) {
			PrepearAudio.clip = PrepearClips[ClipsIndex];
			PrepearAudio.Play();
		}
	}

	/// <summary>
	/// Raises OnPauseGame first, so listeners stop as for a normal pause before OnMusicOver is
	/// handled.
	/// </summary>
	private void MusicOver() {
		DataSampleManager.Instance.Pause = true;
		if(OnPauseGame != null) {
			OnPauseGame();
		}

		if(OnMusicOver != null) {
			OnMusicOver();
		}
	}

	public virtual void GameOver() {
		DataSampleManager.Instance.Pause = true;

		if(OnGameOver != null) {
			OnGameOver();
		}

		OnBeatUpdate = null;
		OnTapDown = null;
		OnChangeMusic = null;
		OnGameOver = null;
		OnRetryGame = null;
		OnPauseGame = null;
		OnContinueGame = null;
		OnMusicOver = null;
	}

	public void PauseGame() {
		DataSampleManager.Instance.Pause = true;
		MusicAudio.Pause();
		if(OnPauseGame != null) {
			OnPauseGame();
		}
	}

	public void ContinueGame() {
		MusicAudio.UnPause();
		DataSampleManager.Instance.Pause = false;
		if(OnContinueGame != null) {
			OnContinueGame();
		}
	}

	public void RetryGame() {
		// Init returns to the first song and raises OnChangeMusic before OnRetryGame.
		MusicAudio.Stop();
		Init();
		if(OnRetryGame != null) {
			OnRetryGame();
		}
	}
}
