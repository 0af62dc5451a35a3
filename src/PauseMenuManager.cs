/*
 * Controls the pause menu overlay in the main game. ShowMenu fills the three objective rows from
 * the player's saved level data and the live pickup counts, then shows the menu through the
 * animator, and HideMenu hides it. The _showMenu flag makes repeated calls do nothing and gates
 * the three button events, so home, restart and continue fire only while the menu is open. While
 * the menu is shown, the back button counts presses toward continuing.
 */
using UnityEngine;

public class PauseMenuManager : MonoBehaviour 
{
	public event System.Action HomeButtonPressedEvent;
	
	public event System.Action RestartButtonPressedEvent;
	
	public event System.Action ContinueButtonPressedEvent;
	
	public Animator		_animator;
	
	public PauseObjective	_objective0;
	public PauseObjective	_objective1;
	public PauseObjective	_objective2;
	
	private bool _showMenu;
	
	void Awake()
	{
		Check.Null(_animator);
		
		Check.Null(_objective0);
		Check.Null(_objective1);
		Check.Null(_objective2);
	}
	
	public void ShowMenu(int worldNum, int levelNum, int pickedCoinsCount, int totalCoins, int pickedCrystalsCount, int totalCrystals)
	{
		if(_showMenu)
		{
			return;
		}
		
		_showMenu = true;
		backCount = 0;
		
		LevelDynamicData levelDynamicData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(worldNum, levelNum);
		LevelStaticData levelStaticData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
		
		bool coinsObjectiveCompleted = levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins);
		bool crystalsObjectiveCompleted = levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals);
	
        _objective0.Completed = coinsObjectiveCompleted;
        if(!coinsObjectiveCompleted)
        {
            // An unfinished objective shows live counts with the total in smaller rich text: 7
            // picked of 20 gives "7<size=30> / 20</size>". A completed objective keeps whatever
            // text it already had.
            _objective0.ObjectiveText = string.Format("{0}<size=30> / {1}</size>", pickedCoinsCount, totalCoins);
        }
		
        _objective1.Completed = crystalsObjectiveCompleted;
        if(!crystalsObjectiveCompleted)
        {
            _objective1.ObjectiveText = string.Format("{0}<size=30> / {1}</size>", pickedCrystalsCount, totalCrystals);
        }
		
        // The third row is locked when the saved data says the no-colour-switch objective cannot
        // be completed.
        _objective2.Locked = !levelDynamicData.CanCompleteNoColorSwitchObjective;
        _objective2.Completed = levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch);
		
		_animator.SetBool("ShowMenu", true);
		
		if(levelStaticData.IsTutorial)
		{
			// Tutorial levels fire an extra trigger on top of ShowMenu.
			_animator.SetTrigger("Tutorial");
		}
	}
	
	public void HideMenu()
	{
		if(!_showMenu)
		{
			return;
		}
		
		_showMenu = false;
        receiveInput = false;
		
		_animator.SetBool("ShowMenu", false);
	}
	
////////////////////////////////
// UI Button Gestures Events	//
////////////////////////////////

	public void HomeButtonPressed()
	{
		// Each event fires only if it has subscribers and the menu is showing, so a press during
		// the hide animation does nothing.
		if(_showMenu && HomeButtonPressedEvent != null)
		{
			HomeButtonPressedEvent();
		}
	}
	
	public void RestartButtonPressed()
	{
		if(_showMenu && RestartButtonPressedEvent != null)
		{
			RestartButtonPressedEvent();
		}
	}
	
	public void ContinueButtonPressed()
	{
		if(_showMenu && ContinueButtonPressedEvent != null)
		{
			ContinueButtonPressedEvent();
		}
	}

    private int backCount = 0;
    private bool receiveInput;


////////////////////////
// Moblie back button //
////////////////////////

	void Update()
	{
		if(_showMenu && Input.GetButtonDown("Cancel"))
		{
            backCount += 1;
            
            // Back must be pressed twice while the menu is open before it continues. The counter
            // starts again each time the menu shows.
            if (backCount > 1)
            {
                backCount = 0;
                ContinueButtonPressed();
            }
		}
	}
}
