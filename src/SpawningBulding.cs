/*
 * Fills the sides of a track tile with building prefabs. Start places one random prefab from
 * Buildings after 0.2 s. LoadTiles and LoadBuildingEdtior walk the tile length, repeatedly picking
 * a random left or right entry whose Dis fits the remaining space. Each pick is placed at the
 * side's starting point plus the length used so far, and its Dis is added, until nothing fits. The
 * editor version runs in one call, parents results under bRoot and limits repeats of one entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class SpawningBulding : MonoBehaviour {
    public Transform LStartingPoint;
    public Transform RStartingPoint;
    public float xFrom = 0;
    public float xTo = 0;
    public List<clsBuldings> LeftBuldings = new List<clsBuldings>();
    public List<clsBuldings> RightBuldings = new List<clsBuldings>();

    /// <summary>
    /// Must hold at least one prefab when LOadBuilding runs; when it is empty, Random.Range(0, 0)
    /// returns 0 and the index throws.
    /// </summary>
    [HideInInspector]
    public List<GameObject> Buildings = new List<GameObject>();
	
	void Start () {
        StartCoroutine(LOadBuilding());

	}

    IEnumerator LOadBuilding()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject g = Instantiate(Buildings[Random.Range(0, Buildings.Count)]) as GameObject;
        g.transform.parent = transform;
        g.transform.localPosition = Vector3.zero;
        g.transform.rotation = transform.rotation;
    }

    IEnumerator LoadTiles(bool isLeft)
    {
        yield return new WaitForSeconds(0.01f);
        float tileLength = StageSpawner.Instance.TileLength;
        float tLength = 0;
        // With tileLength 10 and entries of Dis 4 and 3, picking 4 twice reaches 8. The remaining
        // 2 fits neither, so the loop ends with 2 units empty. Dis must be above 0 for the loop to
        // advance.
        while (tLength < tileLength)
        {
            float remainingLength = tileLength - tLength;
            List<clsBuldings> temLBulding = new List<clsBuldings>();
            if (isLeft)
            {
                temLBulding = LeftBuldings.FindAll(delegate(clsBuldings m) { return m.Dis <= remainingLength; });
            }
            else
            {
                temLBulding = RightBuldings.FindAll(delegate(clsBuldings m) { return m.Dis <= remainingLength; });
            }

            if (temLBulding.Count == 0)
            {
                // Forces the loop to end when no entry fits the remaining space.
                tLength = tileLength+1;
            }
            else
            {
                clsBuldings pf = temLBulding[MyRandomSystem.GetRandomNumber(0, temLBulding.Count)];
                GameObject g = Instantiate(pf.obj) as GameObject;
                g.transform.parent = transform;
                if (isLeft)
                {
                    // Left buildings add a random offset in [xFrom, xTo] to the start x, and right
                    // ones subtract it; z advances by the length already filled.
                    g.transform.localPosition = new Vector3(LStartingPoint.localPosition.x + Random.Range(xFrom, xTo), LStartingPoint.localPosition.y, LStartingPoint.localPosition.z + tLength);
                }
                else
                {
                    g.transform.localPosition = new Vector3(RStartingPoint.localPosition.x - Random.Range(xFrom, xTo), RStartingPoint.localPosition.y, RStartingPoint.localPosition.z + tLength);
                }

                tLength += pf.Dis;
            }
            // Spreads placements over frames, one every 0.02 s.
            yield return new WaitForSeconds(0.02f);
        }
        

    }

    public void LoadBuildingEdtior(bool isLeft,float tileLength,Transform bRoot)
    {
        float tLength = 0;
        bRoot.transform.parent = transform;
        bRoot.transform.localPosition = Vector3.zero;
        List<int> pickedIndexes = new List<int>();
        int cunter = 0;
        while (tLength < tileLength)
        {
            float remainingLength = tileLength - tLength;
            List<clsBuldings> temLBulding = new List<clsBuldings>();
            if (isLeft)
            {
                temLBulding = LeftBuldings.FindAll(delegate(clsBuldings m) { return m.Dis <= remainingLength; });
            }
            else
            {
                temLBulding = RightBuldings.FindAll(delegate(clsBuldings m) { return m.Dis <= remainingLength; });
            }

            if (temLBulding.Count == 0)
            {
                tLength = tileLength+1;
            }
            else
            {
                clsBuldings pf = temLBulding[MyRandomSystem.GetRandomNumber(0, temLBulding.Count,3,"Building"+isLeft.ToString())];
                int pickedIndex = 0;
                if(isLeft)
                {
                    pickedIndex = LeftBuldings.IndexOf(pf);
                }
                else
                {
                    pickedIndex = RightBuldings.IndexOf(pf);
                }
                // The pick is recorded even when rejected, so the count of 4 includes the current
                // pick; the fourth and later picks of one entry place nothing.
                pickedIndexes.Add(pickedIndex);
                List<int> samePicks=pickedIndexes.FindAll(delegate(int m) { return m == pickedIndex; });
                if(samePicks.Count>=4)
                {
                    cunter++;
                    // Each rejected pick counts, and the sixth rejection ends the fill early even
                    // if space remains.
                    if(cunter>5)
                    {
                        break;
                    }
                }
                else
                {
                    GameObject g = Instantiate(pf.obj) as GameObject;
                    // Parented here first so the local position is relative to this object's
                    // starting points; moving it under bRoot afterwards keeps its world position.
                    g.transform.parent = transform;
                    if (isLeft)
                    {
                        g.transform.localPosition = new Vector3(LStartingPoint.localPosition.x + Random.Range(xFrom, xTo), LStartingPoint.localPosition.y, LStartingPoint.localPosition.z + tLength);
                    }
                    else
                    {
                        g.transform.localPosition = new Vector3(RStartingPoint.localPosition.x - Random.Range(xFrom, xTo), RStartingPoint.localPosition.y, RStartingPoint.localPosition.z + tLength);
                    }

                    tLength += pf.Dis;
                    g.transform.parent = bRoot.transform;
                }


            }
            
        }

        // Removes the MyRandomSystem entry used for this side, under the same key string passed to
        // GetRandomNumber.
        MyRandomSystem.DeleteRandomEntryINT("Building" + isLeft.ToString());
    }
}

[System.Serializable]
public class clsBuldings
{
    public GameObject obj;
    public float Dis = 2;
}
