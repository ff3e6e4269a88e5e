/*
 * Runs main menu start-up and the new-game and continue flow. Start sets HasSavedGame when
 * CheckIfSaveExistWithInt finds a save for 1, 2 or 3. FadeInMenu then hides the first button when
 * there is no save and always hides the last one, mirroring each removal in SelectMainMenuBase,
 * and slides the logo and buttons in. The slide is instant when returning to the level menu and
 * staggered by a coroutine otherwise. The difficulty handlers open confirmation dialogs and
 * disable every remaining button while one is open, and the cancel handlers re-enable them.
 */
using System.Collections;
using System.Collections.Generic;
using BitStrap;
using DG.Tweening;
using UnityEngine;
using DORSARA;
using _DORSARA.LevelSelectMenuFinal.Scripts;
using _DORSARA.MainMenuFinal.Scripts;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed class MainMenuManagerBase : MonoBehaviour {


	[SerializeField]
	private RectTransform _rectMainLogo;
    [SerializeField]
    private List<RectTransform> _rectButtons = new List<RectTransform>();

    /// <summary>
    /// Target X for the first button; each later button is placed ButtonDistance further along.
    /// </summary>
    public float menuPosition = -215;
    public float ButtonDistance;
    public float LogoPosition;

    public ButtonInteractBase _swipeRight;
    public ButtonInteractBase _swipeLeft;
    public ButtonInteractBase _press;
	public ButtonInteractBase _back;
  
    public DialogConfirmBase ConfirmNewGame;
    public DialogConfirmBase ConfirmNewDifficulty;
    public DialogConfirmBase ContinueNewDifficulty;

    private int _difficulty;

    private int oldDiff;

    public Button EasyBtn;
    public Button MediumBtn;
    public Button HardBtn;

    [Button]
    public void Save()
    {
        GlobalGameStatistics.Instance.SaveData();
    }

    void Start () {
       // These checks only ever set the flag to true and never clear it, so a true value already
       // stored survives.
       if(GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(1))
        {
            GlobalGameStatistics.Instance._playerData.HasSavedGame = true;
        }
       if(GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(2))
        {
            GlobalGameStatistics.Instance._playerData.HasSavedGame = true;
        }
       if(GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(3))
        {
            GlobalGameStatistics.Instance._playerData.HasSavedGame = true;
        }
        FadeInMenu();

        GameManager.Instance.SelectWeaponOnLevelLoad = true;

        // On a return to the level menu no button is selected here, because FadeInMenu deactivates
        // the menu instead. Clearing first makes the next call a fresh selection.
        if (!GlobalGameStatistics.Instance.ReturnToLevelMenu)
        {
            EventSystem.current.SetSelectedGameObject(null);
            // Index 0 is whichever button FadeInMenu left first; with no save, that is the
            // original second button.
            EventSystem.current.SetSelectedGameObject(_rectButtons[0].gameObject);
        }
	}



    
   public void ShowBackButton()
    {
        _back.FadeIn();
    }

    public void HideBackButton()
    {
        _back.FadeOut();
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    void FadeInMenu()
    {

        if (!GlobalGameStatistics.Instance._playerData.HasSavedGame)
        {
            // The button is made non-interactable and invisible, then removed from both this list
            // and SelectMainMenuBase's list, so the two lists lose the same end.
            _rectButtons[0].GetComponent<Button>().interactable = false;
            _rectButtons[0].GetComponent<CanvasGroup>().alpha = 0;
            _rectButtons.RemoveAt(0);
            GetComponent<SelectMainMenuBase>().RemoveFirst();
        }
        // The last button is hidden in every case; for example, four buttons with no save leave
        // two after both removals.
        _rectButtons[_rectButtons.Count - 1].GetComponent<Button>().interactable = false;
        _rectButtons[_rectButtons.Count - 1].GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<SelectMainMenuBase>().RemoveLast();
        _rectButtons.RemoveAt(_rectButtons.Count - 1);

        if (GlobalGameStatistics.Instance.ReturnToLevelMenu)
        {
            // The logo still tweens over one second, but the buttons jump with zero duration.
            // Deactivate(null) then leaves the menu non-interactive at the lower camera priority.
            MoveInMenuFast();
            GetComponent<SelectMainMenuBase>().Deactivate(null);
        }
        else
            StartCoroutine("MoveInMenu");
    }
    void MoveInMenuFast()
    {


        var position = menuPosition;


        _rectMainLogo.DOMoveX(LogoPosition, 1);

        for (int i = 0; i <= _rectButtons.Count-1; i++)
        {
            // Button i goes to menuPosition + ButtonDistance * i; with -215 and a distance of 50,
            // button 2 lands at -115.
            _rectButtons[i].DOMoveX(position + ButtonDistance * i, 0);
        }
    }
    public void PickDiffucultyLevel(int diff)
    {
        GlobalGameStatistics.Instance.SetDiffuculty(diff);
    }
    /// <summary>
    /// LoadData runs before NewSaveData, and the level reset and save flag are set before the intro
    /// scene loads.
    /// </summary>
    public void ConfirmedStartNewGame()
    {
        GlobalGameStatistics.Instance.LoadData();
        GlobalGameStatistics.Instance.NewSaveData();
        GlobalGameStatistics.Instance.CurrentLevel = 0;
        GlobalGameStatistics.Instance._playerData.HasSavedGame = true;
        LoadingScreenProBase.LoadScene("Intro_Busted_01");
    }

    public void CancelConfirmNewGame()
    {
        for (int i = 0; i <= _rectButtons.Count - 1; i++)
        {
            _rectButtons[i].GetComponent<Button>().interactable = true;

        }
        ConfirmNewGame.Hide();
        // Restores the difficulty that StartFirstLevel kept in oldDiff before switching to the
        // chosen one.
        GlobalGameStatistics.Instance.SetDiffuculty(oldDiff);
    }
    public void CancelConfirmDifficulty()
    {
        for (int i = 0; i <= _rectButtons.Count - 1; i++)
        {
            _rectButtons[i].GetComponent<Button>().interactable = true;

        }
        ConfirmNewDifficulty.Hide();
    }
    public void CancelContinueDifficulty()
    {
        for (int i = 0; i <= _rectButtons.Count - 1; i++)
        {
            _rectButtons[i].GetComponent<Button>().interactable = true;

        }
        ContinueNewDifficulty.Hide();
    }

    public void SetDifficultyOnButton(int diff)
    {
        // Only stores the choice; StartFirstLevel applies it later.
        _difficulty = diff;
    }

    public void ContinueGame(int diff)
    {
        // Takes the passed value rather than the stored choice, and applies it before LoadData
        // runs.
        _difficulty = diff;
        ContinueNewDifficulty.Hide();
        GlobalGameStatistics.Instance.SetDiffuculty(_difficulty);
        GlobalGameStatistics.Instance.LoadData();
    }

    public void StartFirstLevel(GameObject lastSelected)
    {
        ConfirmNewDifficulty.Hide();
        // Kept so CancelConfirmNewGame can restore it if the player backs out.
        oldDiff = GlobalGameStatistics.Instance.GetDiffuculty();
        GlobalGameStatistics.Instance.SetDiffuculty(_difficulty);

        // If a save already exists for the chosen difficulty, the player is asked to confirm and
        // all buttons are locked; otherwise the new game starts at once.
        if (GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(_difficulty))
        {
            ConfirmNewGame.Show(lastSelected);
            for (int i = 0; i <= _rectButtons.Count - 1; i++)
            {
                _rectButtons[i].GetComponent<Button>().interactable = false;

            }
        }
        else
        {
            ConfirmedStartNewGame();
        }
    }

    public void ContinueGameAfterDifficulty(GameObject lastSelected)
    {
       
        
        ContinueNewDifficulty.Show(lastSelected);
        for (int i = 0; i <= _rectButtons.Count - 1; i++)
        {
            _rectButtons[i].GetComponent<Button>().interactable = false;

        }

        // Buttons are only switched on here, never off, so exactly the difficulties with saves
        // become visible unless they were already active.
        if(GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(1))
        {
            EasyBtn.gameObject.SetActive(true);
        }
        if (GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(2))
        {
            MediumBtn.gameObject.SetActive(true);
        }
        if (GlobalGameStatistics.Instance.CheckIfSaveExistWithInt(3))
        {
            HardBtn.gameObject.SetActive(true);
        }
    }
    public void StartFirstLevelWithDifficulty(GameObject lastSelected)
    {

        ConfirmNewDifficulty.Show(lastSelected);
        for (int i = 0; i <= _rectButtons.Count - 1; i++)
        {
            _rectButtons[i].GetComponent<Button>().interactable = false;

        }
    }

    IEnumerator MoveInMenu()
    {
        
        var position = menuPosition;
        _swipeRight.FadeOut();
        _swipeLeft.FadeOut();
        _back.FadeOut();
        _press.FadeIn();

        _rectMainLogo.DOMoveX(LogoPosition, 1);

        for (int i = 0; i <= _rectButtons.Count-1; i++)
        {
            _rectButtons[i].DOMoveX(position + ButtonDistance * i, 2);
            // Each button starts its two-second slide 0.1 s after the previous one.
            yield return new WaitForRealSeconds(0.1f);
        }
    }
}
