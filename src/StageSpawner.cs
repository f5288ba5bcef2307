/*
 * Builds the running track from level blocks, picks the current difficulty stage from the
 * character's distance, and fills each block with obstacles, coins and special items. There are
 * two ways of building. StartUpTurnBased and AddBlokc join blocks end to end by matching each
 * block's "BP" child onto the previous block's "FP" child, and keep them in ObjectsInTheScene.
 * AddBlocks lays blocks in a straight line TileLength apart along z, keeps them in Blocks and
 * recycles the oldest through ObjectsInPool. Both ways share SpawnBlockIndex, which keys scripted
 * BlockSettings, cave spacing and special-item rules. Start must run before any spawning so that
 * Blocks exists and cave spacing is seeded; Update then advances the stage and pushes its speed to
 * MoveStage and the character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class StageSpawner : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other components can reach the spawner; a second spawner would overwrite it.
	/// </summary>
	public static StageSpawner Instance;
	public int currentScore;
	/// <summary>
	/// Number of random blocks the turn-based opening lays after its first block, and also the gap
	/// in blocks between cave blocks in AddBlocks.
	/// </summary>
	public int Depth = 5;
	public int StartupDepth = 0;
	/// <summary>
	/// Gap along world z between consecutive blocks placed by AddBlocks.
	/// </summary>
	public float TileLength = 30;
    public GameObject Coantiner;
	public GameObject PoolContainer;
	public MyCharacterController2 Char;
	public BlocksList bLoist;
	public float nextTimeLessSpeedChange;

	[HideInInspector]
	public int currentIndex = 0;
	[HideInInspector]
	public int NextSpeedChangeCheck;
	[HideInInspector]
	public LevelDefuclity CurrentDefuclity;
	public List<LevelDefuclity> _LevelDifficulty = new List<LevelDefuclity>();
	public List<GameObject> StartUpStages = new List<GameObject>();
	/// <summary>
	/// Inactive blocks waiting for reuse, matched by GameObject name, so instances are renamed to
	/// their prefab name to drop Unity's "(Clone)" suffix.
	/// </summary>
	public List<GameObject> ObjectsInPool = new List<GameObject>();
	/// <summary>
	/// Straight-track blocks in placement order, oldest first; AddBlocks places after the last one
	/// and RemoveFirstBlock recycles the first.
	/// </summary>
	public List<GameObject> Blocks;
    public int StartUpBlockNumbers = 5;
	[HideInInspector]
	public bool isLoadingStartUP;

	[HideInInspector]
	private int _Depth = 0;
	/// <summary>
	/// SpawnBlockIndex value at which AddBlocks next places the stage's cave block.
	/// </summary>
	private int NextCaveBlockSpan = 0;
	[HideInInspector]
	public int LoadBlockID = 0;
	/// <summary>
	/// One record per special item name, holding its spawn count and last spawn distance, so
	/// CheckSpawnSpacailITmes can enforce limits and spacing.
	/// </summary>
	public List<clsSpawnedItems> spawnedItems = new List<clsSpawnedItems>();
	public ReferenceObject RefObjects;
	public List<GameObject> CommonBlocks = new List<GameObject>();
	/// <summary>
	/// Bounds for the int Random.Range in ChangeBlock, whose upper bound is exclusive, so each skip
	/// is 3 to 5 indices.
	/// </summary>
	private int RanMinTurn=3;
	private int RanMaxTurn=6;

	/// <summary>
	/// Counts placed blocks, plus the jumps from ChangeBlock; BlockSettings entries fire when their
	/// 'after' equals this value.
	/// </summary>
	private int SpawnBlockIndex = 0;

	/// <summary>
	/// AddBlocks does nothing while this is true.
	/// </summary>
	private bool isFinishSpawn = false;
	/// <summary>
	/// Turn-based blocks in order; the last one is the anchor for the next block.
	/// </summary>
	public List<GameObject> ObjectsInTheScene = new List<GameObject>();
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	void Start()
	{
		currentIndex = 0;

		RefObjects = ReferenceObject.Instance;
		Blocks = new List<GameObject>();

		_Depth = Depth;
		// The first cave block comes once SpawnBlockIndex reaches Depth.
		NextCaveBlockSpan = _Depth;

	}


	/// <summary>
	/// Prewarms the pool with inactive copies of each block listed in bLoist, renamed to the prefab
	/// name so CheckInPoolObject can find them.
	/// </summary>
	void LoadObjectToMemory()
	{
		foreach (clsBlockList Li in bLoist.Blocks)
		{
			GameObject go = (GameObject)Instantiate(Li.BlocksList);
			GameObject go2 = (GameObject)Instantiate(Li.BlocksList);
			GameObject go3 = (GameObject)Instantiate(Li.BlocksList);

			go.name = Li.BlocksList.name;
			go2.name = Li.BlocksList.name;
			go3.name = Li.BlocksList.name;

			go.SetActive(false);
			go2.SetActive(false);
			go3.SetActive(false);

			ObjectsInPool.Add(go);
			ObjectsInPool.Add(go2);
			ObjectsInPool.Add(go3);
		}
		foreach (clsBlockList Li in bLoist.Turns)
		{
			GameObject go = (GameObject)Instantiate(Li.BlocksList);
			GameObject go2 = (GameObject)Instantiate(Li.BlocksList);
			GameObject go3 = (GameObject)Instantiate(Li.BlocksList);

			go.name = Li.BlocksList.name;
			go2.name = Li.BlocksList.name;
			go3.name = Li.BlocksList.name;

			go.SetActive(false);
			go2.SetActive(false);
			go3.SetActive(false);

			ObjectsInPool.Add(go);
			ObjectsInPool.Add(go2);
			ObjectsInPool.Add(go3);
		}

		foreach (clsBlockList Li in bLoist.BeforeTruns)
		{
			GameObject go = (GameObject)Instantiate(Li.BlocksList);
			GameObject go2 = (GameObject)Instantiate(Li.BlocksList);
			GameObject go3 = (GameObject)Instantiate(Li.BlocksList);

			go.name = Li.BlocksList.name;
			go2.name = Li.BlocksList.name;
			go3.name = Li.BlocksList.name;

			go.SetActive(false);
			go2.SetActive(false);
			go3.SetActive(false);

			ObjectsInPool.Add(go);
			ObjectsInPool.Add(go2);
		}
	}

	/// <summary>
	/// Waits one second before passing the first stage's speed to the character.
	/// </summary>
	IEnumerator WaitAndChangeSpeed()
	{
		yield return new WaitForSeconds(1f);
		Char.DefaultSpeed = CurrentDefuclity.Speed;
	}

	/// <summary>
	/// Creates the Turn Based Level.
	/// </summary>
	public void StartUpTurnBased()
	{

		// Requires at least one stage in _LevelDifficulty.
		CurrentDefuclity = _LevelDifficulty [0];
		StartCoroutine (WaitAndChangeSpeed ());

		Vector3 startupPos = Vector3.zero;

		clsDirectionNode cNode = new clsDirectionNode();
		cNode.currentDirection = enumDirection.Forward;

		// One start block of the loaded group is chosen at random; the group needs at least one
		// entry for the index to be valid.
		List<clsBlockList> _BlockGroups = bLoist.StartUpBlocks.FindAll (m=>m.GroupNo == LoadBlockID);

		GameObject GeneratesGameobject = (GameObject)Instantiate (_BlockGroups [UnityEngine.Random.Range (0, _BlockGroups.Count)].BlocksList);
		GeneratesGameobject.transform.position =  Vector3.zero;
		GeneratesGameobject.transform.parent = Coantiner.transform;
		// startupPos always holds the FP of the newest block, which is where the next block's BP
		// is placed.
		startupPos = GeneratesGameobject.transform.FindChild ("FP").position;

		GeneratesGameobject.transform.FindChild ("FP").gameObject.AddComponent<RemoveAtDistance> ();

		SpawnBlockIndex++;

		ObjectsInTheScene.Add (GeneratesGameobject);
		StartCoroutine (CheckToSapwnCoins (GeneratesGameobject, true));

		List<clsBlockList> _TempNormalBlocks = new List<clsBlockList> ();

		// No distance has been run yet, so only blocks with MinDistance zero or below are
		// eligible.
		_TempNormalBlocks =  bLoist.Blocks.FindAll (m=>m.GroupNo==LoadBlockID && m.MinDistance <= 0);

		bool isDontCheckToSpawn = false;
		for (int i = 0; i < Depth; i++) {
			bool isCaveBLock = false;
			GameObject BlockGameObject = null;

			// Scripted blocks apply only while the PlayerPrefs key "IsTutComplete" is 0, and a
			// setting fires when its 'after' equals SpawnBlockIndex.
			int pt = PlayerPrefs.GetInt("IsTutComplete", 0); 
			if(CurrentDefuclity.BlockSettings.Exists(m1=>m1.after==SpawnBlockIndex) && pt==0 )
			{
				clsblocksSetttings cBL = CurrentDefuclity.BlockSettings.First(m1=>m1.after==SpawnBlockIndex);
				BlockGameObject = (GameObject)Instantiate(cBL.obj);
				// Undoing the increment keeps scripted blocks out of the Depth count: with Depth 5
				// and one setting at index 3, six blocks follow the first.
				i--;
				isCaveBLock = true;
			}else
			{

				int Rn = MyRandomSystem.GetRandomNumber(0, _TempNormalBlocks.Count);
				BlockGameObject = (GameObject)Instantiate(_TempNormalBlocks[Rn].BlocksList);
				BlockGameObject.name = _TempNormalBlocks[Rn].BlocksList.name;

				isDontCheckToSpawn = _TempNormalBlocks[Rn].isDontCheckForSpawning;
			}
			// This aligns the new block's "BP" with startupPos. The block is parented to an empty
			// object sitting at its BP, the empty is moved onto the target point, and the block is
			// detached again. It first takes the heading of the block before it, past a turn too.
			BlockGameObject.transform.rotation = ObjectsInTheScene[ObjectsInTheScene.Count - 1].transform.FindChild("FP").rotation;
			GameObject go2 = new GameObject ();
			go2.transform.position = BlockGameObject.transform.FindChild ("BP").position;
			BlockGameObject.transform.parent = go2.transform;
			go2.transform.position = startupPos;
			BlockGameObject.transform.parent = null;
			BlockGameObject.transform.parent = Coantiner.transform;
			startupPos = BlockGameObject.transform.FindChild("FP").position;

			BlockGameObject.transform.FindChild ("FP").gameObject.AddComponent<RemoveAtDistance> ();

			cNode.Childes.Add (BlockGameObject);

			// Scripted blocks get no obstacles or items.
			if(!isCaveBLock)
			{
				StartCoroutine (CheckToSapwnCoins (BlockGameObject, isDontCheckToSpawn));
			}
			ObjectsInTheScene.Add (BlockGameObject);
			SpawnBlockIndex++;
		}

		Char.AnimationSpeedFactor = CurrentDefuclity.AnimationSpeedFactor;
		// The first threshold is absolute: stage 0's Points, in meters.
		NextSpeedChangeCheck = _LevelDifficulty[currentIndex].Points;
	}

	/// <summary>
	/// Adds one block to the turn-based track and destroys the oldest, so ObjectsInTheScene keeps
	/// its length.
	/// </summary>
	public void AddBlokc()
	{
		List<clsBlockList> _TempNormalBlocks = new List<clsBlockList> ();

		// Eligibility grows with distance: at 742.6 m the floor is 742, so a block with
		// MinDistance 700 qualifies and one with 800 does not.
		_TempNormalBlocks =  bLoist.Blocks.FindAll (m=>m.GroupNo==LoadBlockID  && m.MinDistance <= Mathf.FloorToInt(Char.TotlMetersWithExtra));

		bool isDontCheckToSpawn = false;
		bool isCaveGenerate = false;
		GameObject GeneratesGameobject = null;

		int pt = PlayerPrefs.GetInt("IsTutComplete", 0); 

		if(CurrentDefuclity.BlockSettings.Exists(m1=>m1.after==SpawnBlockIndex) && pt==0 )
		{
			clsblocksSetttings cBL = CurrentDefuclity.BlockSettings.First(m1=>m1.after==SpawnBlockIndex);
			GeneratesGameobject = (GameObject)Instantiate(cBL.obj);
			isCaveGenerate = true;
		}
		else 
		{
			int Rn = MyRandomSystem.GetRandomNumber(0, _TempNormalBlocks.Count);
			GeneratesGameobject = (GameObject)Instantiate (_TempNormalBlocks [Rn].BlocksList);
			GeneratesGameobject.name = _TempNormalBlocks [Rn].BlocksList.name;
			isDontCheckToSpawn = _TempNormalBlocks[Rn].isDontCheckForSpawning;
		}

		GameObject go2 = new GameObject();
		// The new block joins the newest block in the scene, using the same BP-onto-FP alignment
		// as the opening run, heading the way that block's FP faces.
		GeneratesGameobject.transform.rotation = ObjectsInTheScene[ObjectsInTheScene.Count - 1].transform.FindChild("FP").rotation;
		Vector3 endPos = ObjectsInTheScene[ObjectsInTheScene.Count - 1].transform.FindChild("FP").position;
	
		go2.transform.position = GeneratesGameobject.transform.FindChild("BP").position;
		GeneratesGameobject.transform.parent = go2.transform;
		go2.transform.position = endPos;
		GeneratesGameobject.transform.parent = null;


		GeneratesGameobject.transform.parent = Coantiner.transform;
		GeneratesGameobject.transform.FindChild ("FP").gameObject.AddComponent<RemoveAtDistance> ();

		ObjectsInTheScene.Add (GeneratesGameobject);

		SpawnBlockIndex++;

		// The oldest is removed only after the new block has been placed, so the list still has an
		// anchor when it is read.
		Destroy (ObjectsInTheScene [0]);
		ObjectsInTheScene.RemoveAt (0);

		if(!isCaveGenerate)
		{
			StartCoroutine (CheckToSapwnCoins (GeneratesGameobject, isDontCheckToSpawn));
		}
	}

	/// <summary>
	/// Takes the first pooled object with the given name, removes it from the pool and activates
	/// it; returns null when none matches.
	/// </summary>
	GameObject GetObjectInPoo(string nam)
	{
		if (ObjectsInPool.Exists (m => m.name == nam)) {
			GameObject go = ObjectsInPool.Find (m => m.name == nam);
			ObjectsInPool.Remove (go);
			go.SetActive (true);
			return go;
		}
		else
			return null;
	}

	/// <summary>
	/// When N has a parent turn node, deletes the blocks of the sibling branch not taken (the right
	/// one if N.isLeft, else the left) and of the parent itself, then pushes SpawnBlockIndex
	/// forward by a random 3 to 5.
	/// </summary>
	public void ChangeBlock(clsDirectionNode N, bool isLeft)
	{
		if (N.Parent != null) {

			clsDirectionNode LTurn = N.Parent;
			if (N.isLeft) {

				if (LTurn.RNode != null) {
					clsDirectionNode rTruenNode = LTurn.RNode;
					StartCoroutine (DeleteObject (rTruenNode));
				}
			} else {

				if (LTurn.LNode != null) {
					clsDirectionNode LTN = LTurn.LNode;
					StartCoroutine (DeleteObject (LTN));
				}

			}
			StartCoroutine (DeleteObject (LTurn));
		}

		int Rn = UnityEngine.Random.Range (RanMinTurn, RanMaxTurn);
		SpawnBlockIndex +=Rn;
	}

	/// <summary>
	/// Destroys each block of the node; after a block without an ItemsGroup it waits 0.01 s,
	/// spreading the work over frames.
	/// </summary>
	IEnumerator DeleteObject(clsDirectionNode cNode)
	{
		foreach (GameObject go in cNode.Childes) {
			ItemsGroup IG = go.GetComponentInChildren<ItemsGroup> ();
			if (IG != null) {
				Destroy (go);
			} else {

				Destroy (go);

				yield return new WaitForSeconds (0.01f);
			}

		}
	}


	/// <summary>
	/// Turns a heading a quarter turn. Left turns cycle Forward, Left, Backward, Right, Forward,
	/// and right turns go the other way, so Right turned left gives Forward.
	/// </summary>
	public enumDirection GetCurrentDirection(enumDirection CurrentDirection, bool isLift)
	{
		switch (CurrentDirection) {
		case enumDirection.Forward:
			{
				if (isLift) {
					return enumDirection.Left;
				} else
					return enumDirection.Right;
			}
		case enumDirection.Left:
			{
				if (isLift) {
					return enumDirection.Backward;
				} else
					return enumDirection.Forward;
			}
		case enumDirection.Backward:
			{
				if (isLift) {
					return enumDirection.Right;
				} else
					return enumDirection.Left;
			}
		case enumDirection.Right:
			{
				if (isLift) {
					return enumDirection.Forward;
				} else
					return enumDirection.Backward;
			}
		}

		return enumDirection.Forward;
	}

	/// <summary>
	/// Yaw about y for each heading: Forward 0, Right 90, Backward 180, Left -90, matching the
	/// cycle in GetCurrentDirection.
	/// </summary>
	public Quaternion GetRotation(enumDirection D)
	{
		switch (D) {
		case enumDirection.Forward:
		return Quaternion.identity;
		case enumDirection.Backward:
		return Quaternion.Euler(new Vector3(0,180,0));
		case enumDirection.Left:
		return Quaternion.Euler(new Vector3(0,-90,0));
		case enumDirection.Right:
		return Quaternion.Euler(new Vector3(0,90,0));
		}
		return Quaternion.identity;
	}

	void Update()
	{
		// Distance is floored to whole meters for every threshold check.
		int CharTotalMeters = Mathf.FloorToInt(Char.TotlMetersWithExtra);

		// The next threshold is relative to the current distance. For example, Points 500 reached
		// at 1200 m moves the next change to 1700 m. The last stage is kept to the end of the run.
		if(CharTotalMeters > NextSpeedChangeCheck && currentIndex < _LevelDifficulty.Count - 1)
		{
			currentIndex++;

			CurrentDefuclity = _LevelDifficulty[currentIndex];
			// The new stage's speed goes both to the stage mover and to the character's default
			// speed.
			MoveStage.Instance.Speed = CurrentDefuclity.Speed;
			Char.AnimationSpeedFactor = CurrentDefuclity.AnimationSpeedFactor;
			Char.DefaultSpeed = CurrentDefuclity.Speed;
			NextSpeedChangeCheck = CurrentDefuclity.Points + CharTotalMeters;
		}
	}

	/// <summary>
	/// Clears isLoadingStartUP ten seconds after the coroutine starts.
	/// </summary>
	IEnumerator StopLoadNormal()
	{
		yield return new WaitForSeconds (10f);
		isLoadingStartUP = false;
	}
	public IEnumerator SpawnNext()
	{
		yield return null;
	}

	public IEnumerator RemoveFirstBlock()
	{
		// The block goes back to the pool instead of being destroyed. Parenting it to
		// PoolContainer at the origin parks it, any TurnReset in it is reset for reuse, and it
		// waits inactive until AddBlocks takes it again by name.
		GameObject Block = Blocks.First();
		// Blocks must hold at least one block here, since First throws on an empty list.
		Blocks.RemoveAt(0);
		ObjectsInPool.Add(Block);

		Block.transform.parent = PoolContainer.transform;
		Block.transform.localPosition = Vector3.zero;

		TurnReset TR = Block.GetComponentInChildren<TurnReset>();
		if(TR != null)
			TR.Reset();
		Block.SetActive(false);

		yield return null;
	}

	/// <summary>
	/// Like GetObjectInPoo but uses Find. The returned object is active and still parented to
	/// PoolContainer until the caller reparents it, as AddBlocks does.
	/// </summary>
	public GameObject CheckInPoolObject(string objectName)
	{
		GameObject go =  ObjectsInPool.Find(m=>m.name==objectName);
		if(go != null)
		{
			ObjectsInPool.Remove(go);
			go.SetActive(true);
		}
		return go;
	}


	/// <summary>
	/// Swaps the two newest straight blocks for two fresh ones. Passing true to AddBlocks keeps the
	/// oldest block, so the count ends where it began. Blocks needs at least three entries, because
	/// AddBlocks places after the one left last.
	/// </summary>
	public void ReSpawnForFlying()
	{
		Destroy(Blocks.Last());
		Blocks.Remove(Blocks.Last());
		Destroy(Blocks.Last());
		Blocks.Remove(Blocks.Last());

		AddBlocks(true);
		AddBlocks(true);
	}

	/// <summary>
	/// Adds one block and, since isStart is false, recycles the oldest, which keeps Blocks at a
	/// fixed length.
	/// </summary>
	public void SpawnStage()
	{
		AddBlocks (false);
	}

	/// <summary>
	/// The block is chosen in this order: the first startup stage during a head start; the stage's
	/// cave block when SpawnBlockIndex has reached NextCaveBlockSpan; a scripted BlockSettings
	/// entry for this index; otherwise a normal block of the stage's group. The pool is tried
	/// before instantiating, except for scripted blocks.
	/// </summary>
	public void AddBlocks(bool isStart)
	{
		List<clsBlockList> _TempNormalBlocks = new List<clsBlockList>();
		if (!isFinishSpawn) {
			LevelDefuclity Ld = _LevelDifficulty [currentIndex];

			// GroupID -1 makes every block eligible.
			if (Ld.GroupID != -1)
				_TempNormalBlocks = bLoist.Blocks.FindAll (m => m.GroupNo == Ld.GroupID);
			else
				_TempNormalBlocks = bLoist.Blocks;

			GameObject GeneratesGameobject;

			if (Char.isHeadStart) {
				GeneratesGameobject = CheckInPoolObject (StartUpStages [0].name);
				if (GeneratesGameobject == null) {
					GeneratesGameobject = (GameObject)Instantiate (StartUpStages [0]);
				}
				GeneratesGameobject.name = StartUpStages [0].name;
			} else {
				// When the stage is not random, rn equals SpawnBlockIndex, so blocks come in list
				// order and the index must stay below the list count.
				int rn = SpawnBlockIndex;

				if (Ld.isRandom)
					rn = MyRandomSystem.GetRandomNumber (0, _TempNormalBlocks.Count);
				else
					rn = SpawnBlockIndex;

				GeneratesGameobject = null;

				if (SpawnBlockIndex >= NextCaveBlockSpan) {
					GeneratesGameobject = CheckInPoolObject (Ld.CaveBlock.name);
					if (GeneratesGameobject == null)
						GeneratesGameobject = (GameObject)Instantiate (Ld.CaveBlock);
					GeneratesGameobject.name = Ld.CaveBlock.name;
					// With Depth 5, a cave at index 5 sets the next cave at index 10.
					NextCaveBlockSpan = SpawnBlockIndex + Depth;
				} else {

					if (GeneratesGameobject == null) {

						// Unlike the turn-based path, this scripted check ignores the tutorial
						// flag.
						clsblocksSetttings cBL = Ld.BlockSettings.Find(m=>m.after==SpawnBlockIndex);
						if(cBL != null)
						{
							GeneratesGameobject = (GameObject)Instantiate(cBL.obj);
						}
						else
						{
							GeneratesGameobject = CheckInPoolObject(_TempNormalBlocks[rn].BlocksList.name);
							if (GeneratesGameobject == null)
								GeneratesGameobject = (GameObject)Instantiate(_TempNormalBlocks[rn].BlocksList);
						}

						GeneratesGameobject.name = cBL != null ? cBL.obj.name : _TempNormalBlocks[rn].BlocksList.name;
					}
				}
			}
				
			SpawnBlockIndex++;

			// Placed TileLength ahead of the newest block along world z, whatever its rotation:
			// last at z 60 with TileLength 30 gives z 90.
			Vector3 lastOfArray =  Blocks.Last().transform.position + new Vector3(0, 0, TileLength);
			GeneratesGameobject.transform.parent = Coantiner.transform;
			GeneratesGameobject.transform.position =lastOfArray;

			Blocks.Add(GeneratesGameobject);


			if (!isStart)
				StartCoroutine (RemoveFirstBlock ());
			
			// While flying, a coin group is attached to the new block at the character's height,
			// in one of three lanes: the block's x, LeftPos or RightPos.
			if (Char.isFlying) {
				int em = UnityEngine.Random.Range (0, 3);

				GameObject flyingCoin = ReferenceObject.Instance.referenceObjects.Find (m => m.name == "CoinGroupFlying");

				GameObject CoinFlying = (GameObject)Instantiate (flyingCoin);

				CoinFlying.transform.parent = GeneratesGameobject.transform;
				CoinFlying.transform.localPosition = Vector3.zero;
				switch (em) {
				case 0:
					CoinFlying.transform.position = new Vector3 (CoinFlying.transform.position.x, Char.transform.position.y, CoinFlying.transform.position.z);
					break;
				case 1:
					CoinFlying.transform.position = new Vector3 (Char.LeftPos, Char.transform.position.y, CoinFlying.transform.position.z);
					break;
				case 2:
					CoinFlying.transform.position = new Vector3 (Char.RightPos, Char.transform.position.y, CoinFlying.transform.position.z);
					break;
				}

			}
			StartCoroutine(CheckToSapwnCoins(GeneratesGameobject, false));
		}
	}

	/// <summary>
	/// First attaches one random obstacle layout of the loaded group that is allowed at the current
	/// distance. It then picks one GroupID at random among the distinct IDs of all GroupItems
	/// markers under root, including inactive ones. SpawnOnAllGroup markers always get an item,
	/// markers of the chosen group are activated and filled, and other markers are left alone. Each
	/// marker waits 0.05 s, spreading the work over frames.
	/// </summary>
	public IEnumerator CheckToSapwnCoins(GameObject root, bool isCheckSPawnItems=false)
	{
		List<clsBlockList> _TempObstArr = bLoist.ItemsAndObsticals.FindAll (m => m.GroupNo == LoadBlockID && m.MinDistance <= Char.TotlMetersWithExtra);
		if (_TempObstArr.Count != 0) {

			int RandItems = MyRandomSystem.GetRandomNumber (0, _TempObstArr.Count);
			GameObject ObstItemsInstance = (GameObject)Instantiate (_TempObstArr [RandItems].BlocksList);
			ObstItemsInstance.transform.parent = root.transform;
			ObstItemsInstance.transform.localPosition = Vector3.zero;
			ObstItemsInstance.transform.rotation = root.transform.rotation;

		}

		GroupItems[] _GroupItems = root.GetComponentsInChildren <GroupItems>(true);
		if (_GroupItems.Length != 0) {

			List<int> _TempList = new List<int> ();

			foreach (GroupItems Te in _GroupItems)
				if (!_TempList.Exists (m => m == Te.GroupID))
					_TempList.Add (Te.GroupID);

			int RandomGroup = _TempList [UnityEngine.Random.Range (0, _TempList.Count)];

			int SpawnItemCounter = 0;
			int StoreTotalSpawn = 0;

			foreach (GroupItems Templ in _GroupItems) {
				yield return new WaitForSeconds (0.05f);
				if (Templ.SpawnOnAllGroup) {
					int MCoun = UnityEngine.Random.Range (0, Templ.Items.Count);
					// Items are taken from the shared ItemsPool by name first, and instantiated
					// only if none is pooled.
					GameObject PooledItem = ItemsPool.ItemsPoolList.Find (m => m.name == Templ.Items[MCoun].name);
					GameObject ItemInstanceObject = null;
					if (PooledItem != null) {
						ItemsPool.ItemsPoolList.Remove (PooledItem);
						PooledItem.transform.parent = null;
						ItemInstanceObject = PooledItem;
						ItemInstanceObject.transform.position = Templ.transform.position;
						ItemInstanceObject.transform.rotation = Templ.transform.rotation;
						ItemsPool.ItemsPoolList.Remove (PooledItem);
					} else {
						ItemInstanceObject = (GameObject)Instantiate (Templ.Items [MCoun], Templ.transform.position, Templ.transform.rotation);
					}
					ItemInstanceObject.transform.parent = Templ.transform;
				} else if (Templ.GroupID == RandomGroup) {
					Templ.gameObject.SetActive (true);

					// Arc markers spawn only when a sample has been collected: eight coins via
					// GenerateCoins, and the marker is moved back along z by half the jump
					// distance.
					if (Templ.isSpawnArc) {
						if(Char.isSampleCollected)
						{
							Char.GenerateCoins (Templ.transform, Templ.Items [UnityEngine.Random.Range (0, Templ.Items.Count)], 8);
							Templ.transform.position = new Vector3 (Templ.transform.position.x, Templ.transform.position.y, Templ.transform.position.z - (Char.JumpDistance / 2));
						}
					} else {
						
						// Markers that are not AlwaysSpawn are skipped half the time, since
						// Random.Range(0, 2) yields 0 or 1.
						if (!Templ.AlwaysSpawn) {
							int spawn = UnityEngine.Random.Range (0, 2);
							if (spawn == 0) {
								continue;
							}
						}

						// SpawnItemCounter counts markers that reach this point and
						// StoreTotalSpawn those that pass CheckSpawnPercentage. After more than
						// 75% of the markers, one that fails is skipped if over 25% passed: with 8
						// markers, the 7th gives 7/8 = 0.875, and with 3 passes 3/8 = 0.375, so it
						// is skipped.
						bool isPercentage = CheckSpawnPercentage ();
						SpawnItemCounter++;
						if (!isPercentage) {
							int Lecon = _GroupItems.Length;
							float percentage = (float)SpawnItemCounter / Lecon;
							if (percentage > 0.75f) {
								float PercentageStore = (float)StoreTotalSpawn / Lecon;

								if (PercentageStore > 0.25f)
									continue;
							}
						} else {
							StoreTotalSpawn++;
						}

						// A special item takes the marker's place: if one spawns, the marker gets
						// no ordinary item.
						if (!Templ.isDontSpecialItem) {
							if (CheckSpawnSpacailITmes (Templ.transform))
								continue;
						}

						if (Templ.Items.Count != 0) {
							int MCoun = UnityEngine.Random.Range (0, Templ.Items.Count);
							GameObject PooledItem = ItemsPool.ItemsPoolList.Find (m => m.name == Templ.Items[MCoun].name);
							GameObject ItemInstanceObject = null;
							if (PooledItem != null) {
								ItemsPool.ItemsPoolList.Remove (PooledItem);
								PooledItem.transform.parent = null;
								ItemInstanceObject = PooledItem;
								ItemInstanceObject.transform.position = Templ.transform.position;
								ItemInstanceObject.transform.rotation = Templ.transform.rotation;
							} else {
								ItemInstanceObject = (GameObject)Instantiate (Templ.Items [UnityEngine.Random.Range (0, Templ.Items.Count)], Templ.transform.position, Templ.transform.rotation);
							}
							ItemInstanceObject.transform.parent = Templ.transform;
						}
					}
				}

			}
		}
	}
	/// <summary>
	/// The threshold rises with distance, and the result is true when a roll of 0 to 99 exceeds it:
	/// at 1200 m the threshold is 40, so rolls 41 to 99 pass, which is 59%.
	/// </summary>
	bool CheckSpawnPercentage()
	{
		int TotalMeters = Mathf.FloorToInt(Char.TotlMetersWithExtra);
		int PerValue =0;
		if(TotalMeters <= 1000) {
			PerValue = 30;
		}else if(TotalMeters <= 1500){
			PerValue = 40;
		}else if(TotalMeters <= 2000){
			PerValue = 50;
		}else if(TotalMeters <= 2500){
			PerValue = 60;
		}else if(TotalMeters <= 3000){
			PerValue = 70;
		}else if(TotalMeters <= 5000){
			PerValue = 80;
		}else if(TotalMeters <= 10000){
			PerValue = 90;
		}else if(TotalMeters <= 15000){
			PerValue = 100;
		}
		int Rn = UnityEngine.Random.Range(0, 100);

		if(PerValue < Rn)
			return true;
		else
			return false;
	}

	/// <summary>
	/// A roll of 0 to 99 picks the tier: above 95 veryRare (4%), 91 to 95 Rare (5%), 51 to 90 Often
	/// (40%), else veryOften (51%). A random special item of that tier from the current stage is
	/// then checked against its rules and, if it passes, instantiated under g. The method returns
	/// true only when an item spawned.
	/// </summary>
	public bool CheckSpawnSpacailITmes(Transform g)
	{
		enumFrequent ef = enumFrequent.veryOften;

		int Rn = UnityEngine.Random.Range(0, 100);

		if(Rn >95)
			ef = enumFrequent.veryRare;
		else if(Rn >90)
			ef = enumFrequent.Rare;
		else if(Rn >50)
			ef = enumFrequent.Often;
		else
			ef = enumFrequent.veryOften;

		LevelDefuclity ld = _LevelDifficulty[currentIndex];

		clsSpawnedItems cSpawnItem = null;

		List<clsSpacailItemsSpawn> SpawnItems = ld.spawnSpacailItems.FindAll (m => m.Frequent == ef);
		if(SpawnItems.Count==0)
			return false;

		clsSpacailItemsSpawn SIS =  SpawnItems[UnityEngine.Random.Range (0, SpawnItems.Count)];

		if(SIS!= null)
		{
			cSpawnItem = spawnedItems.Find(m=>m.ItemName==SIS.obj.name);
			// A nonzero Limit refuses once the item has spawned more than Limit times.
			if (SIS.Limit != 0 && cSpawnItem !=null && cSpawnItem.spawnTimes > SIS.Limit)
				return false;

			if (SIS.StartAt != 0 && SpawnBlockIndex >= SIS.StartAt)
				return false;

			// A nonzero MinDistance requires that many meters since the item's last spawn, and
			// records the new distance when it passes; the first spawn is recorded when its record
			// is created.
			if (SIS.MinDistance != 0 && cSpawnItem !=null)
			{
				float td = Char.TotlMetersWithExtra - cSpawnItem.LastSpawnPostion;
				if(td < SIS.MinDistance)
					return false;
				
				cSpawnItem.LastSpawnPostion = Char.TotlMetersWithExtra;
			}
		}else
			return false;

		if(cSpawnItem==null)
		{
			cSpawnItem = new clsSpawnedItems();
			if (SIS.obj == null)
				return false;
			
			cSpawnItem.ItemName = SIS.obj.name;
			cSpawnItem.LastSpawnPostion = Char.TotlMetersWithExtra;
			spawnedItems.Add(cSpawnItem);
		}

		// The count rises before the item is instantiated and parented to the marker.
		cSpawnItem.spawnTimes++;

		GameObject Child = (GameObject)Instantiate(SIS.obj, g.position, g.transform.rotation);
		Child.transform.parent = g;

		return true;
	}

	/// <summary>
	/// Disables the collider on each direct child of every straight-track block; deeper descendants
	/// keep theirs.
	/// </summary>
	public void DeActiveAllTheCollider()
	{
		foreach(GameObject go in Blocks)
		{
			foreach(Transform G in go.transform)
			{
				if(G.collider)
					G.collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// Clears the "LevelBlock" entries in MyRandomSystem and applies the current stage's speeds. It
	/// also resets the first threshold to the stage's Points as an absolute distance and sets the
	/// block group used for loading.
	/// </summary>
	public void StarSpeedChange(int _blockID)
	{
		MyRandomSystem.DeleteRandomEntryFloat("LevelBlock");
		MyRandomSystem.DeleteRandomEntryINT("LevelBlock");
		LevelDefuclity LvelDicuclity = _LevelDifficulty[currentIndex];

		MoveStage.Instance.Speed = LvelDicuclity.Speed;
		Char.AnimationSpeedFactor = LvelDicuclity.AnimationSpeedFactor;
		Char.DefaultSpeed = LvelDicuclity.Speed;
		NextSpeedChangeCheck = _LevelDifficulty[currentIndex].Points;
		LoadBlockID = _blockID;
	}

	/// <summary>
	/// Advances the stage index and stores it under "LevelIndex" through P31Prefs.
	/// </summary>
	public void LoadNext()
	{
		currentIndex++;
		P31Prefs.setInt("LevelIndex", currentIndex);
	}

	/// <summary>
	/// Stores the current stage index under "LevelIndex" without changing it.
	/// </summary>
	public void ReTry()
	{
		P31Prefs.setInt("LevelIndex", currentIndex);
	}
}
