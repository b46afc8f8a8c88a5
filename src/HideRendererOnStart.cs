/*
 * Turns off this object's renderer on start, leaving the object itself active.
 */
using UnityEngine;

public class HideRendererOnStart : MonoBehaviour {

	void Start () {
        GetComponent<Renderer>().enabled = false;
    }
}
