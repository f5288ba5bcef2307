using UnityEngine;

/// <summary>
/// Animation events call Recover, which passes on to the character controller.
/// </summary>
public class CharacterEventReceiver : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    public void Recover()
    {
        MyCharacterController2.Instacne.RecoverFromAnimation();
    }
}
