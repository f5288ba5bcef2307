/*
 * Builds a branching track from block prefabs. At start it lays two or three blocks forward,
 * ending in a junction piece (TObject) whose NodeReference children point at that run's
 * clsDirectionNode. Coroutines then grow a left and a right branch from the last block's LP and RP
 * markers, each a rotated run that ends in another junction. When the player reaches a junction,
 * ChangeBlock removes the parent run and the unchosen sibling branch and grows two branches off
 * the chosen one. Blocks are chained by lining each block's BP marker up with the previous block's
 * FP marker.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GeneratePlateform : MonoBehaviour
{
	/// <summary>
	/// Set in Start; Player reaches the generator through it, so it is null before Start runs.
	/// </summary>
	public static GeneratePlateform Instance;
	public List<GameObject> Blocks=new List<GameObject>();
	public Transform ContainerRoot;
	private enumDirection SpawnDirection;
	public GameObject LObject;
	public GameObject RObject;
	public GameObject TObject;
	private int nextTrun;
	private List<GameObject> BlocksInTheScene = new List<GameObject>();
	public int BlockSpawnCount;


	public int testNumberOfStartingBlock = 10;
	public int trunEvery = 5;
	/// <summary>
	/// Runs whose blocks are in the scene: LoadBlocks adds a node after its last block is placed,
	/// and DeleteObject removes it once its blocks are destroyed.
	/// </summary>
	public List<clsDirectionNode> Nodes = new List<clsDirectionNode>();
	void Start () {
		Instance = this;
		nextTrun = trunEvery;
		LoadStartUpBlocks();
	}

	void LoadStartUpBlocks()
	{
		Vector3 spawnPos = Vector3.zero;
		// The integer Random.Range excludes its upper bound, so this gives 2 or 3 blocks.
		int blockAmount = UnityEngine.Random.Range(2,4);
		clsDirectionNode startNode = new clsDirectionNode();
		startNode.currentDirection = enumDirection.Forward;
		for (int i = 0; i < blockAmount; i++)
		{
			GameObject block = null;
			// The last block of every run is the junction piece, and its NodeReference children
			// point back to this run's node so the player's trigger can find it.
			if (i == (blockAmount - 1))
			{
				block = (GameObject) Instantiate(TObject);
				NodeReference[] TNodeReferences =block.GetComponentsInChildren<NodeReference>();
				foreach (NodeReference nodeReference in TNodeReferences)
				{
					nodeReference.ReferenceNode = startNode;
				}
			}
			else
			{
				block = (GameObject) Instantiate(Blocks[UnityEngine.Random.Range(0,Blocks.Count)]);
			}
			
			// Fixing the adding distance 
			GameObject parentObject = new GameObject();
			// A temporary parent placed at the block's BP marker lets the block be moved so that
			// BP lands on spawnPos, and the placed block's FP becomes the next spawnPos. Example:
			// if BP sits at the block's origin minus (0,0,2) and spawnPos is (0,0,10), moving the
			// parent puts the origin at (0,0,12).
			parentObject.transform.position =block.transform.Find("BP").transform.position;
			block.transform.parent = parentObject.transform;
			parentObject.transform.position = spawnPos;
			spawnPos = block.transform.Find("FP").transform.position;
			block.transform.parent = null;
			block.transform.parent = ContainerRoot;
			// Adding
			startNode.Childes.Add(block);
			// Only the helper is destroyed, because the block was reparented under ContainerRoot
			// before this point.
			Destroy(parentObject);
		}
		Nodes.Add(startNode);
		// Both branches of the first run start growing in the same frame.
		StartCoroutine(LoadBlocks(startNode,true));
		StartCoroutine(LoadBlocks(startNode,false));
	}
	
	/// <summary>
	/// Grows one branch off T's last block. It links a new node into T.LNode or T.RNode and turns
	/// its heading with GetCurrentDirection. It then places 2 or 3 blocks, rotated to that heading,
	/// starting from the LP or RP marker; the last block is a junction. It yields once per block
	/// and registers the node in Nodes at the end.
	/// </summary>
	IEnumerator LoadBlocks(clsDirectionNode T,bool isLeft)
	{
		int Ran = UnityEngine.Random.Range(2,4);

		Vector3 Pos = Vector3.zero;

		clsDirectionNode Cn = new clsDirectionNode();

		// T must already hold blocks, because Last() throws on an empty list.
		Transform LastObj = T.Childes.Last().transform;

		if (isLeft)
		{
			Pos = LastObj.Find("LP").transform.position;
			// The link is made before any block exists, so the node is reachable from T while it
			// is still filling.
			T.LNode = Cn;
		}
		else
		{
			Pos = LastObj.Find("RP").transform.position;
			T.RNode = Cn;
		}

		Cn.isLeft = isLeft;
		Cn.currentDirection = GetCurrentDirection(T.currentDirection, isLeft);

		Quaternion Rot = GetRotation(Cn.currentDirection);

		for (int i = 0; i < Ran; i++)
		{
			GameObject block = null;
			if (i == (Ran - 1))
			{
				block = (GameObject) Instantiate(TObject);
				NodeReference[] TNodeReferences =block.GetComponentsInChildren<NodeReference>();
				foreach (NodeReference nodeReference in TNodeReferences)
				{
					nodeReference.ReferenceNode = Cn;
				}
			}
			else
			{
				block = (GameObject) Instantiate(Blocks[UnityEngine.Random.Range(0,Blocks.Count)]);
			}
			// Rotation must be set before
			block.transform.rotation = Rot;
			
			// Fixing the adding distance 
			GameObject parentObject = new GameObject();
					 parentObject.transform.position =block.transform.Find("BP").transform.position;
			block.transform.parent = parentObject.transform;
			parentObject.transform.position = Pos;
			Pos = block.transform.Find("FP").transform.position;
			block.transform.parent = null;
			block.transform.parent = ContainerRoot;
			// Adding
			Cn.Parent = T;
			Cn.Childes.Add(block);
			Destroy(parentObject);
			// Pos is kept in ContainerRoot's local space across the yield and converted back
			// afterwards, so if the container moves during the wait the next block still lands on
			// the previous block's FP.
			Pos = ContainerRoot.InverseTransformPoint(Pos);
			// A zero-second wait still resumes on a later frame, so a branch is built one block
			// per frame.
			yield return new WaitForSeconds(0);
			Pos = ContainerRoot.TransformPoint(Pos);

		}
		Nodes.Add(Cn);
	}
	

	
	// Update is called once per frame
	void Update () 
	{	}


	/// <summary>
	/// Called from a junction trigger. If the current run has a parent, it deletes the parent's
	/// blocks and the branch beside the current one. It then grows two new branches off the current
	/// run's child on the chosen side.
	/// </summary>
	public void ChangeBlock(clsDirectionNode currentNode, bool isLeft)
	{
		if (currentNode.Parent !=null)
		{
			clsDirectionNode Parent =currentNode.Parent;

			if (currentNode.isLeft)
			{
				if (Parent.RNode!=null)
				{
					clsDirectionNode Node =Parent.RNode;
					StartCoroutine(DeleteObject(Node));
				}
			}
				else
			{
				if (Parent.RNode!=null)
				{
					clsDirectionNode Node =Parent.LNode;
					StartCoroutine(DeleteObject(Node));
				}
			}
			StartCoroutine(DeleteObject(Parent));

			
		
		}

		if (isLeft)
		{
			StartCoroutine(LoadBlocks(currentNode.LNode,true));
			StartCoroutine(LoadBlocks(currentNode.LNode,false));
		}
		else
		{
			StartCoroutine(LoadBlocks(currentNode.RNode,true));
			StartCoroutine(LoadBlocks(currentNode.RNode,false));
		}
	}

	/// <summary>
	/// Destroys a run's blocks one every 0.01 s, spreading the work over several frames, then drops
	/// the node from Nodes.
	/// </summary>
	IEnumerator DeleteObject(clsDirectionNode cNode)
	{
		foreach (GameObject block in cNode.Childes)
		{
			Destroy(block);
			yield return new WaitForSeconds(0.01f);
		}
		Nodes.Remove(cNode);
	}
	
	/// <summary>
	/// Destroys the blocks in front of g in BlocksInTheScene, keeping the one just before it. For
	/// index 4, three blocks are removed, one per wait. If g is absent, index is -1 and neither
	/// loop runs.
	/// </summary>
	public IEnumerator SpawnObject(GameObject g)
	{
		int index = BlocksInTheScene.FindIndex(m=>m==g);
		for (int i = 0; i < index-1; i++)
		{
			GameObject frontBlock = BlocksInTheScene[0];
			BlocksInTheScene.RemoveAt(0);
			Destroy(frontBlock);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		
		
		for (int i = 0; i < index-1; i++)
		{
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		
	}


	/// <summary>
	/// Turns a heading a quarter to the left or right: Forward gives Left/Right, Left gives
	/// Backward/Forward, Backward gives Right/Left, and Right gives Forward/Backward. Any other
	/// value gives Forward.
	/// </summary>
	public enumDirection GetCurrentDirection(enumDirection CurrentDirection, bool isLift)
	{
		if (CurrentDirection == enumDirection.Forward)
		{
			if (isLift)
			{
				return enumDirection.Left;
			}
		
			return enumDirection.Right;
		}

		
		if (CurrentDirection == enumDirection.Left)
		{
			
			if (isLift)
			{
				return enumDirection.Backward;
			}

			
			return enumDirection.Forward;
		}

		if (CurrentDirection == enumDirection.Backward)
		{
			if (isLift)
			{
				return enumDirection.Right;
			}

			
			return enumDirection.Left;
		}

		if (CurrentDirection == enumDirection.Right)
		{
			if (isLift)
			{
				return enumDirection.Forward;
			}

			
			return enumDirection.Backward;
		}

		return enumDirection.Forward;

	}

	/// <summary>
	/// Yaw angles for each heading, matching those that Player.Update turns toward.
	/// </summary>
	public Quaternion GetRotation(enumDirection D)
	{
		switch (D)
		{
			case enumDirection.Forward :
				return Quaternion.identity;
			case enumDirection.Backward:
				return Quaternion.Euler(new Vector3(0, 180, 0));
			case enumDirection.Left:
				return Quaternion.Euler(new Vector3(0,-90,0));
			case enumDirection.Right:
				return  Quaternion.Euler(new Vector3(0,90,0));
		}
		return Quaternion.identity;
	}
	
}


/// <summary>
/// One run of track: its heading, its placed blocks in order, which side of its parent it branches
/// from, and links to its parent and its two child branches.
/// </summary>
[Serializable]
public class clsDirectionNode
{
	public enumDirection currentDirection;
	public List<GameObject> Childes=new List<GameObject>();

	public bool isLeft;
	public clsDirectionNode Parent;
	public clsDirectionNode LNode ;
	public clsDirectionNode RNode;
	
}
