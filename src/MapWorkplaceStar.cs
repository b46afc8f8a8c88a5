/*
 * One star in a workplace star grid. It shows or hides the filled overlay, and plays that
 * overlay's alpha and scale tweens from the start when a star turns on through EnableTweens.
 */
using UnityEngine;

public class MapWorkplaceStar : MonoBehaviour
{
    public bool isEnable;
    //prefabs
    public GameObject enableStar;

    //comps
    TweenAlpha tweenA;
    TweenScale tweenS;

    void Awake()
    {
        // enableStar must carry both a TweenAlpha and a TweenScale.
        tweenA = enableStar.GetComponent<TweenAlpha>();
        tweenS = enableStar.GetComponent<TweenScale>();
    }

    public void ToggleWorkplaceStar(bool flag)
    {      
        isEnable = flag;
        enableStar.SetActive(isEnable);
    }

    public void EnableTweens()
    {
        // A star that is already enabled is skipped, so its tweens never replay.
        if(!isEnable)
        {
            ToggleWorkplaceStar(true);
            // Reset before enabling, so each tween plays from its start and not from where it last
            // ended.
            tweenA.ResetToBeginning();
            tweenS.ResetToBeginning();
            tweenA.enabled = true;
            tweenS.enabled = true;
        }
    }
}
