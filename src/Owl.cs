/*
 * Moves a jumping character in a beat-timed game. ResetOwlPos starts motion and snaps x onto a
 * pier. DoJump or ResetJump pick an arc from the heights of the takeoff and landing piers and
 * configure the nested JumpHigh. Update then advances the position each frame through Move, Dead
 * or MovePlanet, according to the state flags. Static events from SoundHelper, BeatHelper and
 * RunScoreHelper, subscribed in Awake, switch those states, and the owl's own static callbacks
 * report its motion to listeners.
 */
using UnityEngine;

public class Owl : MonoBehaviour {
	/// <summary>
	/// Sorts a jump by whether the takeoff pier and the landing pier are high; Other is only the
	/// starting value and is handled like Low2Low.
	/// </summary>
	private enum JumpType {
		Low2Low = 0, 
		Low2High = 1, 
		High2Low = 2, 
		High2High = 3, 
		Other = 4
	}

	private float owlSpeed = 8f;

	private bool mIsLeft = true;
	/// <summary>
	/// Seconds per beat, set through BeatTime; every jump lasts a whole number of beats times this,
	/// so it must be set before the first jump is configured.
	/// </summary>
	private float mBeatTime = 0f;

	private int mJumpBeats = 1;
	private JumpType mJumpType = JumpType.Other;
	public JumpHigh mOwlJump = new JumpHigh();
	private Vector3 mStartPos;

	private bool mIsStart;
	/// <summary>
	/// Move takes its frame time from Time.time rather than Time.deltaTime; jump setup and
	/// ContinueGame reset mCurUpdateTime so the first delta counts from that moment.
	/// </summary>
	private float mLastUpdateTime;
	private float mCurUpdateTime;
	private float mTheoryHight;

	public float OwlSpeed {
		get {
			return owlSpeed;
		}
		set {
			owlSpeed = value;
		}
	}

	public float BeatTime {
		set {
			mBeatTime = value;
		}
	}

	private bool IsStart {
		get {
			return mIsStart;
		}
		set {
			mIsStart = value;
			if( OnStartMove != null) {
				OnStartMove(mIsStart);
			}
		}
	}
	public bool IsBeatSuccess {
			get {
				return mIsLastBeatSuccess;
			}
	}

	private int mLastActionBeat = -1;
	private bool mIsLastBeatSuccess = true;

	private Animator mAnimator;

	public static System.Action<bool> OnStartMove;
	public static System.Action<float, float> OnMoveUp;
	public static System.Action OnBgNotFollowOwl;

	private void Awake() {
		transform.localPosition = new Vector3(2.6f, -0.5f, 0f);
		mAnimator = gameObject.GetComponent<Animator>();
		mStartPos = transform.localPosition;

		CameraFollow.Instance.Target = transform;
		SoundHelper.OnRetryGame += RetryGame;
		SoundHelper.OnPauseGame += PauseGame;
		SoundHelper.OnContinueGame += ContinueGame;
		SoundHelper.OnGameOver += GameOver;
		BeatHelper.OnJumpToNextScene += JumpToNextScene;
		RunScoreHelper.OnLifeOver += LifeOver;
		mTheoryHight = mStartPos.y;
	}

	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
		if(IsStart) {
			Move();
		} else if(IsDead) {
			Dead();
		} else if(IsMusicWillOver) {
			MovePlanet();
		}
	}

	private void Move() {
		mLastUpdateTime = mCurUpdateTime;
		mCurUpdateTime = Time.time;
		float deltaTime = mCurUpdateTime - mLastUpdateTime;

		float moveX =  -1f * owlSpeed * deltaTime;
		float moveY = mOwlJump.MoveY(deltaTime);
		mTheoryHight += moveY;

		// From 15.9 up, the owl is held at y 15.9 and its whole vertical step goes to OnMoveUp so
		// listeners can scroll instead; below that, they get zero vertical motion.
		if(mTheoryHight >= 15.9f) {
			if(OnMoveUp != null) {
				OnMoveUp(moveX, moveY);
			}
			transform.position = new Vector3(transform.position.x + moveX, 15.9f, transform.position.z);
		} else {
			if(OnMoveUp != null) {
				OnMoveUp(moveX, 0f);
			}
			transform.position = new Vector3(transform.position.x + moveX, mOwlJump.EndHight(mTheoryHight), transform.position.z);
		}
	}

	/// <summary>
	/// Falls using Time.deltaTime and drifts left at 1 unit per second whatever owlSpeed is; when y
	/// reaches -5, IsDead is cleared and Update stops calling this.
	/// </summary>
	private void Dead() {
		float deltaTime = Time.deltaTime;

		float moveX = -1f * deltaTime;
		float moveY = transform.position.y + mOwlJump.MoveY(deltaTime);
		transform.position = new Vector3(transform.position.x + moveX, moveY, transform.position.z);

		if(moveY <= -5f) {
			IsDead = false;
		}
	}

	private void MovePlanet() {
		float deltaTime = Time.deltaTime;
		float moveX = -1f * owlSpeed * deltaTime;
		float moveY = mOwlJump.MoveY(deltaTime);
		mTheoryHight += moveY;

		// While the camera is locked, the owl rises only until the height passes 27 and is then
		// left in place, and OnBgNotFollowOwl fires every frame.
		if(CameraFollow.Instance.lockCameraY) {
			if(mTheoryHight <= 27f) {
				transform.position = new Vector3(transform.position.x + moveX, mOwlJump.EndHight(mTheoryHight), transform.position.z);
			}
			if(OnBgNotFollowOwl != null) {
				OnBgNotFollowOwl();
			}
			return;
		} else {
			if(OnMoveUp != null) {
				OnMoveUp(moveX, 0f);
			}
			if(mTheoryHight >= 24.9f) {	
				CameraFollow.Instance.lockCameraY = true;
				CameraFollow.Instance.transform.position = new Vector3(CameraFollow.Instance.transform.position.x, 22.7f, -10f);
			}
		}

		transform.position = new Vector3(transform.position.x + moveX, mOwlJump.EndHight(mTheoryHight), transform.position.z);
	}

	public void Jump() {
		if(mIsLeft) {
			mAnimator.Play("takeOffLeft");
		} else {
			mAnimator.Play("takeOffRight");
		}
		mIsLeft = !mIsLeft;
	}

	private void HighJump() {
		// Integer Random.Range excludes 100, so a value in 1..99, modulo 3 plus 1, selects
		// highJump1, highJump2 or highJump3.
		int randomValue = Random.Range(1, 100) % 3 + 1;
		mAnimator.Play("highJump"+ randomValue);
	}

	public void Drop() {
		mAnimator.Play("drop");
	}

	/// <summary>
	/// A jump is good if the last judged beat succeeded or isGood is set. A bad one still moves, on
	/// a flatter arc with the bad animation, and 0 beats reconfigure the jump without a takeoff
	/// animation.
	/// </summary>
	public void DoJump(int beatIndex, int beats, bool isGood = false) {
		ResetJump(beatIndex, beats, mIsLastBeatSuccess || isGood);
		if(mIsLastBeatSuccess || isGood) {
			if(beats == 1) {
				Jump();
			} else if(beats > 1) {
				HighJump();
			}
		} else {
			mAnimator.Play("bad");
		}
	}

	public bool Bad(int beatIndex, int musicIndex) {
		// Bad and Good share mLastActionBeat, so only the first verdict per beat counts; Bad
		// returns true only when it recorded one.
		if(mLastActionBeat == beatIndex) {
			return false;
		}
		mLastActionBeat = beatIndex;
		mIsLastBeatSuccess = false;
		mAnimator.Play("bad");
		BeatHelper.Instance.PlayLoseEffect();

		//music , beat
		string designEventStr = "LoseHP:Music"+ (musicIndex+1) +":Beat"+ beatIndex;
		GA_Interface.Instance.DesignEvent(designEventStr);

		return true;
	}

	public void Good(int beatIndex) {
		if(mLastActionBeat == beatIndex) {
			return;
		}
		mLastActionBeat = beatIndex;
		mIsLastBeatSuccess = true;
	}

	public void ResetJump(int beatIndex, int beats, bool isGood = true) {
		mJumpBeats = beats;
		mCurUpdateTime = Time.time;
		if(mJumpBeats > 0) {
			int realPierIndex = beatIndex - 1;
			bool pierIsHigh = Piers.Instance.IsHighPier(realPierIndex);
			bool dropIsHigh = Piers.Instance.IsHighDropPier(realPierIndex); 
			
			if(pierIsHigh && dropIsHigh) {
				mJumpType = JumpType.High2High;
			} else if(pierIsHigh && !dropIsHigh) {
				mJumpType = JumpType.High2Low;
			} else if(!pierIsHigh && dropIsHigh) {
				mJumpType = JumpType.Low2High;
			} else {
				mJumpType = JumpType.Low2Low;
			}
		}

		ResetOwlJumpType(mJumpType, mJumpBeats, isGood);
	}

	/// <summary>
	/// Example with mBeatTime 0.5: one beat gives 0.333 s up, 0.167 s down and an apex of 2.2;
	/// three beats give 2.2 × 3^1.4 ≈ 10.24, while two are fixed at 3.4. A bad jump splits the time
	/// evenly and loses 0.8 of apex.
	/// </summary>
	private void ResetOwlJumpType(JumpType type, int jumpBeats, bool isGood = true) {
		float totalJumpTime = jumpBeats * mBeatTime;
		float upTime = totalJumpTime * 2f / 3f;
		float downTime = totalJumpTime / 3f;
		float maxHight = 2.2f * Mathf.Pow(jumpBeats, 1.4f);
		if(jumpBeats == 2) {
			maxHight = 3.4f;
		}
		if(jumpBeats <= 1) {
			CameraFollow.Instance.lockCameraY = true;
		} else {
			CameraFollow.Instance.lockCameraY = false;
		}
		if(!isGood) {
			upTime = totalJumpTime / 2f;
			downTime = totalJumpTime / 2f;
			maxHight -= 0.8f;
		}
		// High piers sit 1.4 above the start height. The apex is scaled by 1.2 for Low2High, 1.1
		// for High2Low and 1.3 for High2High, and y is snapped to the takeoff pier first.
		switch(type) {
		case JumpType.Low2Low : {
				mTheoryHight = mStartPos.y;
				transform.position = new Vector3(transform.position.x, mStartPos.y, mStartPos.z);
				mOwlJump.Init(upTime, downTime, 0, 0, maxHight);
				break;
			}
		case JumpType.Low2High : {
				mTheoryHight = mStartPos.y;
				transform.position = new Vector3(transform.position.x, mStartPos.y, mStartPos.z);
				mOwlJump.Init(upTime, downTime, 0, 1.4f, maxHight * 1.2f);
				break;
			}
		case JumpType.High2Low : {
				mTheoryHight = mStartPos.y + 1.4f;
				transform.position = new Vector3(transform.position.x, mStartPos.y + 1.4f, mStartPos.z);
				mOwlJump.Init(upTime, downTime, 1.4f, 0f, maxHight * 1.1f);
				break;
			}
		case JumpType.High2High : {
				mTheoryHight = mStartPos.y + 1.4f;
				transform.position = new Vector3(transform.position.x, mStartPos.y + 1.4f, mStartPos.z);
				mOwlJump.Init(upTime, downTime, 1.4f, 1.4f, maxHight * 1.3f);
				break;
			}
		default: {
				mTheoryHight = mStartPos.y;
				transform.position = new Vector3(transform.position.x, mStartPos.y, mStartPos.z);
				mOwlJump.Init(upTime, downTime, 0, 0, maxHight);
				break;
			}
		}
	}

	public void ResetOwlPos(int beat) {
		// Ignored during the death fall and the final flight; the first call starts movement, and
		// each call moves x onto the pier for that 1-based beat while keeping y.
		if(IsDead || IsMusicWillOver) {
			return;
		}
		if(!IsStart) {
			IsStart = true;
		}
		int realPierIndex = beat - 1;
		GameObject pierObj = Piers.Instance.GetPier(realPierIndex);
		if(pierObj != null) {
			transform.position = new Vector3(pierObj.transform.position.x, transform.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// Launches from y -16.8 to an apex of 22.2, a rise of 39 over beatNum beats, landing on a low
	/// or high pier; startY is absolute here, so EndHight floors the rise at -17.3.
	/// </summary>
	public void ChangeMusic(int beatNum, bool dropIsHigh = false) {
		mCurUpdateTime = Time.time;
		float totalJumpTime = beatNum * mBeatTime;
		float upTime = totalJumpTime * 2f / 3f;
		float downTime = totalJumpTime / 3f;
		float maxHight = 22.2f;
		float minHight = -16.8f;
		mTheoryHight = minHight;
		transform.localPosition = new Vector3(mStartPos.x, minHight, 0);

		mOwlJump.Init(upTime, downTime, minHight, dropIsHigh ? 1.4f : 0, maxHight);
	}

	private void RetryGame() {
		transform.localPosition = mStartPos;
		IsStart = false;
		IsDead = false;
		IsMusicWillOver = false;
		mIsLastBeatSuccess = true;
		mIsLeft = true;
		mLastUpdateTime = 0;
		mCurUpdateTime = 0;
		mLastActionBeat = -1;
		mAnimator.Play("null");
		CameraFollow.Instance.RetryGame();
	}

	private void PauseGame() {
		IsStart = false;
	}

	private void ContinueGame() {
		mCurUpdateTime = Time.time;
		IsStart = true;
	}

	private bool IsDead = false;
	private bool IsMusicWillOver = false;
	private void LifeOver() {
		IsStart = false;
		IsDead = true;
		CameraFollow.Instance.lockCamera = true;
		// Death hop: rises 2.6 in 0.5 s, then falls 8.6 over 0.3 s and keeps accelerating; Dead
		// ends the fall once y reaches -5.
		mOwlJump.Init(0.5f, 0.3f, 0f, -6f, 2.6f);
	}

	private void JumpToNextScene(int musicIndex) {
		// Only musicIndex 2 starts the final flight: horizontal speed drops to 0 and the owl
		// climbs 32 in 1.2 s, from an initial 2 × 32 / 1.2 ≈ 53.3 units per second.
		if(musicIndex == 2) {
			owlSpeed = 0f;
			IsStart = false;
			IsMusicWillOver = true;
			mOwlJump.Init(1.2f, 0f, 0f, 32f, 32f);
		}
	}

	private void GameOver() {
		OnStartMove = null;
		OnMoveUp = null;
		OnBgNotFollowOwl = null;
		CameraFollow.Instance.Target = null;
	}

	/// <summary>
	/// Two-phase constant-acceleration arc derived from d = a·t²/2. Init picks an upward
	/// deceleration that brings the speed to zero exactly at maxY after upTime, and a downward
	/// acceleration that covers maxY - endY in downTime. Example: upTime 0.333, startY 0 and maxY
	/// 2.2 give UpAcceleration ≈ -39.6 and a launch speed of 13.2.
	/// </summary>
	public class JumpHigh {
		private bool IsUp = true;
		private float StartY;
		private float EndY;
		private float UpAcceleration;
		private float DownAcceleration;
		private float SpeedY;
		
		
		public JumpHigh() {
		}
		
		public JumpHigh(float upTime, float downTime, float startY, float endY, float maxY) {
			Init(upTime, downTime, startY, endY, maxY);
		}

		public void Init(float upTime, float downTime, float startY, float endY, float maxY) {
			IsUp = true;
			StartY = startY;
			EndY = endY;
			
			UpAcceleration = -CalculateAcceleration(upTime, maxY - startY);
			DownAcceleration = -CalculateAcceleration(downTime, maxY - endY);
			
			SpeedY = -UpAcceleration * upTime;
		}

		public float EndHight(float y) {
			if(IsUp) {
				return Mathf.Max(y, StartY - 0.5f);
			}
			return Mathf.Max(y, EndY - 0.5f);
		}
		
		/// <summary>
		/// The phase follows the sign of the current speed, which also sets IsUp for EndHight;
		/// after the apex it keeps accelerating downward with no stop of its own. Averaging start
		/// and end speed is exact under constant acceleration: speed 13.2, acceleration -39.6 and
		/// 0.02 s give a step of 0.256.
		/// </summary>
		public float MoveY(float deltaTime) {
			float acceleration = 0;
			if(SpeedY > 0) {
				acceleration = UpAcceleration;
				IsUp = true;
			} else {
				acceleration = DownAcceleration;
				IsUp = false;
			}
			
			float newSpeedY = CalculateEndSpeedInDeltaTime(SpeedY, acceleration, deltaTime);
			float currentTimeDistanceY = CalculateDistanceInDeltaTime(SpeedY, newSpeedY, deltaTime);
			
			SpeedY = newSpeedY;
			return currentTimeDistanceY;
		}
		
		private float CalculateAcceleration(float time, float YDistance) {
			return YDistance * 2 / (time * time);
		}
		
		private float CalculateDistanceInDeltaTime(float speedStart, float speedEnd, float deltaTime) {
			float result = ((speedEnd + speedStart) / 2) * deltaTime;
			return result;
		}
		
		private float CalculateEndSpeedInDeltaTime(float speedStart, float acceleration, float deltaTime) {
			return speedStart + deltaTime * acceleration;
		}
		
	}
}
