/*
 * UI item for one brand color: selecting it passes its index to MakeBrand, and its backlight shows
 * the selection state.
 */
using UnityEngine;

public class BrandColor : MonoBehaviour
{
    public int indexOfBrandColor;
    public GameObject backlight;
    public void SelectThisBrandColor()
    {
        MakeBrand.Instance.SelectCurrentBrandColor(indexOfBrandColor);
    }
    public void ToggleBrandColorSelection(bool flag)
    {
        backlight.SetActive(flag);
    }
}
