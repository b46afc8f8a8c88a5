/*
 * Forwards a click on this object to Game3d.BtnBot, passing this object's bot number.
 */
using UnityEngine;

public class BotInfoUI : MonoBehaviour {

    public int numBot;

    void OnClick()
    {
        Game3d.Instance.BtnBot(numBot);
    }

}
