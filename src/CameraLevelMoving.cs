/*
 * Moves a level-select camera across the map to the block of a level, keeping its own height, and
 * activates that block's SubLevel on arrival. Start reads the selected and unlocked levels from
 * P31Prefs: it jumps straight there when they match and animates otherwise. StartMoving advances
 * one level per call. isMoving lets only one move run at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CameraLevelMoving : MonoBehaviour
{

    public int CurrentSelectedLevel;
    public List<LevelBlocks> LBlockes = new List<LevelBlocks>();
    bool isMoving;
    public float MovingSpeed = 4;
    void Start()
    {
        LBlockes = FindObjectsOfType<LevelBlocks>().OfType<LevelBlocks>().ToList();
        CurrentSelectedLevel = P31Prefs.getInt("CurrentSelectedLevel");
        int nextSelectedLevel = P31Prefs.getInt("LevelUnLocked");
        LevelBlocks lp = LBlockes.Find(m => m.levelNo == nextSelectedLevel);
        if (lp == null)
            return;
        Vector3 MovingPoint = new Vector3(lp.transform.position.x, transform.position.y, lp.transform.position.z);
        if (nextSelectedLevel == CurrentSelectedLevel)
            transform.position = MovingPoint;
        else

            StartCoroutine(MoveTo(MovingPoint, lp.SubLevel));
    }


    public void StartMoving()
    {
        if (isMoving)
            return;
        // The index is incremented before the lookup, so it stays advanced even when no block has
        // that number.
        CurrentSelectedLevel++;
        LevelBlocks lp = LBlockes.Find(m => m.levelNo == CurrentSelectedLevel);
        if (lp == null)
            return;
        Vector3 MovingPoint = new Vector3(lp.transform.position.x, transform.position.y, lp.transform.position.z);
        StartCoroutine(MoveTo(MovingPoint, lp.SubLevel));
    }



    IEnumerator MoveTo(Vector3 pos, GameObject g)
    {
        if (isMoving)
            yield break;
        isMoving = true;
        // Waits half a second before moving.
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * MovingSpeed);
            // Arrival means a squared distance under 0.1, about 0.32 units away.
            if ((transform.position - pos).sqrMagnitude < 0.1f)
            {
                isMoving = false;
                g.SetActive(true);
                yield break;
                
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    void OnGUI()
    {
        if (GUILayout.Button("Move Next Level"))
        {
            StartMoving();
        }
    }
}
