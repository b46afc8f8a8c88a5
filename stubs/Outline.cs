// Stand-in for the outline effect, which no registry serves: it keeps the settings that
// TutorialHelpScript gives it; there is no renderer to draw the outline.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public enum Mode { OutlineVisible }

    public Mode OutlineMode;
    public Color OutlineColor;
    public float OutlineWidth;
}
