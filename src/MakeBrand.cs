using UnityEngine;

/// <summary>
/// The brand window: choose a colour and an icon, name the brand and create it.
/// </summary>
public class MakeBrand : MonoBehaviour
{
    public delegate void BrandEvent();
    public static event BrandEvent OnCreateBrand;

    public static MakeBrand Instance;

    public Color[] brandColors;
    public Sprite[] brandIcons;
    public Sprite[] brandIconsForAvatars;
    public BrandColor[] brandColorButtons;
    public BrandIcon[] brandIconButtons;
    public UIInput nameInput;

    public bool isBranded;
    public string nameOfBrand;
    public Color selectedBrandColor;
    public Sprite selectedBrandIcon;
    public Sprite selectedBrandIconsForAvatars;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The window starts with its first colour and first icon chosen, so a brand always has both.
    /// </summary>
    void Start()
    {
        SelectCurrentBrandColor(0);
        SelectCurrentBrandIcon(0);
    }

    public void SelectCurrentBrandColor(int index)
    {
        selectedBrandColor = brandColors[index];

        foreach (BrandColor bc in brandColorButtons)
            bc.ToggleBrandColorSelection(bc.indexOfBrandColor == index);
    }

    public void SelectCurrentBrandIcon(int index)
    {
        selectedBrandIcon = brandIcons[index];
        selectedBrandIconsForAvatars = brandIconsForAvatars[index];

        foreach (BrandIcon bi in brandIconButtons)
            bi.ToggleBrandIconSelection(bi.indexOfBrandIcon == index);
    }

    public void CreateBrand()
    {
        nameOfBrand = nameInput.value;
        isBranded = true;

        if (OnCreateBrand != null)
        {
            OnCreateBrand();
        }
    }
}
