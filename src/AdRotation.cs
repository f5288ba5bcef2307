using UnityEngine;

public class AdRotation : MonoBehaviour
{
    int numberOfTimeLevelStarted = 0;

    // Use this for initialization
    void Start()
    {
        // The stored count defaults to 1 when the LevelStarted key has never been saved.
        numberOfTimeLevelStarted += PlayerPrefs.GetInt("LevelStarted", 1);

        if (numberOfTimeLevelStarted >= 5)
        {
          
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
