using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds only an Inspector-editable list of StageBlocks and has no runtime behavior.
/// </summary>
public class BlockSetHelper : MonoBehaviour
{
    public List<StageBlocks> Blocks = new List<StageBlocks>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
