/*
 * Runs a step-by-step tutorial. On the first run, recorded in PlayerPrefs, Start opens the panel
 * and shows text 0, and each NextFrame call from gameplay advances to the next text and outlines
 * an object. While it runs, WaypointRoute's itemPerRoute is held at 1 and then restored by
 * TutorialEnd, which closes the panel once the last text is shown. On later runs the component is
 * disabled, which makes NextFrame return at once.
 */
using UnityEngine;

public class TutorialHelpScript : MonoBehaviour {
    public static TutorialHelpScript Instance;
    public GameObject tutorialContainer;

    public TweenPosition tween_Open;
    public TweenPosition tween_Close;
    public string[] texts;
    public GameObject[] tutorialObjects;
    public UILabel label;
    public int currentTextNum;
    public int _tempCountPerRoute;
    public GameObject currentTutorialObject;
    public bool isTutorialActive;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The default of 1 marks a first run; writing 10 sends every later start to the else
        // branch.
        if (PlayerPrefs.GetInt("PetTutorialNGUI_1", 1) == 1)
        {
            isTutorialActive = true;
            TutorialStart();
            PlayerPrefs.SetInt("PetTutorialNGUI_1", 10);
        }
        else
        {

            isTutorialActive = true;
            tutorialContainer.SetActive(false);
            enabled = false;//ВСЕГДА ПОСЛЕДНЕЙ СТАВИМ НА ВЫКЛЮЧЕНИЕ! ИНАЧЕ ЛОМАЮТСЯ ВСЕ ОПЕРАЦИИ!!
        }
    }
    [ContextMenu("NF")]
    public void NextFrame(GameObject objectTohighlight = null)
    {
        if (!enabled) return;
        currentTextNum++;
        // texts and tutorialObjects share this index, so when no object is passed, tutorialObjects
        // must be at least as long as texts.
        label.text = texts[currentTextNum];
        if (objectTohighlight == null)
        {
            HighlightTutorialObject(tutorialObjects[currentTextNum]);
        }
        else
        {
            HighlightTutorialObject(objectTohighlight);
        }
        // Example: with five texts, the fourth NextFrame call shows text 4 and ends the tutorial.
        if (currentTextNum == texts.Length - 1)
        {
            TutorialEnd();
        }
    }
    public void TutorialStart()
    {
        // Highlighting uses currentTextNum before it is reset to 0 below.
        HighlightTutorialObject(tutorialObjects[currentTextNum]);
        tutorialContainer.SetActive(true);
        tween_Open.ResetToBeginning();
        tween_Open.PlayForward();
        // The original value is saved for TutorialEnd to restore.
        _tempCountPerRoute = WaypointRoute.Instance.itemPerRoute;
        WaypointRoute.Instance.itemPerRoute = 1;
        currentTextNum = 0;
        label.text = texts[currentTextNum];
    }
    public void TutorialEnd()
    {
        if (currentTutorialObject != null)
            currentTutorialObject.GetComponent<Outline>().enabled = false;
        WaypointRoute.Instance.itemPerRoute = _tempCountPerRoute;
        tween_Close.ResetToBeginning();
        tween_Close.PlayForward();
        // The close tween starts first, and the container is destroyed ten seconds later.
        Destroy(tutorialContainer, 10);
        // Disabling makes any further NextFrame call return at once.
        enabled = false;
    }
    void HighlightTutorialObject(GameObject objectToHighlight)
    {
        // Only one object is outlined at a time.
        if (currentTutorialObject != null)
        {
            currentTutorialObject.GetComponent<Outline>().enabled = false;
        }
        currentTutorialObject = objectToHighlight;
        // The first highlight adds a green Outline of width 10; later ones only re-enable it and
        // keep its existing settings.
        if (!currentTutorialObject.GetComponent<Outline>())
        {
            Outline tutOutline = currentTutorialObject.AddComponent<Outline>();
            tutOutline.OutlineMode = Outline.Mode.OutlineVisible;
            tutOutline.OutlineColor = Color.green;
            tutOutline.OutlineWidth = 10.0f;
        }
        else
        {
            currentTutorialObject.GetComponent<Outline>().enabled = true;
           
        }
    }

}
