using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The city runner: runs along currentDirection through its CharacterController, changes lanes,
/// jumps, slides and turns at junctions from the actions queued in InPuts, collects coins and
/// power-ups, counts the run's mission goals, and dies on DeadZones tags until revived.
/// </summary>
public class MyCharacterController2 : MonoBehaviour
{
	public static MyCharacterController2 Instacne;

	/// <summary>
	/// Raised when a fly power-up starts and ends; BlockListRoot puts its fly items out meanwhile.
	/// </summary>
	public static event System.Action onFlyStarted;
	public static event System.Action onFlyFinished;

	public List<clsCharacterSelecation> CharacterList = new List<clsCharacterSelecation>();
	[HideInInspector]
	public int SelectedCharacter;
	public Animator animatior;
	[HideInInspector]
	public float AnimationSpeedFactor = 5.0f;

	// Running: StageSpawner sets DefaultSpeed from the level difficulty.
	public float DefaultSpeed = 15;
	public enumDirection currentDirection = enumDirection.Forward;
	[HideInInspector]
	public float TotlMetersWithExtra;

	// Lanes: lateral offsets from the track's centre line; a wall lies WallOffset beyond the outer lane.
	public enumCharacterPostion CurrentPosition = enumCharacterPostion.Center;
	public float LeftPos = -2.5f;
	public float RightPos = 2.5f;
	public float WallOffset = 1.5f;
	public float LineChangeSpeed = 15f;
	[HideInInspector]
	public bool isLineMoveFinish = true;
	[HideInInspector]
	public bool isRightSwipe;

	// Jumps clear JumpDistance meters at any speed, JumpHeight high; falls use Gravity.
	public float JumpDistance = 12;
	public float JumpHeight = 2.5f;
	public float Gravity = 40;
	public float DropSpeed = 20;
	[HideInInspector]
	public bool isJumpPad;
	[HideInInspector]
	public bool isSliding;
	public float SlideTime = 0.8f;

	// Probe points: CastPoint looks up (cover over a slide), CastDownPoint down (what a jump clears);
	// SmoothFollow2 reads CastPoint2 too.
	public Transform CastPoint;
	public Transform CastPoint2;
	public Transform CastDownPoint;

	// Death and revive.
	public List<string> DeadZones = new List<string> { "DeathZone", "DeathZoneKillMe", "DeathZoneKillTrip", "TutorialsKillZone", "TurnBlockKillZone" };
	public float ReviveBackDistance = 5;
	public float ReverseTime = 0.5f;
	[HideInInspector]
	public bool isGameOver;
	[HideInInspector]
	public bool isLostAtGate;
	[HideInInspector]
	public bool isReversInProgress;
	[HideInInspector]
	public bool isHeadStart;
	[HideInInspector]
	public Vector3 DeadPoint;
	[HideInInspector]
	public Collider DeadCollider;

	// Power-ups.
	public clsAudio BeepBeepSound;
	public float PowerUpWarningTime = 3;
	public GameObject Bullet;
	public float FireRate = 0.3f;
	public float MagnetRange = 8;
	public float MagnetPullSpeed = 30;
	public int NumberOfGiftCanBeSpawn = 3;
	public List<clsSmashAndBulletGifts> BulletAndSmashHitGifts = new List<clsSmashAndBulletGifts>();
	[HideInInspector]
	public bool isShield;
	[HideInInspector]
	public bool isWeapon;
	[HideInInspector]
	public bool isMagnet;
	[HideInInspector]
	public bool isSteer;
	[HideInInspector]
	public bool isFlying;
	[HideInInspector]
	public bool isCoinMultiplayer;
	[HideInInspector]
	public int CoinMultiplayBy = 1;
	[HideInInspector]
	public bool isSampleCollected;

	// Missions: the run's count of each goal.
	[HideInInspector]
	public List<clsItemsToCollect> collectedItems = new List<clsItemsToCollect>();

	// Tutorials: the runner waits, with Finger and GuiUpdate shown, until gesture _gester is made.
	[HideInInspector]
	public bool isTut;
	[HideInInspector]
	public int _gester;
	[HideInInspector]
	public GameObject Finger;
	public GameObject GuiUpdate;

	CharacterController controller;
	InPuts inputs;
	float standHeight;
	Vector3 standCenter;
	float verticalSpeed;
	float fallGravity;
	float lastGroundY;
	Vector3 laneOrigin;
	Collider TurnTrigger;
	bool isJumping;
	bool jumpOverCounted;
	bool slideUnderCounted;
	float SlideStop;
	bool isSlowDown;
	float SlowDownStart;
	float SlowDownTime;
	float ShieldStop, WeaponStop, MagnetStop, SteerStop, FlyStop, CoinMultiplayerStop, NextFire;
	int SteerSpeed, HeadStartScoreStop;
	float FlyY;
	bool isBeeping;
	GameObject Gun, BulletSpawnPoint, Shield, PowerUpFinishIndication, SweepPoint;

	void Awake()
	{
		Instacne = this;
	}

	void Start()
	{
		controller = GetComponent<CharacterController>();
		inputs = InPuts.Instance;
		standHeight = controller.height;
		standCenter = controller.center;
		fallGravity = Gravity;
		laneOrigin = transform.position;
		lastGroundY = transform.position.y;

		// Only the model whose CharacterId matches the saved selection is shown, with its own
		// animator, gun, shield and points; if none matches, the Inspector's animator is kept.
		SelectedCharacter = P31Prefs.getInt("SelectedCharacter");
		clsCharacterSelecation selected = CharacterList.Find(m => m.CharacterId == SelectedCharacter);
		if (selected != null)
		{
			ShowPart(selected.Charactr, true);
			if (selected.Anm != null)
				animatior = selected.Anm;
			Gun = selected.Gun;
			BulletSpawnPoint = selected.BulletSpawnPoint;
			Shield = selected.Shield;
			PowerUpFinishIndication = selected.PowerUpFinishIndication;
			SweepPoint = selected.SweepPoint;
		}

		// A run starts from nothing.
		DataCenter.totlMetersRun = 0;
		DataCenter.totalCoinsGain = 0;
		DataCenter.totlClimpWalls = 0;
		BulletMove.NumberOfGiftSpawned = 0;
	}

	void Update()
	{
		if (isGameOver)
			return;
		UpdatePowerUps();
		if (isTut)
		{
			WaitForGesture();
			return;
		}
		ReadAction();
		Run();
		UpdateSlide();
	}

	// ---- input ----

	/// <summary>
	/// One queued action a frame. Inside a junction's trigger a sideways action on a side the
	/// junction allows turns the runner; elsewhere it changes lane.
	/// </summary>
	void ReadAction()
	{
		if (inputs == null || inputs.ActionPool.Count == 0)
			return;
		enumInputAction action = inputs.ActionPool[0];
		inputs.ActionPool.RemoveAt(0);
		switch (action)
		{
		case enumInputAction.left:
		case enumInputAction.rihgt:
			bool isLeft = action == enumInputAction.left;
			if (CanTurn(isLeft))
				Turn(isLeft);
			else
				MoveToLane(isLeft);
			inputs.isDumSwip = false;
			break;
		case enumInputAction.jump:
			Jump();
			break;
		case enumInputAction.down:
			Slide();
			break;
		}
	}

	/// <summary>
	/// Gestures 1 to 5 are the tutorials' swipe right, jump, slide, slide and jump; other actions
	/// are dropped. The right one ends the pause and stays queued, to be carried out.
	/// </summary>
	void WaitForGesture()
	{
		if (inputs == null || inputs.ActionPool.Count == 0)
			return;
		enumInputAction[] gestures = { enumInputAction.none, enumInputAction.rihgt, enumInputAction.jump, enumInputAction.down, enumInputAction.down, enumInputAction.jump };
		if (_gester < 1 || _gester >= gestures.Length || gestures[_gester] != inputs.ActionPool[0])
		{
			inputs.ActionPool.RemoveAt(0);
			return;
		}
		isTut = false;
		ShowPart(Finger, false);
		ShowPart(GuiUpdate, false);
		if (animatior != null)
			animatior.enabled = true;
		BackToNormalSpeed();
	}

	// ---- lanes ----

	public void MakeLeftSwipe()
	{
		MoveToLane(true);
	}

	public void MakeRightSwipe()
	{
		MoveToLane(false);
	}

	/// <summary>
	/// Centre, left and right lanes; from an outer lane the runner climbs the wall beside it only
	/// when there is one (an object with WallExit), and from a wall it comes back to the lane.
	/// </summary>
	void MoveToLane(bool isLeft)
	{
		enumCharacterPostion next = CurrentPosition;
		switch (CurrentPosition)
		{
		case enumCharacterPostion.Center:
			next = isLeft ? enumCharacterPostion.left : enumCharacterPostion.Right;
			break;
		case enumCharacterPostion.left:
			if (!isLeft)
				next = enumCharacterPostion.Center;
			else if (HasWall(true))
				next = enumCharacterPostion.LeftWall;
			break;
		case enumCharacterPostion.Right:
			if (isLeft)
				next = enumCharacterPostion.Center;
			else if (HasWall(false))
				next = enumCharacterPostion.RightWall;
			break;
		case enumCharacterPostion.LeftWall:
			if (!isLeft)
				next = enumCharacterPostion.left;
			break;
		case enumCharacterPostion.RightWall:
			if (isLeft)
				next = enumCharacterPostion.Right;
			break;
		default:
			next = enumCharacterPostion.Center;
			break;
		}
		if (next == CurrentPosition)
			return;
		CurrentPosition = next;
		isRightSwipe = !isLeft;
		isLineMoveFinish = false;
	}

	bool HasWall(bool isLeft)
	{
		RaycastHit hit;
		Vector3 side = isLeft ? -RightVector() : RightVector();
		return Physics.Raycast(transform.position + Vector3.up, side, out hit, WallOffset + 1) && hit.collider.GetComponent<WallExit>() != null;
	}

	float LaneOffset(enumCharacterPostion pos)
	{
		switch (pos)
		{
		case enumCharacterPostion.left: return LeftPos;
		case enumCharacterPostion.Right: return RightPos;
		case enumCharacterPostion.LeftWall: return LeftPos - WallOffset;
		case enumCharacterPostion.RightWall: return RightPos + WallOffset;
		}
		return 0;
	}

	Vector3 Heading()
	{
		switch (currentDirection)
		{
		case enumDirection.Backward: return new Vector3(0, 0, -1);
		case enumDirection.Left: return Vector3.left;
		case enumDirection.Right: return Vector3.right;
		}
		return Vector3.forward;
	}

	Vector3 RightVector()
	{
		Vector3 f = Heading();
		return new Vector3(f.z, 0, -f.x);
	}

	// ---- turning ----

	bool CanTurn(bool isLeft)
	{
		if (TurnTrigger == null || inputs.isDumSwip)
			return false;
		return TurnTrigger.tag == "TTrigger" || (isLeft ? TurnTrigger.tag == "LTrigger" : TurnTrigger.tag == "RTrigger");
	}

	/// <summary>
	/// Turns a quarter to the side, onto the centre line through the junction, and lets
	/// StageSpawner drop the branch not taken.
	/// </summary>
	void Turn(bool isLeft)
	{
		StageSpawner sp = StageSpawner.Instance;
		currentDirection = sp.GetCurrentDirection(currentDirection, isLeft);
		transform.rotation = sp.GetRotation(currentDirection);
		laneOrigin = TurnTrigger.transform.position;
		CurrentPosition = enumCharacterPostion.Center;
		isLineMoveFinish = false;
		NodeReference nr = TurnTrigger.GetComponent<NodeReference>();
		clsDirectionNode node = nr != null ? nr.ReferenceNode : null;
		if (node == null)
		{
			node = new clsDirectionNode();
			node.currentDirection = currentDirection;
			node.isLeft = isLeft;
		}
		TurnTrigger = null;
		sp.ChangeBlock(node, isLeft);
	}

	// ---- running, jumping, sliding ----

	float CurrentSpeed()
	{
		float speed = DefaultSpeed;
		// A tutorial slow-down eases the speed to a quarter over its time.
		if (isSlowDown)
			speed *= Mathf.Lerp(1f, 0.25f, (Time.time - SlowDownStart) / SlowDownTime);
		if (isSteer)
			speed += SteerSpeed;
		return speed;
	}

	void Run()
	{
		float speed = CurrentSpeed();
		if (animatior != null)
			animatior.speed = speed / AnimationSpeedFactor;

		Vector3 forward = Heading();
		Vector3 right = RightVector();
		float lateral = Vector3.Dot(transform.position - laneOrigin, right);
		float target = LaneOffset(CurrentPosition);
		float step = Mathf.MoveTowards(lateral, target, LineChangeSpeed * Time.deltaTime) - lateral;
		if (Mathf.Abs(target - lateral - step) < 0.01f)
			isLineMoveFinish = true;

		if (isFlying)
			verticalSpeed = (FlyY - transform.position.y) * 4;
		else
			verticalSpeed -= fallGravity * Time.deltaTime;

		Vector3 before = transform.position;
		CollisionFlags flags = controller.Move(forward * speed * Time.deltaTime + right * step + Vector3.up * verticalSpeed * Time.deltaTime);
		if ((flags & CollisionFlags.Above) != 0 && verticalSpeed > 0)
			verticalSpeed = 0;
		if (controller.isGrounded && !isFlying)
		{
			if (verticalSpeed < 0)
			{
				if (isJumping)
				{
					isJumping = false;
					isJumpPad = false;
					fallGravity = Gravity;
					Anim("IsJump", false);
				}
				verticalSpeed = -1;
			}
			lastGroundY = transform.position.y;
		}
		else if (!jumpOverCounted && !isFlying)
			CheckJumpOver();

		// Only the way actually made along the heading counts; a blocked runner gains nothing.
		float made = Vector3.Dot(transform.position - before, forward);
		if (made > 0)
			TotlMetersWithExtra += made;
		UpdateMeters();
	}

	void UpdateMeters()
	{
		int meters = Mathf.FloorToInt(TotlMetersWithExtra);
		if (meters != DataCenter.totlMetersRun)
		{
			int gained = meters - DataCenter.totlMetersRun;
			DataCenter.totlMetersRun = meters;
			AddMissionCount(enumMisstionTask.Run, gained);
		}
		if (isHeadStart && DataCenter.totlMetersRun > HeadStartScoreStop)
			isHeadStart = false;
	}

	void CheckJumpOver()
	{
		RaycastHit hit;
		Vector3 from = CastDownPoint != null ? CastDownPoint.position : transform.position;
		if (Physics.Raycast(from, Vector3.down, out hit, JumpHeight * 2) && (hit.collider.tag == "Obstical" || DeadZones.Contains(hit.collider.tag)))
		{
			jumpOverCounted = true;
			AddMissionCount(enumMisstionTask.JumpOver, 1);
		}
	}

	/// <summary>
	/// A jump lasts as long as JumpDistance takes at the present speed, so it always clears the same
	/// ground and reaches JumpHeight. It needs the ground under the feet and stands a slide up.
	/// </summary>
	void Jump()
	{
		if (isFlying || !controller.isGrounded)
			return;
		if (isSliding)
			StandUp();
		float airTime = JumpDistance / Mathf.Max(CurrentSpeed(), 1f);
		fallGravity = 8 * JumpHeight / (airTime * airTime);
		verticalSpeed = 4 * JumpHeight / airTime;
		isJumping = true;
		jumpOverCounted = false;
		Anim("IsJump", true);
		AddMissionCount(enumMisstionTask.Jump, 1);
	}

	/// <summary>
	/// Halves the controller for SlideTime seconds (longer while something covers CastPoint); in
	/// the air it first drops the runner down.
	/// </summary>
	void Slide()
	{
		if (isFlying)
			return;
		if (!controller.isGrounded)
			verticalSpeed = -DropSpeed;
		SlideStop = Time.time + SlideTime;
		if (isSliding)
			return;
		isSliding = true;
		slideUnderCounted = false;
		controller.height = standHeight / 2;
		controller.center = standCenter - new Vector3(0, standHeight / 4, 0);
		Anim("IsSlide", true);
	}

	void UpdateSlide()
	{
		if (!isSliding)
			return;
		RaycastHit hit;
		bool covered = CastPoint != null && Physics.Raycast(CastPoint.position, Vector3.up, out hit, standHeight) && !hit.collider.isTrigger;
		if (covered && !slideUnderCounted)
		{
			slideUnderCounted = true;
			AddMissionCount(enumMisstionTask.SlideUnder, 1);
		}
		if (SlideStop < Time.time && !covered)
			StandUp();
	}

	void StandUp()
	{
		isSliding = false;
		controller.height = standHeight;
		controller.center = standCenter;
		Anim("IsSlide", false);
	}

	/// <summary>
	/// The tutorial slows the runner down before a tutorial spot unless it already stands where the
	/// spot expects it.
	/// </summary>
	void SlowDown(StartSlowDown sd)
	{
		if (PlayerPrefs.GetInt("IsTutComplete", 0) == 1 || CurrentPosition == sd.expectionPostion)
			return;
		isSlowDown = true;
		SlowDownStart = Time.time;
		SlowDownTime = Mathf.Max(sd.SpeedReduseTIme, 0.01f);
	}

	public void BackToNormalSpeed()
	{
		isSlowDown = false;
	}

	// ---- what the runner touches ----

	void OnTriggerEnter(Collider other)
	{
		if (isGameOver)
			return;
		if (other.tag == "Item")
			Collect(other.GetComponent<Items>());
		if (other.tag == "LTrigger" || other.tag == "RTrigger" || other.tag == "TTrigger")
			TurnTrigger = other;
		if (DeadZones.Contains(other.tag))
			HitDeadZone(other);
		Teleporter tp = other.GetComponent<Teleporter>();
		if (tp != null)
			Teleport(tp);
		StartSlowDown sd = other.GetComponent<StartSlowDown>();
		if (sd != null)
			SlowDown(sd);
		if (other.GetComponentInParent<Pedestrians_Move>() != null)
			AddMissionCount(enumMisstionTask.Run_Into_Pedestrians, 1);
	}

	void OnTriggerExit(Collider other)
	{
		if (other == TurnTrigger)
			TurnTrigger = null;
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (!isGameOver && DeadZones.Contains(hit.collider.tag))
			HitDeadZone(hit.collider);
	}

	/// <summary>
	/// A shield, bolt or head start smashes what would kill, except the wall at the end of a turn.
	/// </summary>
	void HitDeadZone(Collider zone)
	{
		if ((isShield || isSteer || isHeadStart) && zone.tag != "TurnBlockKillZone")
		{
			Smash(zone);
			return;
		}
		Die(zone);
	}

	void Smash(Collider zone)
	{
		Vector3 pos = zone.transform.position;
		Quaternion rot = zone.transform.rotation;
		NestedParent np = zone.GetComponent<NestedParent>();
		Destroy(np != null ? np.Parent : zone.gameObject);
		AddMissionCount(enumMisstionTask.Smash_Hit, 1);
		if (isSteer)
			AddMissionCount(enumMisstionTask.UseBolt, 1);
		SpawnGift(pos, rot);
	}

	/// <summary>
	/// A run gives at most NumberOfGiftCanBeSpawn gifts (shared with the bullets); a roll of 0-99
	/// gives the first gift, by rising SpawnPercentage, whose percentage is above it.
	/// </summary>
	void SpawnGift(Vector3 pos, Quaternion rot)
	{
		if (NumberOfGiftCanBeSpawn <= BulletMove.NumberOfGiftSpawned)
			return;
		int roll = Random.Range(0, 100);
		foreach (clsSmashAndBulletGifts gf in BulletAndSmashHitGifts.OrderBy(m => m.SpawnPercentage))
		{
			if (roll < gf.SpawnPercentage)
			{
				BulletMove.NumberOfGiftSpawned++;
				GameObject gift = (GameObject)Instantiate(gf.Gift, pos, rot);
				gift.SetActive(true);
				return;
			}
		}
	}

	void Die(Collider zone)
	{
		isGameOver = true;
		isLostAtGate = zone.tag == "DeathZoneKillTrip";
		DeadPoint = transform.position;
		DeadCollider = zone;
		if (isSliding)
			StandUp();
		Anim("isLoss", true);
		if (MoveStage.Instance != null)
			MoveStage.Instance.isStopMove = true;
		AutoStartMovingForward.StopAllRunning();
		StopBeep();
		MyEventDelegate.GameOver();
	}

	/// <summary>
	/// Revive with keys: the runner is taken back ReviveBackDistance along the track, onto its lane
	/// at the last ground height, and runs on; what killed it no longer does.
	/// </summary>
	public void Review()
	{
		if (!isGameOver || isReversInProgress)
			return;
		Anim("isLoss", false);
		Revived();
		StartCoroutine(Reverse());
	}

	IEnumerator Reverse()
	{
		isReversInProgress = true;
		Vector3 right = RightVector();
		Vector3 from = transform.position;
		Vector3 to = DeadPoint - Heading() * ReviveBackDistance;
		to.y = lastGroundY;
		to += right * (LaneOffset(CurrentPosition) - Vector3.Dot(to - laneOrigin, right));
		float t = 0;
		while (t < 1)
		{
			t += Time.deltaTime / ReverseTime;
			transform.position = Vector3.Lerp(from, to, t);
			yield return null;
		}
		verticalSpeed = -1;
		fallGravity = Gravity;
		isReversInProgress = false;
		Resume();
	}

	/// <summary>
	/// Revive after tripping at a gate: the gate is cleared and the recover animation plays; its
	/// event (RecoverFromAnimation) lets the runner go on from where it fell.
	/// </summary>
	public void ReviewAtGate()
	{
		if (!isGameOver)
			return;
		Revived();
	}

	public void RecoverFromAnimation()
	{
		if (!isGameOver || isReversInProgress)
			return;
		Anim("IsRecover", false);
		Resume();
	}

	void Revived()
	{
		if (DeadCollider != null)
			DeadCollider.enabled = false;
		if (GUIUpdate.Instance != null)
		{
			GUIUpdate.Instance.StopReviveFunction();
			GUIUpdate.Instance.isRevive = false;
		}
		AddMissionCount(enumMisstionTask.Review, 1);
	}

	void Resume()
	{
		isGameOver = false;
		isLostAtGate = false;
		if (MoveStage.Instance != null)
			MoveStage.Instance.isStopMove = false;
	}

	// ---- items and power-ups ----

	void Collect(Items it)
	{
		if (it == null)
			return;
		AudioManager.PlaySoundFx(it.clip);
		if (it.ItemType == enumItemType.Coin)
		{
			CollectCoins(1);
			Destroy(it.gameObject);
			return;
		}
		if (it.ItemType != enumItemType.SpacailItems)
			return;
		switch (it.SpacailItem)
		{
		case enumSpacailItem.none:
			MyEventDelegate.ItemCollected(it.CoinsGain);
			break;
		case enumSpacailItem.Coin:
			CollectCoins(it.CoinsGain);
			break;
		case enumSpacailItem.PowerMode:
		case enumSpacailItem.Shield:
			PowerMode pm = it.GetComponent<PowerMode>();
			StartShield(pm != null ? pm.powerStayLeangth : 10);
			AddMissionCount(enumMisstionTask.CollectShield, 1);
			break;
		case enumSpacailItem.Magnet:
			Magnet mg = it.GetComponent<Magnet>();
			StartMagent(mg != null ? mg.MegnetStayLength : 8);
			AddMissionCount(enumMisstionTask.CollectSweeper, 1);
			break;
		case enumSpacailItem.CoinMultiplayerStay:
			CoinMultiplayer cm = it.GetComponent<CoinMultiplayer>();
			CoinMultiplayerStop = Time.time + LevelTime(cm != null ? cm.StayTime : 10, ShopData.ScoreMultiplayerStay);
			isCoinMultiplayer = true;
			// The multiplier is the shop value plus one, so level 0 still gives 1.
			CoinMultiplayBy = ShopData.ScoreMultiplayer + 1;
			ShowBar(g => g.ScoreMultiplayerProgressBar, true);
			AddMissionCount(enumMisstionTask.CollectCoinMultiplayer, 1);
			break;
		case enumSpacailItem.FlyMode:
			StartFly(it.GetComponent<Fly>());
			AddMissionCount(enumMisstionTask.CollectFly, 1);
			break;
		case enumSpacailItem.Key:
			ShopData.Instance.BuyKey(1, enumProductType.none);
			break;
		case enumSpacailItem.JumpPad:
			// A jump pad stays where it is and throws the runner up at its power.
			JumpBox jb = it.GetComponentInParent<JumpBox>();
			verticalSpeed = jb != null ? jb.JumpPower : 20;
			fallGravity = Gravity;
			isJumpPad = true;
			isJumping = true;
			return;
		case enumSpacailItem.Weapon:
			WeaponCollider wc = it.GetComponent<WeaponCollider>();
			StartWeapon(wc != null ? wc.WeaponStayTime : 10);
			AddMissionCount(enumMisstionTask.CollectVanishGun, 1);
			break;
		case enumSpacailItem.GetSample:
			isSampleCollected = true;
			break;
		case enumSpacailItem.Teleporter:
			// OnTriggerEnter takes the runner through; the teleporter stays.
			return;
		case enumSpacailItem.SpeedRun:
			steering st = it.GetComponent<steering>();
			StartSteer(st != null ? st.DefaultTime : 10, st != null ? (int)st.Speed : 10);
			AddMissionCount(enumMisstionTask.CollectBolt, 1);
			break;
		}
		Destroy(it.gameObject);
	}

	void CollectCoins(int coins)
	{
		MyEventDelegate.ItemCollected(coins * CoinMultiplayBy);
		AddMissionCount(enumMisstionTask.CollectCoin, coins);
		if (isMagnet)
			AddMissionCount(enumMisstionTask.UseSweeper, 1);
	}

	void Teleport(Teleporter tp)
	{
		if (tp.endpoint == null)
			return;
		Vector3 shift = tp.endpoint.transform.position - transform.position;
		transform.position += shift;
		laneOrigin += shift;
		TotlMetersWithExtra += tp.ExtraPoints;
		AddMissionCount(enumMisstionTask.Teleport, 1);
	}

	/// <summary>
	/// Each shop level lengthens a power-up by a fifth of its base time: 10 s at level 2 last 14 s.
	/// </summary>
	float LevelTime(float baseTime, int level)
	{
		return baseTime + baseTime * level * 20 / 100;
	}

	/// <summary>
	/// The head start: on until the run passes Meters meters.
	/// </summary>
	public void StartHeadStart(int Meters)
	{
		isHeadStart = true;
		HeadStartScoreStop = Meters;
	}

	public void StartShield(float Seconds)
	{
		isShield = true;
		ShieldStop = Time.time + LevelTime(Seconds, ShopData.ShieldUpLevel);
		ShowPart(Shield, true);
		ShowBar(g => g.PowerProgressBar, true);
	}

	public void StartWeapon(float Seconds)
	{
		isWeapon = true;
		WeaponStop = Time.time + LevelTime(Seconds, ShopData.VanishTimeLevelIndex);
		NextFire = Time.time;
		ShowPart(Gun, true);
	}

	public void StartMagent(float Seconds)
	{
		isMagnet = true;
		MagnetStop = Time.time + LevelTime(Seconds, ShopData.MegnetLevel);
		ShowBar(g => g.MagnetProgressBar, true);
	}

	/// <summary>
	/// The bolt: Speed is added to the run speed for Seconds seconds, and obstacles are smashed.
	/// </summary>
	public void StartSteer(float Seconds, int Speed)
	{
		isSteer = true;
		SteerSpeed = Speed;
		SteerStop = Time.time + LevelTime(Seconds, ShopData.BoltLevel);
	}

	void StartFly(Fly fly)
	{
		float height = fly != null ? fly.FlyHeight : 5;
		float duration = fly != null ? fly.FlyingDuration : 10;
		if (isSliding)
			StandUp();
		isFlying = true;
		FlyY = lastGroundY + height;
		FlyStop = Time.time + LevelTime(duration, ShopData.FlyUpLevel);
		Anim("IsFlying", true);
		if (onFlyStarted != null)
			onFlyStarted();
	}

	void UpdatePowerUps()
	{
		float left = float.MaxValue;
		if (Ends(isShield, ShieldStop, ref left))
		{
			isShield = false;
			ShowPart(Shield, false);
			ShowBar(g => g.PowerProgressBar, false);
		}
		if (Ends(isWeapon, WeaponStop, ref left))
		{
			isWeapon = false;
			ShowPart(Gun, false);
		}
		else if (isWeapon && NextFire <= Time.time)
		{
			NextFire = Time.time + FireRate;
			Fire();
		}
		if (Ends(isMagnet, MagnetStop, ref left))
		{
			isMagnet = false;
			ShowBar(g => g.MagnetProgressBar, false);
		}
		else if (isMagnet)
			PullCoins();
		if (Ends(isSteer, SteerStop, ref left))
			isSteer = false;
		if (Ends(isFlying, FlyStop, ref left))
		{
			isFlying = false;
			verticalSpeed = 0;
			fallGravity = Gravity;
			Anim("IsFlying", false);
			if (onFlyFinished != null)
				onFlyFinished();
		}
		if (isCoinMultiplayer && CoinMultiplayerStop < Time.time)
		{
			isCoinMultiplayer = false;
			CoinMultiplayBy = 1;
			ShowBar(g => g.ScoreMultiplayerProgressBar, false);
		}

		// The last PowerUpWarningTime seconds of a power-up beep and show the finish indication.
		bool warn = left < PowerUpWarningTime;
		if (warn && !isBeeping)
		{
			isBeeping = true;
			AudioManager.PlaySoundFx(BeepBeepSound);
			ShowPart(PowerUpFinishIndication, true);
		}
		else if (!warn && isBeeping)
			StopBeep();
	}

	/// <summary>
	/// True when a power-up that is on has run out; while it lasts its time left lowers left.
	/// </summary>
	static bool Ends(bool on, float stop, ref float left)
	{
		if (!on)
			return false;
		if (stop < Time.time)
			return true;
		left = Mathf.Min(left, stop - Time.time);
		return false;
	}

	void StopBeep()
	{
		if (!isBeeping)
			return;
		isBeeping = false;
		AudioManager.StopLooping(BeepBeepSound);
		ShowPart(PowerUpFinishIndication, false);
	}

	/// <summary>
	/// The vanish gun fires a bullet every FireRate seconds from the character's BulletSpawnPoint;
	/// BulletMove sends it along the heading.
	/// </summary>
	void Fire()
	{
		if (Bullet == null)
			return;
		Vector3 pos = BulletSpawnPoint != null ? BulletSpawnPoint.transform.position : transform.position + Vector3.up;
		GameObject b = (GameObject)Instantiate(Bullet, pos, transform.rotation);
		b.SetActive(true);
	}

	/// <summary>
	/// The magnet draws every coin within MagnetRange toward the sweep point.
	/// </summary>
	void PullCoins()
	{
		Vector3 to = SweepPoint != null ? SweepPoint.transform.position : transform.position;
		foreach (Items it in FindObjectsOfType<Items>())
		{
			if (it.ItemType == enumItemType.Coin && Vector3.Distance(it.transform.position, to) < MagnetRange)
				it.transform.position = Vector3.MoveTowards(it.transform.position, to, MagnetPullSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Lays count coins along the arc of a jump that starts at root: JumpDistance long and
	/// JumpHeight high, along root's forward.
	/// </summary>
	public void GenerateCoins(Transform root, GameObject coin, int count)
	{
		for (int i = 0; i < count; i++)
		{
			float f = count > 1 ? (float)i / (count - 1) : 0.5f;
			GameObject c = (GameObject)Instantiate(coin);
			c.SetActive(true);
			c.transform.parent = root;
			c.transform.localPosition = new Vector3(0, 4 * JumpHeight * f * (1 - f), f * JumpDistance);
		}
	}

	// ---- missions ----

	/// <summary>
	/// Counts a goal of the current mission; goals the mission does not have are not kept.
	/// </summary>
	void AddMissionCount(enumMisstionTask task, int amount)
	{
		if (!IsGoal(task))
			return;
		clsItemsToCollect itm = collectedItems.Find(m => m.Items == task);
		if (itm == null)
		{
			itm = new clsItemsToCollect();
			itm.Items = task;
			collectedItems.Add(itm);
		}
		itm.numberOfItemsToCollect += amount;
		MissionEngine.Instance.CheckIsMisstionComplete();
	}

	/// <summary>
	/// After a goal's count moved, MissionEngine checks the mission and saves the next one once all
	/// goals are met.
	/// </summary>
	public void UpdateCollectedItemsProgress(enumMisstionTask Task)
	{
		if (IsGoal(Task))
			MissionEngine.Instance.CheckIsMisstionComplete();
	}

	static bool IsGoal(enumMisstionTask task)
	{
		MissionEngine me = MissionEngine.Instance;
		return me != null && me.CurrentMisstion != null && me.CurrentMisstion.ItemsToCollect.Exists(m => m.Items == task);
	}

	// ---- helpers ----

	void Anim(string name, bool on)
	{
		if (animatior != null)
			animatior.SetBool(name, on);
	}

	static void ShowPart(GameObject part, bool on)
	{
		if (part != null)
			part.SetActive(on);
	}

	static void ShowBar(System.Func<GUIUpdate, GameObject> bar, bool on)
	{
		if (GUIUpdate.Instance != null)
			ShowPart(bar(GUIUpdate.Instance), on);
	}
}
