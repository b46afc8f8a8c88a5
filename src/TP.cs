/*
 * Moves the player to the respawn object's position whenever this object's collider enters a
 * trigger tagged TriggerTP.
 */
using UnityEngine;

public class TP : MonoBehaviour {
    public GameObject player;
    public GameObject respawn;
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("TriggerTP"))
        {
            player.transform.position = respawn.transform.position;
        }
    }
}
