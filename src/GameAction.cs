/*
 * Serializable data for one game action: its next state, point of interest, button, icon and
 * sound.
 */
using UnityEngine;
[System.Serializable]
public class GameAction
{

    public ActionStates nextActionState;
    public Transform pointOfInterest;
    public GameObject actionButton;
    public Sprite actionIcon;
    public AudioClip actionSound;


}
