/*
 * On Start, finds the global reference whose RefName equals refName and gives its obc material to
 * this object's Projector, or else to its renderer.
 */
using UnityEngine;

public class SetMaterial : MonoBehaviour {

    public string refName;
    void Start() {
        clsGlobaleReference obj = GlobaleReferenceScript.Instance.GlobaleReference.Find(m => m.RefName == refName);

        if (GetComponent<Projector>()) {
            GetComponent<Projector>().material = obj.obc;
        }
        else if(renderer)
        {
            renderer.material = obj.obc;
        }


    }
}
