/*
 * Switches between the select, game, control and game-over containers, and cycles a ring of
 * selectable items by deactivating the previous one and activating the new one. Start shows the
 * select screen, then sets the item index and calls LoadGame. LoadGame at once shows the game,
 * turns the joystick on and opens Game3d.
 */
using UnityEngine;

public class Select3d : MonoBehaviour
{
  
  public static Select3d Instance;
  
  [Header("[Main Containers]")]
  public GameObject selectContainer;
  public GameObject gameContainer;
  public GameObject endGameContainer;
  
  [Header("[Select Items]")]
  public int itemIndex;
  public GameObject[] selectItems;
  int maxIndex;
  int prevIndex;
  
  [Header("[Controls]")]
  public GameObject controlContainer;
  public GameObject JoyStick;
  
  void Awake()
  {
    
    Instance = this;
    
    // Last valid index; the switch methods need at least one item.
    maxIndex = (selectItems.Length - 1);
    
    if(selectItems.Length > 0)
    {
      selectItems[0].SetActive(true);
    }
    
  }
  
  void Start()
  {
    
    ShowSelect();
    
    JoyStick.SetActive(false);
    GyroChecker.Instance.SelectTouch();
    GyroChecker.Instance.SetGyroChecker();

    // SwitchLeft and SwitchRight will index selectItems from this value, so they need at least
    // seven items.
    itemIndex = 6;
    LoadGame();
  }
  
  public void SwitchLeft()
  {
    
    prevIndex = itemIndex;
    
    // Wraps around: with five items, moving left from 0 goes to 4.
    if(itemIndex == 0) {
      
      itemIndex = maxIndex;
      
    } else {
      
      itemIndex--;
      
    }
    
    selectItems[prevIndex].SetActive(false);
    selectItems[itemIndex].SetActive(true);
    
  }
  
  public void SwitchRight()
  {
    
    prevIndex = itemIndex;
    
    // Wraps around: from the last index, moving right goes back to 0.
    if(itemIndex == maxIndex) {
      
      itemIndex = 0;
      
    } else {
      
      itemIndex++;
      
    }
    
    selectItems[prevIndex].SetActive(false);
    selectItems[itemIndex].SetActive(true);
    
  }
  
  public void ShowSelect()
  {
    selectContainer.SetActive(true);
    gameContainer.SetActive(false);
    controlContainer.SetActive(false);
  }
  
  public void ShowSelectControls()
  {
    selectContainer.SetActive(false);
    gameContainer.SetActive(false);
    controlContainer.SetActive(true);
  }
  
  public void ShowGame()
  {
    selectContainer.SetActive(false);
    gameContainer.SetActive(true);
    controlContainer.SetActive(false);
  }
  
  public void ShowGameOver()
  {
    // The select container is left unchanged here.
    endGameContainer.SetActive(true);
    controlContainer.SetActive(false);
    gameContainer.SetActive(false);
    JoyStick.SetActive(false);
  }

  public void JoyStickOff()
  {
    JoyStick.SetActive(false);
  }
  
  public void LoadGame()
  {
    
    ShowGame();
        JoyStick.SetActive(true);
        Game3d.Instance.Open();
    }
}
