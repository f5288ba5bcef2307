/*
 * Draws green debug buttons on each OnGUI pass. Each button takes block 0 of
 * StageSpawner.Instance.ObjectsInTheScene and collects the SpawnPoints components under it. It
 * picks one of them with MyRandomSystem.GetRandomNumber and instantiates its prefab at that
 * point's position and rotation. The new box is parented to the point so it travels with the
 * block.
 */
using UnityEngine;

/// <summary>
/// Debug buttons that drop a power-up box on a random spawn point of the oldest block of the track
/// (StageSpawner.ObjectsInTheScene).
/// </summary>
public class GUITestScript : MonoBehaviour
{

public GameObject Container;
public GameObject PowerBox;
public GameObject MagnetBox;
public GameObject CoinMultiPLayer;
public GameObject FlyBox;
public GameObject BulletBox;

	public Rect windowRect0 = new Rect(50, 50, 500, 500);

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI()
	{
		
		// Applies to every control drawn after it in this pass.
		GUI.contentColor = Color.green;
	
		GUILayout.BeginVertical();
		
		if (GUILayout.Button("Add Powerbox"))
		{

			// Always the block at index 0; throws if the track is empty.
			GameObject g = StageSpawner.Instance.ObjectsInTheScene[0];
			SpawnPoints[] Ss = g.transform.GetComponentsInChildren<SpawnPoints>();
			// Skips the drop when the block has no spawn points, since indexing an empty array
			// would throw.
			if (Ss.Length !=0)
			{
				// The upper bound passed is Ss.Length, one past the last valid index.
				Transform t = Ss[MyRandomSystem.GetRandomNumber(0,Ss.Length)].gameObject.transform;
				GameObject Powerbox =(GameObject) Instantiate(PowerBox,t.position,t.rotation);
				// As a child of the spawn point, the box moves with the block and is destroyed
				// along with it.
				Powerbox.transform.parent = t;
				Powerbox.name ="Pow";
			}
			
		}
		
		
		
		if (GUILayout.Button("Add Magnet Box"))
		{
			GameObject g = StageSpawner.Instance.ObjectsInTheScene[0];
			SpawnPoints[] Ss = g.transform.GetComponentsInChildren<SpawnPoints>();
			if (Ss.Length !=0)
			{
				Transform t = Ss[MyRandomSystem.GetRandomNumber(0,Ss.Length)].gameObject.transform;
				GameObject Magnet=(GameObject) Instantiate(MagnetBox,t.position,t.rotation);
				Magnet.transform.parent = t;
				Magnet.name ="Meg";
			}
		}
		
		if (GUILayout.Button("Coin Multiplayer Box"))
		{
			GameObject g = StageSpawner.Instance.ObjectsInTheScene[0];
			SpawnPoints[] Ss = g.transform.GetComponentsInChildren<SpawnPoints>();
			if (Ss.Length !=0)
			{
				Transform t = Ss[MyRandomSystem.GetRandomNumber(0,Ss.Length)].gameObject.transform;
				GameObject CoinMulti=(GameObject) Instantiate(CoinMultiPLayer,t.position,t.rotation);
				CoinMulti.transform.parent = t;
				CoinMulti.name ="CM";
			}
		}
		
		
		
		
		
		
		if (GUILayout.Button("Add Fly Box"))
		{

			GameObject g =StageSpawner.Instance.ObjectsInTheScene[0];
			SpawnPoints[] Ss = g.transform.GetComponentsInChildren<SpawnPoints>();
			if (Ss.Length !=0)
			{
				Transform t = Ss[MyRandomSystem.GetRandomNumber(0,Ss.Length)].gameObject.transform;
				GameObject FlyItem =(GameObject) Instantiate(FlyBox,t.position,t.rotation);
				FlyItem.transform.parent = t;
				FlyItem.name ="CM";
			}
		}
		
		if (GUILayout.Button("Add Gun Box"))
		{
			
			GameObject g =StageSpawner.Instance.ObjectsInTheScene[0];
			SpawnPoints[] Ss = g.transform.GetComponentsInChildren<SpawnPoints>();
			if (Ss.Length !=0)
			{
				Transform t = Ss[MyRandomSystem.GetRandomNumber(0,Ss.Length)].gameObject.transform;
				GameObject GunItem =(GameObject) Instantiate(BulletBox,t.position,t.rotation);
				GunItem.transform.parent = t;
				GunItem.name ="CM";
			}
		}


		GUILayout.EndVertical();
	}
	
	 /// <summary>
	 /// DragWindow over a rectangle far larger than any window makes the whole window a drag
	 /// handle.
	 /// </summary>
	 void DoMyWindow(int windowID) {
		GUILayout.Label("Status");
		if (GUILayout.Button("Add PowerUp")) {
			
		}
		GUI.DragWindow(new Rect(0,0,10000,10000));
    }
}
