using UnityEngine;

/// <summary>
/// The map tutorial. Like TutorialHelpScript in GAME3D, it shows only on the first run and ends
/// after its last text.
/// </summary>
public class TutorialsController : MonoBehaviour
{
    public static TutorialsController Instance;
    public GameObject tutorialContainer;
    public UILabel label;
    public string[] texts;
    public int currentTextNum;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("MapTutorial", 1) == 1)
        {
            tutorialContainer.SetActive(true);
            label.text = texts[currentTextNum];
            PlayerPrefs.SetInt("MapTutorial", 10);
        }
        else
        {
            tutorialContainer.SetActive(false);
            enabled = false;
        }
    }

    public void TutorialNextFrame()
    {
        if (!enabled) return;
        currentTextNum++;
        if (currentTextNum == texts.Length)
        {
            tutorialContainer.SetActive(false);
            enabled = false;
            return;
        }
        label.text = texts[currentTextNum];
    }
}
