/*
 * Drives a runner that moves between twelve slot positions on the four faces of a square ring
 * around the Z axis, turning its body and pointing world gravity at whichever face it stands on.
 * Each frame Update takes the head of the shared InPuts.ActionPool: left and right pick a new slot
 * through GetNextMovePos, and GetMoveOrRotVector then turns that slot into a target point and,
 * when the face changes, sets RotateTO, currentLanding and isRotateStart. Update then lerps the
 * position, SetUpGravity and Jump act on currentLanding, and RoateCamer lerps the rotation.
 * Physics callbacks set the grounded state, end the game on DeathZone contact and apply pickups,
 * whose timed effects expire against Time.time in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyCharacterController : MonoBehaviour
{
	/// <summary>
	/// Awake assigns this, so other scripts reach the controller through it; if several instances
	/// exist, the last one to run Awake is kept.
	/// </summary>
	public static MyCharacterController instance;
	/// <summary>
	/// Update writes this Z into the position every frame, so the runner only moves in X and Y.
	/// </summary>
	public float CharacterZ;
	public float SmoothTime;
	public GameObject Camera2;
	public GameObject Camera1;
	public GameObject Camera3;
	public GameObject Camera4;
	/// <summary>
	/// The face the runner stands on. It sets the gravity direction, the jump and drag-down
	/// velocity direction, and which axis a sideways move lerps. Only GetMoveOrRotVector changes
	/// it, when a move crosses onto another face.
	/// </summary>
	private enumCurrentLanding currentLanding = enumCurrentLanding.Bottom;
	private InPuts inputs;
	private float height;
    StageSpawner sp;
    /// <summary>
    /// True while the body turns toward a new face. While it is set, moves lerp on both axes, a
    /// Block landing does not fire the landing trigger, and Jump refuses if more than 4 degrees of
    /// turn remain.
    /// </summary>
    private bool isRotateStart = false;
    [HideInInspector]
    public bool isGrounded = false;
    [HideInInspector]
    public bool isGameOver = false;
    private bool isMoving = false;
    [HideInInspector]
    public bool isSimpleMoveStarted = false;
    [HideInInspector]
    public bool isDoubleJumpStarted = false;
    [HideInInspector]
    public enumAnimationType animationType = enumAnimationType.none;
    private enumAnimationType PrivsAnimationType = enumAnimationType.none;
    [HideInInspector]
    public bool isSimpleRotate = false;
	[HideInInspector]
	public enumCharacterState ChaState = enumCharacterState.none;
	[HideInInspector]
	public float nextPowerModeStop;
	[HideInInspector]
	public float powrModeSpeedPercentage = 0;
	[HideInInspector]
	public float CoinMultiplayerStop;
	[HideInInspector]
	public bool isCoinMultiplayer = false;
	[HideInInspector]
	public bool isMeganet = false;
	[HideInInspector]
	public float MagnetStopTime;
	[HideInInspector]
	public bool isHeadStart;
    [HideInInspector]
    public int HeadStartScoreStop;
    [HideInInspector]
    public Vector3 DeadPoint;
    [HideInInspector]
    public GameObject DeadTile;
    /// <summary>
    /// Time.time at which the latest timed effect began. Power mode, magnet, multiplier and revive
    /// all write the same field, so each pickup replaces the previous start time.
    /// </summary>
    private float GameStartedTime;
    public Animator animatior;

    public float MovementSpeed = 20.0f;
    public float RoationSpeed = 10f;
    [HideInInspector]
    public float jumpPower = 20;
    public float jumpPower2 = 10;
    public float Gravity = 12;
    /// <summary>
    /// Captured in Start before any slide, so a slide can restore the full collider size
    /// afterwards.
    /// </summary>
    public float CapsuleHeight;
    public Vector3 CapsueCenter;
    [HideInInspector]
    public bool isFlying = false;
    private float nextFlyingStop;
    private float FlyHeight;
    [HideInInspector]
    public float flySpeedPercentage = 0;
    public List<GameObject> CameraList = new List<GameObject>();
    public GameObject guiRoot;
    float vel = 0.0f;
    [HideInInspector]
    public bool isSliding = false;
    public float dragdown = 8;
    private bool isDeadZone = false;
    /// <summary>
    /// Entering a DeathZone trigger sets this to 0.1 s ahead. OnTriggerStay ends the game only
    /// after that grace period passes.
    /// </summary>
    private float NextDeadZoneCheck;
    public List<AnimationClass> Animations = new List<AnimationClass>();
    [HideInInspector]
    public enumPos CurrentPostion = enumPos.Bottom;
    private enumPos PreviosPostion = enumPos.Bottom;
    /// <summary>
    /// Euler angles the body turns toward. Only Z is ever set: 0 for bottom, -90 for left, -180 for
    /// top, 90 for right.
    /// </summary>
    private Vector3 RotateTO = Vector3.zero;
    /// <summary>
    /// Starts at the bottom-centre slot, with x 0 and y -3, which matches the default MoveY.
    /// </summary>
    private Vector3 MoveTo = new Vector3(0, -3, 2.301394F);
    private Vector3 SimpleMoveTo = new Vector3(0, -3, 2.301394F);
    [HideInInspector]
    public int CoinMultiplayBy = 1;
    /// <summary>
    /// Latches the Falling crossfade so it plays only once; revive clears it.
    /// </summary>
    private bool isAniFAllFinish = false;
	public float HeadStartSpeed = 10;
	/// <summary>
	/// MoveY is each face's distance from the ring centre, and MoveX is the sideways offset of the
	/// side slots along a face. With the defaults, BottomLeft sits at (-2, -3).
	/// </summary>
	public float MoveX = 2f;
	public float MoveY = 3f;
	public float SlidingTime = 5;

	public List<clsCharacterSelecation> CharacterList = new List<clsCharacterSelecation> ();

	[HideInInspector]
	public float AnimationSpeedFactor = 5.0f;
	void Awake()
	{
		instance = this;
	}
    /// <summary>
    /// Caches the collider size before anything can shrink it. It also reads the saved
    /// SelectedCharacter id and activates the matching model, whose Animator replaces the one set
    /// in the inspector; if no entry matches, the inspector Animator stays.
    /// </summary>
    void Start () {
        CapsuleHeight = GetComponent<CapsuleCollider>().height;
        CapsueCenter = GetComponent<CapsuleCollider>().center;
		inputs = InPuts.Instance;
		height = collider.bounds.size.y;
        sp = StageSpawner.Instance;
		UpdateAnimatiinSpeed ();
		int SelectedCharacter = P31Prefs.getInt ("SelectedCharacter");
		clsCharacterSelecation tempCharacter = CharacterList.Find (m => m.CharacterId == SelectedCharacter);
		if (tempCharacter != null) {
			tempCharacter.Charactr.SetActive (true);
			animatior = tempCharacter.Anm;
		}
    }
	/// <summary>
	/// Casts a ray from one unit above the runner toward -X or +X in world space, tilted slightly
	/// upward. Because no distance is passed, any collider along the unbounded ray counts, and the
	/// result is true.
	/// </summary>
	public bool CheckBothSide( bool isLeft )
	{
		Ray ray;
		if (isLeft) {
			ray = new Ray (transform.position + (new Vector3 (0, 1, 0)), new Vector3 (-5, 1, 0));
			Debug.DrawRay (transform.position + (new Vector3 (0, 1, 0)), new Vector3 (-5, 1, 0));
		} else {
			ray = new Ray (transform.position + (new Vector3 (0, 1, 0)), new Vector3 (5, 1, 0));
			Debug.DrawRay (transform.position + (new Vector3 (0, 1, 0)), new Vector3 (5, 1, 0));
		}
		RaycastHit hit;
		if( Physics.Raycast(ray, out hit) )
		{
			return true;
		}
		return false;
	}
    void Update()
    {
        // Pinning Z keeps the runner in place along the track while the stage itself moves.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, CharacterZ);
        if (!isGameOver)
        {
	    	// Only the head of the queue is looked at each frame. Left, right and down are
	    	// consumed here, and a jump at the head is left for Jump() later in this same Update.
	    	if (inputs.ActionPool.Count != 0) {
				switch (inputs.ActionPool [0]) {
				case(enumInputAction.left):
					// The action is removed before the blocking raycast, so a blocked move is
					// discarded, not retried.
					inputs.ActionPool.RemoveAt (0);
						// Probes toward world -X from a quarter of the capsule height. On a
						// DeathZone or Obstical hit, the method returns out of Update entirely, so
						// movement, gravity, jump and timer checks are all skipped for this frame.
						Ray r = new Ray (transform.position + new Vector3 (0,CapsuleHeight/4,0), new Vector3 (-3, CapsuleHeight/4, 0));
						RaycastHit rh ;
						if( Physics.Raycast(r, out rh ) )
						{
							if( rh.collider.tag =="DeathZone" || rh.collider.tag =="Obstical" )
							{
								return;
							}
						}
					// A left input is refused at LeftRigt; the right branch below refuses at
					// RightLeft.
					if (CurrentPostion != enumPos.LeftRigt) {
						this.isMoving = true;
						this.isSimpleMoveStarted = true;
						// PreviosPostion must be saved before CurrentPostion changes, because
						// GetMoveOrRotVector uses the pair to detect a face change.
						PreviosPostion = CurrentPostion;
						CurrentPostion = GetNextMovePos (true);
						MoveTo = GetMoveOrRotVector ();
						SimpleMoveTo = MoveTo;
						animatior.SetTrigger( "IsTurnRight" );
					}
					// Moving sideways cancels a slide early by restoring the saved collider size.
					if (isSliding) {
						// Stand Up
						animatior.SetBool("IsSlide",false);
						GetComponent<CapsuleCollider>().height = CapsuleHeight;
						GetComponent<CapsuleCollider>().center = CapsueCenter;
						isSliding = false;
					}
					break;
				case(enumInputAction.rihgt):
					inputs.ActionPool.RemoveAt (0);
					// The mirror of the left probe, cast toward world +X.
					Ray r1 = new Ray (transform.position + new Vector3 (0,CapsuleHeight/4,0), new Vector3 (3, CapsuleHeight/4, 0));
					RaycastHit rh2 ;
					if( Physics.Raycast(r1, out rh2 ) )
					{
						if( rh2.collider.tag =="DeathZone" || rh2.collider.tag =="Obstical" )
						{
							print("Hit Hit");
							return;
						}
					}
					if (CurrentPostion != enumPos.RightLeft) {
						this.isMoving = true;
						this.isSimpleMoveStarted = true;
						PreviosPostion = CurrentPostion;
						CurrentPostion = GetNextMovePos (false);
						MoveTo = GetMoveOrRotVector ();
						SimpleMoveTo = MoveTo;
						animatior.SetTrigger( "IsTurnLeft" );
					}
					if (isSliding) {
						// Stand Up
						animatior.SetBool("IsSlide",false);
						GetComponent<CapsuleCollider>().height = CapsuleHeight;
						GetComponent<CapsuleCollider>().center = CapsueCenter;
						isSliding = false;
					}
					break;
				// Down is consumed even while flying, but it then has no effect.
				case(enumInputAction.down):
                        inputs.ActionPool.RemoveAt(0);
						if( isFlying )
							return;
					switch (currentLanding) {
					case enumCurrentLanding.Bottom:
						// The velocity is replaced, not added to, so any upward jump speed is
						// cancelled. On Bottom with dragdown 8, the runner is pushed at (0, -8,
						// 0).
						rigidbody.velocity = Vector3.down * dragdown;
						break;
					case enumCurrentLanding.Left:
						rigidbody.velocity = new Vector3 (-1, 0, 0) * dragdown;
						break;
					case enumCurrentLanding.Top:
						rigidbody.velocity = Vector3.up * dragdown;
						break;
					case enumCurrentLanding.Right:
						rigidbody.velocity = new Vector3 (1, 0, 0) * dragdown;
						break;
					}					
					// A slide starts only on the ground and only if none is already running.
					if (isGrounded) { 
                            if (isSliding) { return; } // Do nothink if it is already slidding.
						StartCoroutine( Slide());
					}
					break;
				}
			}
		}
		// While the body turns, the runner lerps to the full MoveTo. Otherwise only the axis along
		// the face moves (x on bottom and top, y on left and right), so a jump away from the face
		// is not pulled back.
		if (isMoving) {
			Vector3 tempMoveTo = Vector3.zero;
			if (isRotateStart) {
				tempMoveTo = MoveTo;
			} else {
				switch (currentLanding) {
				case(enumCurrentLanding.Bottom):
				case(enumCurrentLanding.Top):
					tempMoveTo = new Vector3 (MoveTo.x, transform.position.y, transform.position.z);
					break;
				case(enumCurrentLanding.Left):
				case(enumCurrentLanding.Right):
					tempMoveTo = new Vector3 (transform.position.x, MoveTo.y, transform.position.z);
					break;
				}
			}
            if (!isGameOver )
                transform.position = Vector3.Lerp (transform.position, tempMoveTo, Time.deltaTime * MovementSpeed);			
			if (Common.ComapreVecter3 (transform.position, MoveTo, 0.1f)) {
				this.isMoving = false;
			}
		}
        // Gravity is set before Jump, so a face change made by this frame's input already applies.
        SetUpGravity();
		Jump ();
        RoateCamer();
        // After the main move ends and the runner has landed, this nudges it exactly onto
        // SimpleMoveTo along the face axis.
        if (isSimpleMoveStarted && !isGameOver && (!isMoving) && isGrounded ) {
			Vector3 tempMoveTo = Vector3.zero;
			switch (currentLanding) {
			case(enumCurrentLanding.Bottom):
			case(enumCurrentLanding.Top):
				tempMoveTo = new Vector3 (SimpleMoveTo.x, transform.position.y, transform.position.z);
				break;
			case(enumCurrentLanding.Left):
			case(enumCurrentLanding.Right):
				tempMoveTo = new Vector3 (transform.position.x, SimpleMoveTo.y, transform.position.z);
				break;
			}
            if (!isGameOver)
				transform.position = Vector3.Lerp (transform.position, tempMoveTo, Time.deltaTime * MovementSpeed);			
			if (Common.ComapreVecter3 (transform.position, SimpleMoveTo, 0.01f)) {
				this.isSimpleMoveStarted = false;
			}
		}
        UpdateSpeed();
        // The head start ends once total metres run exceed the stop value given to StartHeadStart.
        if( isHeadStart && DataCenter.totlMetersRun > HeadStartScoreStop )
        {
            isHeadStart = false;
        }
		// Power mode expires against nextPowerModeStop, and its progress bar is hidden at the same
		// moment.
		if( ChaState == enumCharacterState.PowerMode )
		{
			float percentage = (Time.time - GameStartedTime) / (nextPowerModeStop - GameStartedTime);
			if (nextPowerModeStop < Time.time) {
					ChaState = enumCharacterState.none;
					GUIUpdate.Instance.PowerProgressBar.SetActive(false);
			}
		}
		// The magnet expires against MagnetStopTime in the same way.
		if(  isMeganet  )
		{
			float percentage = (Time.time - GameStartedTime) / (MagnetStopTime - GameStartedTime);
			if( MagnetStopTime < Time.time )
			{
				isMeganet = false;
				GUIUpdate.Instance.MagnetProgressBar.SetActive(false);
			}
		}
		// When the multiplier expires, the coin value returns to 1.
		if ( isCoinMultiplayer ) {
			float percentage = (Time.time - GameStartedTime) / (CoinMultiplayerStop - GameStartedTime);
			if( CoinMultiplayerStop < Time.time )
			{
				isCoinMultiplayer = false;
				CoinMultiplayBy = 1;
				GUIUpdate.Instance.ScoreMultiplayerProgressBar.SetActive(false);
			}
		}
        // for Flyinng only.
        if( isFlying && nextFlyingStop < Time.time )
        {
            // Gravity is turned back on here, because the FlyMode pickup disabled it on the
            // rigidbody.
            isFlying = false;
            rigidbody.useGravity = true;
            animatior.SetBool("IsFlying",false);
        }
    }

    /// <summary>
    /// Shrinks the collider to height 0.6, centred at y 0.4, for SlidingTime seconds and then
    /// restores the cached size. A sideways input restores the size earlier, but the coroutine
    /// still runs to its end.
    /// </summary>
    IEnumerator Slide()
    {
        isSliding = true;
        animatior.SetBool("IsSlide", true);
        GetComponent<CapsuleCollider>().height = 0.6f;
        GetComponent<CapsuleCollider>().center = new Vector3(0, 0.4f, 0);
        yield return new WaitForSeconds(SlidingTime);
        animatior.SetBool("IsSlide", false);
        GetComponent<CapsuleCollider>().height = CapsuleHeight;
        GetComponent<CapsuleCollider>().center = CapsueCenter;
        isSliding = false;
    }
	/// <summary>
	/// Every handler below is ignored after a game over.
	/// </summary>
	void OnCollisionEnter( Collision col )
	{
        if (isGameOver)
        {
            return;
        }
		if( col.collider.tag == "Block" )
		{
			// The landing trigger fires only for a real landing: when airborne and not in a face
			// turn.
			if (!isGrounded && !isRotateStart) {
				animatior.SetTrigger( "IsLanding" );				
			}
			animatior.SetBool( "IsJump" , false );
			isGrounded = true;
            // Touching a Block resets the double-jump allowance.
            isDoubleJumpStarted = false;
			animationType = enumAnimationType.Run;
		}
		if (col.collider.tag == "DeathZone")
        {
			if( isGameOver )
				return;
			// Power mode makes DeathZone collisions harmless.
			if( ChaState ==  enumCharacterState.PowerMode )
			{
				return;
			}
            // DeadPoint and DeadTile are kept for revive, which moves the runner back to DeadPoint
            // and makes DeadTile solid again.
            DeadPoint = transform.position;
            // Turning the tile into a trigger lets the runner fall through it.
            col.collider.isTrigger = true;
            MoveStage.Instance.isStopMove = true;
            isGameOver = true;

            animationType = enumAnimationType.Falling;
            guiRoot.SetActive(true);
            MyEventDelegate.GameOver();
            DeadTile = col.collider.gameObject;
            animatior.SetBool("IsGameOver", true);
		}
	}
	/// <summary>
	/// Keeps isGrounded true while touching a Block. It does not run during power mode or a head
	/// start, so in those states only OnCollisionEnter sets grounding.
	/// </summary>
	void OnCollisionStay(Collision collisionInfo)
	{
		if (ChaState ==  enumCharacterState.PowerMode )
		{
			return;
		}
        if (isHeadStart)
        {
            return;
        }
		if (collisionInfo.collider.tag == "Block") { 
			isGrounded = true;
            isDoubleJumpStarted = false;
		}
	}
	/// <summary>
	/// Entering a DeathZone trigger starts a 0.1 s grace timer instead of ending the game at once.
	/// Items are routed by ItemType, and Enemies take no action here.
	/// </summary>
	void OnTriggerEnter( Collider other )
	{
        print(other.name );
		if (other.tag == "DeathZone") {
			NextDeadZoneCheck = Time.time + 0.1F;
			isDeadZone = true;			
			animatior.SetBool( "IsJump" , false );
		}
		if (other.tag == "Item") {
			Items it = other.gameObject.GetComponent<Items>();
			if( it )
			{		
				switch( it.ItemType )
				{
				 case( enumItemType.Coin):
					HandelCoinCollistion(it);
					break;
				case( enumItemType.Enemies ):
					break;
				case( enumItemType.SpacailItems ):
					HandelSpacaolItems(it);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Ends the game if the runner is still inside a DeathZone trigger after the grace time. Power
	/// mode and head start both prevent this.
	/// </summary>
	void OnTriggerStay( Collider other  )
	{
		if (other.tag == "DeathZone") {
			if( isGameOver )
				return;
			if( ChaState ==  enumCharacterState.PowerMode )
			{
				return;
			}
            if( isHeadStart )
            {
                return;
            }
			if( NextDeadZoneCheck < Time.time )
			{
				print( "Stop Entred" );
				MoveStage.Instance.isStopMove = true;
				isGameOver = true;
				animationType = enumAnimationType.Falling;
				MyEventDelegate.GameOver();
				DeadTile = other.collider.gameObject;
				DeadPoint = transform.position;
				animatior.SetBool( "IsGameOver" , true);
			}

		}else
		{
			isDeadZone = false;
		}
	}
	/// <summary>
	/// Applies each configured clip speed to the legacy Animation component; DoubleJump entries are
	/// skipped.
	/// </summary>
	public void UpdateAnimatiinSpeed()
	{
		foreach (AnimationClass ac in Animations )
        {
            if (ac.AnimationType != enumAnimationType.DoubleJump)
            { 
			    animation[ac.AnimationName].speed = ac.AnimationSpeed;
            }
        }
	}
    /// <summary>
    /// Crossfades the legacy Animation to the clip registered for animationType. Each case expects
    /// an entry of that type in Animations. A Jump is restarted from the beginning only when
    /// switching into it, and PrivsAnimationType is stored so the next call can tell.
    /// </summary>
    private void UpdateAnimation()
    {
        switch( animationType )
        {
            case(enumAnimationType.Run):
                {
				AnimationClass temp = Animations.Find( m => m.AnimationType == enumAnimationType.Run );
                    animation.CrossFade(temp.AnimationName, temp.AnimationBlandField);
                    break;
                }
            case (enumAnimationType.Jump):
                {
				AnimationClass temp = Animations.Find( m => m.AnimationType == enumAnimationType.Jump );

                    if (PrivsAnimationType != enumAnimationType.Jump)
                    {
                        animation.Stop();
                        animation.Play(temp.AnimationName);
                    }
                    animation.CrossFade(temp.AnimationName, temp.AnimationBlandField);
					break;
                }
            case (enumAnimationType.DoubleJump):
                {
				AnimationClass temp = Animations.Find( m => m.AnimationType == enumAnimationType.DoubleJump );
					animation.CrossFade(temp.AnimationName, temp.AnimationBlandField);
					break;
                }
            case (enumAnimationType.Falling):
                {
                    if (isAniFAllFinish)
                        return; 
                    // Start a falling animation only once.
                    isAniFAllFinish = true;
					AnimationClass temp = Animations.Find( m => m.AnimationType == enumAnimationType.Falling );
					animation.CrossFade(temp.AnimationName, temp.AnimationBlandField);
					break;
                }
            case (enumAnimationType.Fly):
                {
				AnimationClass temp = Animations.Find( m => m.AnimationType == enumAnimationType.Fly );
					animation.CrossFade(temp.AnimationName, temp.AnimationBlandField);
					break;
                }
            case (enumAnimationType.Crash):
                {
				AnimationClass temp = Animations.Find( m => m.AnimationType == enumAnimationType.Crash );
					animation.CrossFade(temp.AnimationName, temp.AnimationBlandField);
					break;
                }
        }
        PrivsAnimationType = animationType;
    }
	private void StartJump()
	{
	}
	/// <summary>
	/// Steps one slot around the ring. Following left from Bottom gives BottomLeft, LeftRigt, Left,
	/// LeftLeft, TopRight, Top, TopLeft, RigitRight, Right, RightLeft, BottomRight and then Bottom
	/// again, a cycle of 12. Right walks the same cycle in reverse.
	/// </summary>
	private enumPos GetNextMovePos( bool isLeft )
	{
		switch (CurrentPostion) {
		case(enumPos.Bottom):
			if (isLeft)
				return enumPos.BottomLeft;
			else
				return enumPos.BottomRight;
		case(enumPos.BottomLeft):
			if (isLeft)
				return enumPos.LeftRigt;
			else
				return enumPos.Bottom;
		case(enumPos.BottomRight):
			if (isLeft)
				return enumPos.Bottom;
			else
				return enumPos.RightLeft;
		case(enumPos.Left):
			if (isLeft)
				return enumPos.LeftLeft;
			else
				return enumPos.LeftRigt;
		case(enumPos.LeftLeft):
			if (isLeft)
				return enumPos.TopRight;
			else
				return enumPos.Left;
		case(enumPos.LeftRigt):
			if (isLeft)
				return enumPos.Left;
			else
				return enumPos.BottomLeft;
		case(enumPos.Top):
			if (isLeft)
				return enumPos.TopLeft;
			else
				return enumPos.TopRight;
		case(enumPos.TopLeft):
			if (isLeft)
				return enumPos.RigitRight;
			else
				return enumPos.Top;
		case(enumPos.TopRight):
			if (isLeft)
				return enumPos.Top;
			else
				return enumPos.LeftLeft;
		case(enumPos.Right):
			if (isLeft)
				return enumPos.RightLeft;
			else
				return enumPos.RigitRight;
		case(enumPos.RightLeft):
			if (isLeft)
				return enumPos.BottomRight;
			else
				return enumPos.Right;
		case(enumPos.RigitRight):
			if (isLeft)
				return enumPos.Right;
			else
				return enumPos.TopLeft;
		}
		// Any value not listed, including none, maps to none.
		return enumPos.none;
	}
    /// <summary>
    /// Turns the body in two stages. A coarse lerp runs until within 1 degree; clearing
    /// isRotateStart there releases the full-vector move, Jump and the landing trigger. The finer
    /// isSimpleRotate stage continues until within 0.1 degree and then snaps exactly to RotateTO.
    /// </summary>
    public void RoateCamer()
    {
        if (isRotateStart)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(RotateTO), Time.deltaTime * RoationSpeed);
            foreach (GameObject go in CameraList )
            {
            }
            if (Quaternion.Angle(transform.rotation , Quaternion.Euler(RotateTO)) < 1.0f)
            {
                isRotateStart = false;
                isSimpleRotate = true;
            }
        }
        if (isSimpleRotate && (!isRotateStart))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(RotateTO), Time.deltaTime * RoationSpeed);

            if (Quaternion.Angle(transform.rotation, Quaternion.Euler(RotateTO)) < 0.1f)
            {
                isSimpleRotate = false;
                transform.rotation = Quaternion.Euler(RotateTO);
                foreach (GameObject go in CameraList)
                {
                }
            }
        }
    }
	/// <summary>
	/// Returns the target point for CurrentPostion. If PreviosPostion lies on another face, it also
	/// sets RotateTO, currentLanding, isRotateStart and the Run animation. For example, moving from
	/// BottomLeft to LeftRigt with MoveX 2 and MoveY 3 turns the body to -90 with landing Left, and
	/// returns (-3, -2, z).
	/// </summary>
	private Vector3 GetMoveOrRotVector()
	{
		switch (CurrentPostion) {
		case( enumPos.Bottom ):
			if( PreviosPostion == enumPos.LeftRigt ||
			    PreviosPostion == enumPos.RightLeft 
			    )
			{
				RotateTO =  new Vector3(0, 0, 0);		
				currentLanding = enumCurrentLanding.Bottom;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( 0 , -(MoveY) , transform.position.z );
			}else
			{
				isMoving = true;
				return new Vector3( 0 , -(MoveY) , transform.position.z );
			}
			case( enumPos.BottomLeft ):
			if( PreviosPostion == enumPos.Bottom )
			{
				isMoving = true;
				return new Vector3( -MoveX , -(MoveY) , transform.position.z );
			}else
			if( PreviosPostion == enumPos.LeftRigt )
			{
				RotateTO =  new Vector3(0, 0, 0);		
				currentLanding = enumCurrentLanding.Bottom;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3(-MoveX,-(MoveY),transform.position.z);
			}
			break;
			case( enumPos.BottomRight ):
			if( PreviosPostion == enumPos.Bottom )
			{
				isMoving = true;
				return new Vector3( MoveX , -(MoveY) , transform.position.z );
			}else
			if( PreviosPostion == enumPos.RightLeft )
			{
				RotateTO =  new Vector3(0, 0, 0);		
				currentLanding = enumCurrentLanding.Bottom;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( MoveX , -(MoveY) , transform.position.z );
			}
			break;
			// isMoving is set before the check, so both branches of this case start a move.
			case( enumPos.Left ):
			isMoving = true;
			if( PreviosPostion == enumPos.BottomLeft ||
			    PreviosPostion == enumPos.TopRight 
			    )
			{
				RotateTO =  new Vector3(0, 0, -90);	
				currentLanding = enumCurrentLanding.Left;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( -MoveY , 0 , transform.position.z );
			}else
			{
				return new Vector3( -MoveY , 0 , transform.position.z );
			}
			case( enumPos.LeftLeft ):
			if( PreviosPostion == enumPos.Left )
			{
				isMoving = true;
				return new Vector3( -MoveY , MoveX , transform.position.z );
			}else
			if( PreviosPostion == enumPos.TopRight )
			{
				RotateTO =  new Vector3(0, 0, -90);	
				currentLanding = enumCurrentLanding.Left;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( -MoveY , MoveX , transform.position.z );
			}
			
			break;
			case( enumPos.LeftRigt ):
			if( PreviosPostion == enumPos.Left )
			{
				isMoving = true;
				return new Vector3( -MoveY , -MoveX , transform.position.z );
			}else
			if( PreviosPostion == enumPos.BottomLeft )
			{
				RotateTO =  new Vector3(0, 0, -90);	
				currentLanding = enumCurrentLanding.Left;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( -MoveY , -MoveX , transform.position.z );
			}
			break;
			case( enumPos.Top ):
			if( PreviosPostion == enumPos.LeftLeft ||
			    PreviosPostion == enumPos.RigitRight 
			    )
			{
				RotateTO =  new Vector3(0, 0, -180);	
				// Gravity is zeroed here. SetUpGravity later in the same Update then points it
				// upward, because currentLanding is now Top.
				Physics.gravity = Vector3.zero;
				currentLanding = enumCurrentLanding.Top;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( 0 ,  MoveY , transform.position.z );
			}else
			{
				isMoving = true;
				return new Vector3( 0 , MoveY , transform.position.z );
			}
			case( enumPos.TopLeft ):
			if( PreviosPostion == enumPos.Top )
			{
				isMoving = true;
				return new Vector3( MoveX , MoveY , transform.position.z );
			}else
			if( PreviosPostion == enumPos.RigitRight )
			{
				RotateTO =  new Vector3(0, 0, -180);	
				currentLanding = enumCurrentLanding.Top;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( MoveX , MoveY , transform.position.z );
			}
			break;
			case( enumPos.TopRight ):
			if( PreviosPostion == enumPos.Top )
			{
				isMoving = true;
				return new Vector3( -MoveX , MoveY , transform.position.z );
			}else
			if( PreviosPostion == enumPos.LeftLeft )
			{
				RotateTO =  new Vector3(0, 0, -180);	
				currentLanding = enumCurrentLanding.Top;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( -MoveX , MoveY , transform.position.z );
			}
			break;
			case( enumPos.Right ):
			if( PreviosPostion == enumPos.TopLeft ||
			    PreviosPostion == enumPos.BottomRight 
			    )
			{
				RotateTO =  new Vector3(0, 0, 90);	
				currentLanding = enumCurrentLanding.Right;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( MoveY , 0 , transform.position.z );
			}else
			{
				isMoving = true;
				return new Vector3( MoveY , 0 , transform.position.z );
			}
			case( enumPos.RightLeft ):
			if( PreviosPostion == enumPos.Right )
			{
				isMoving = true;
				return new Vector3( MoveY , -MoveX , transform.position.z );
			}else
			if( PreviosPostion == enumPos.BottomRight )
			{
				RotateTO =  new Vector3(0, 0, 90);	
				currentLanding = enumCurrentLanding.Right;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( MoveY , -MoveX , transform.position.z );
			}
			break;
			case( enumPos.RigitRight ):
			if( PreviosPostion == enumPos.Right )
			{
				isMoving = true;
				return new Vector3( MoveY , MoveX , transform.position.z );
			}else
			if( PreviosPostion == enumPos.TopLeft )
			{
				RotateTO =  new Vector3(0, 0, 90);	
				currentLanding = enumCurrentLanding.Right;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3( MoveY , MoveX , transform.position.z );
			}
			break;
		}
		// A slot and previous-slot pair not listed above leaves isMoving false and returns
		// Vector3.zero.
		isMoving = false;
		return Vector3.zero;
	}
	/// <summary>
	/// Writes SimpleMoveTo for the current slot using the same coordinates as GetMoveOrRotVector,
	/// without changing rotation, landing or isMoving. The returned value is always Vector3.zero.
	/// </summary>
	public Vector3 SetCorrectPostion()
	{
		switch (CurrentPostion) {
		case( enumPos.Bottom ):				
			SimpleMoveTo = new Vector3( 0 , -(MoveY) , transform.position.z );
			break;
		case( enumPos.BottomLeft ):				
			SimpleMoveTo = new Vector3(-MoveX,-(MoveY),transform.position.z);
			break;
		case (enumPos.BottomRight):				
			SimpleMoveTo = new Vector3( MoveX , -(MoveY) , transform.position.z );
			break;
		case (enumPos.Left):
			SimpleMoveTo =  new Vector3( -(MoveY) , 0 , transform.position.z );
			break;
		case (enumPos.LeftLeft):	
			SimpleMoveTo = new Vector3( -(MoveY) , MoveX , transform.position.z );
			break;
		case (enumPos.LeftRigt):	
			SimpleMoveTo = new Vector3( -(MoveY) , -MoveX , transform.position.z );
			break;
		case (enumPos.Top):
			SimpleMoveTo = new Vector3( 0 , MoveY , transform.position.z );
			break;
		case (enumPos.TopLeft):		
			SimpleMoveTo = new Vector3( MoveX , MoveY , transform.position.z );
			break;
		case (enumPos.TopRight):
			SimpleMoveTo = new Vector3( -MoveX , MoveY , transform.position.z );
			break;
		case (enumPos.Right):
			SimpleMoveTo = new Vector3( MoveY , 0 , transform.position.z );
			break;
		case (enumPos.RightLeft):
			SimpleMoveTo = new Vector3( MoveY , -MoveX , transform.position.z );
			break;
		case (enumPos.RigitRight):
			SimpleMoveTo = new Vector3( MoveY , MoveX , transform.position.z );
			break;
		}
		return Vector3.zero;
	}
    /// <summary>
    /// Overwrites the global Physics.gravity every frame, which affects every rigidbody in the
    /// scene. With Gravity 12 on the Bottom face, it is (0, -12, 0).
    /// </summary>
    public void SetUpGravity()
    {
        if (currentLanding == enumCurrentLanding.Left)
        {
            Physics.gravity = new Vector3(-Gravity, 0, 0);
        }
        if (currentLanding == enumCurrentLanding.Bottom)
        {
            Physics.gravity = new Vector3(0, -Gravity, 0);
        }
        if (currentLanding == enumCurrentLanding.Top)
        {
            Physics.gravity = new Vector3(0, Gravity, 0);
        }
        if (currentLanding == enumCurrentLanding.Right)
        {
            Physics.gravity = new Vector3(Gravity, 0, 0);
        }
    }
	/// <summary>
	/// Acts only when the head of ActionPool is a jump.
	/// </summary>
	public void Jump()
	{		
		// taking data from inputPool
		if ( inputs.ActionPool.Count != 0 && !isGameOver ) {
			float tJumpPower = 0;
			// This refusal, and the turn check below, return before anything is removed. The
			// queued jump therefore stays at the head of ActionPool and is tried again every
			// frame.
			if( !isGrounded && isDoubleJumpStarted )
			{
				return;
			}
            tSDistance = MoveStage.Instance.totalMetersTraveld;
            tSpeed = MoveStage.Instance.Speed;
			if( isGrounded )
			{
				// The ground jump uses jumpPower; a jump taken while airborne uses jumpPower2 and
				// marks the double jump below, so a third press is refused until the runner lands
				// on a Block again.
				tJumpPower = jumpPower;
			}else
			{
				tJumpPower = jumpPower2;
			}
            if (isRotateStart &&
                Quaternion.Angle(transform.rotation, Quaternion.Euler(RotateTO)) > 4.0F)
            {
                return;
            }
			if (inputs.ActionPool [0] == enumInputAction.jump) {
					inputs.ActionPool.RemoveAt (0);
				// A jump is consumed but ignored while flying.
				if( isFlying )
					return;
				// A jump taken in the air is the double jump. It blocks further jumps until
				// OnCollisionEnter or OnCollisionStay resets the flag.
				if( !isGrounded )
					isDoubleJumpStarted = true;
				animatior.SetBool( "IsJump" , true );
				// The velocity points away from the current face and replaces the existing
				// velocity. A ground jump on Bottom with jumpPower 20 gives (0, 20, 0).
				switch (currentLanding) {
				case enumCurrentLanding.Bottom:
					rigidbody.velocity = Vector3.up * tJumpPower;
					break;
				case enumCurrentLanding.Left:
					rigidbody.velocity = new Vector3 (1, 0, 0) * tJumpPower;
					break;
				case enumCurrentLanding.Top:
					rigidbody.velocity = Vector3.down * tJumpPower;
					break;
				case enumCurrentLanding.Right:
					rigidbody.velocity = new Vector3 (-1, 0, 0) * tJumpPower;
					break;
				}
                if (isDoubleJumpStarted)
                {
					animatior.SetTrigger( "IsDoubleJump" );
                    animationType = enumAnimationType.DoubleJump;
                }
                else
				{
					animationType = enumAnimationType.Jump;
				}
				isGrounded = false;
			}
		}
	}
	/// <summary>
	/// Reports 1 coin times the active multiplier; for example, ScoreMultiplayer 2 during a
	/// multiplier gives 3. It then plays the item sound and destroys the pickup.
	/// </summary>
	public void HandelCoinCollistion( Items its )
	{		

		MyEventDelegate.ItemCollected (1*CoinMultiplayBy);
        if (its.LifeGain != 0)
        {
        }
		AudioManager.PlaySoundFx( its.clip );
		Destroy (its.gameObject);
	}
	/// <summary>
	/// Each case reads its own component from the pickup. Timed effects are lengthened by a
	/// percentage of their base duration chosen by shop level, and levels outside 1 to 6 add no
	/// bonus.
	/// </summary>
	public void HandelSpacaolItems( Items its )
	{
		enumSpacailItem it = its.SpacailItem;
		AudioManager.PlaySoundFx( its.clip );
		switch (it) {
		case( enumSpacailItem.none ):
			MyEventDelegate.ItemCollected( its.CoinsGain );
			Destroy( its.gameObject );
			break;
		case( enumSpacailItem.PowerMode ):
			PowerMode pm = its.GetComponent<PowerMode> ();
			ChaState = enumCharacterState.PowerMode;
			float powerBonus = 0;
			switch( ShopData.PowerUpLevel )
			{
			// Example: a base of 10 s at level 3 gives a bonus of 6 s, so power mode lasts 16 s.
			case(1):powerBonus = ((pm.powerStayLeangth * 20) / 100);break;
			case(2):powerBonus = ((pm.powerStayLeangth * 40) / 100);break;
			case(3):powerBonus = ((pm.powerStayLeangth * 60) / 100);break;
			case(4):powerBonus = ((pm.powerStayLeangth * 80) / 100);break;
			case(5):powerBonus = ((pm.powerStayLeangth * 100) / 100);break;
			case(6):powerBonus = ((pm.powerStayLeangth * 120) / 100);break;
			}
			nextPowerModeStop = Time.time + pm.powerStayLeangth + powerBonus;
			powrModeSpeedPercentage = pm.SpeedIncreacePower;
			Destroy (its.gameObject);
			GUIUpdate.Instance.PowerProgressBar.SetActive(true);
			// Resetting the shared start time here also moves it for any magnet or multiplier
			// already running.
			GameStartedTime = Time.time;
			break;
		case( enumSpacailItem.Magnet ):
			Magnet Megnet = its.GetComponent<Magnet> ();
			isMeganet = true;

			float magnetBonus = 0;
			switch( ShopData.MegnetLevel )
			{
			case(1):magnetBonus = ((Megnet.MegnetStayLength * 20) / 100);break;
			case(2):magnetBonus = ((Megnet.MegnetStayLength * 40) / 100);break;
			case(3):magnetBonus = ((Megnet.MegnetStayLength * 60) / 100);break;
			case(4):magnetBonus = ((Megnet.MegnetStayLength * 80) / 100);break;
			case(5):magnetBonus = ((Megnet.MegnetStayLength * 100) / 100);break;
			// At level 6 the magnet and multiplier gain 150 percent, while power mode gains 120.
			case(6):magnetBonus = ((Megnet.MegnetStayLength * 150) / 100);break;
			}

			MagnetStopTime = Time.time + Megnet.MegnetStayLength + magnetBonus;
			Destroy (its.gameObject);
			GUIUpdate.Instance.MagnetProgressBar.SetActive(true);
			GameStartedTime = Time.time;
			break;
		case( enumSpacailItem.CoinMultiplayerStay ):
			CoinMultiplayer cm = its.GetComponent<CoinMultiplayer>();
			float multiplierBonus = 0;
			switch( ShopData.ScoreMultiplayerStay )
			{
			case(1):multiplierBonus = ((cm.StayTime * 20) / 100);break;
			case(2):multiplierBonus = ((cm.StayTime * 40) / 100);break;
			case(3):multiplierBonus = ((cm.StayTime * 60) / 100);break;
			case(4):multiplierBonus = ((cm.StayTime * 80) / 100);break;
			case(5):multiplierBonus = ((cm.StayTime * 100) / 100);break;
			case(6):multiplierBonus = ((cm.StayTime * 150) / 100);break;
			}
			CoinMultiplayerStop = Time.time + cm.StayTime + multiplierBonus;
			isCoinMultiplayer = true;
			// The shop level plus one becomes the coin value. Level 0 therefore gives 1, and level
			// 2 gives 3.
			CoinMultiplayBy = ShopData.ScoreMultiplayer + 1 ;
			Destroy (its.gameObject);
			GUIUpdate.Instance.ScoreMultiplayerProgressBar.SetActive(true);
			GameStartedTime = Time.time;
			break;
		case( enumSpacailItem.Text ):
			string letter = its.GetComponent<Letter>().letter;
			Destroy (its.gameObject);
			break;
		case( enumSpacailItem.Key ):
			// Grants one key through ShopData.
			ShopData.Instance.BuyKey(1 , enumProductType.none);
			Destroy (its.gameObject);
			break;
        // Turns gravity off and lifts the runner by FlyHeight along world Y. Update turns gravity
        // back on once nextFlyingStop passes.
        case(enumSpacailItem.FlyMode):
                rigidbody.useGravity = false;
                Fly fly = its.GetComponent<Fly>();
                flySpeedPercentage = fly.FlyingSpeed;
                nextFlyingStop = Time.time + fly.FlyingDuration;
                isFlying = true;
                animatior.SetBool("IsFlying",true);
                StageSpawner.Instance.ReSpawnForFlying();
                transform.position += new Vector3(0, fly.FlyHeight, 0);
            break;
        case (enumSpacailItem.JumpPad):
            JumpBox jp = its.GetComponent<JumpBox>();
            // The pad launches along world up, whatever face the runner is on.
            rigidbody.velocity = Vector3.up * jp.JumpPower;
                isGrounded = false;
                break;
   		}
	}
	/// <summary>
	/// Expects DeadTile and DeadPoint from a prior game over. It grants 5 s of power mode, which
	/// makes DeathZones harmless, returns the runner to DeadPoint, makes the tile solid again,
	/// restarts the stage and spends a key.
	/// </summary>
	public void revive()
	{
		ChaState = enumCharacterState.PowerMode;
        isGameOver = false;
        MoveStage.Instance.isStopMove = false;
		nextPowerModeStop = Time.time + 5;
		powrModeSpeedPercentage = 0;
		animationType = enumAnimationType.Run;
        isAniFAllFinish = false;
        transform.position = DeadPoint;
        DeadTile.collider.isTrigger = false;
        GUIUpdate.Instance.StopReviveFunction();
        ShopData.Instance.UseKey();
        GUIUpdate.Instance.isRevive = false;
		GUIUpdate.Instance.PowerProgressBar.SetActive(true);
		GameStartedTime = Time.time;
	}
    /// <summary>
    /// Sets the metre count that Update compares with DataCenter.totlMetersRun to end the head
    /// start.
    /// </summary>
    public void StartHeadStart( int Meters )
    {
        isHeadStart = true;
        HeadStartScoreStop = Meters ;
    }
	[HideInInspector]
	private float tSpeed;
	[HideInInspector]
	private float tSDistance;
	[HideInInspector]
	private float tSTDistance;
	/// <summary>
	/// Scales the Animator with the stage speed. A running speed of 15 divided by the factor 5
	/// gives an animator speed of 3.
	/// </summary>
	public void UpdateSpeed()
	{
		float animationSpeed = (1.0f / AnimationSpeedFactor) * MoveStage.Instance .CurrentRunningSpeed;
		animatior.speed = animationSpeed;
	}
}
