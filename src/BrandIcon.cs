/*
 * UI item for one brand icon: selecting it passes its index to MakeBrand, and its backlight shows
 * the selection state.
 */
using UnityEngine;
public class BrandIcon : MonoBehaviour
{
    public int indexOfBrandIcon;
    public GameObject backlight;
    public void SelectThisBrandColor()
    {
        MakeBrand.Instance.SelectCurrentBrandIcon(indexOfBrandIcon);
    }
    public void ToggleBrandIconSelection(bool flag)
    {
        backlight.SetActive(flag);
    }
}
