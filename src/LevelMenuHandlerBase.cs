/*
 * Builds and runs the level-select carousel. Awake copies level data into _levels, and Start
 * builds one card per level plus two arrows, then lays them out as a row. Input from EventTrigger
 * entries and button clicks moves the menu through three states held in _isGrid and _isFocused: a
 * tilted row centred on _levelIndex, a focused card showing its start button, and a seven-column
 * grid. Each layout change disables the interactive CanvasGroup until the camera tween calls
 * CameraMoveComplete. Cancel stays ignored until CameraBlockCancel has run once. _rectTransforms,
 * _leveInfoDisplayBase and _rowPositions are parallel lists indexed the same way as _levels.
 */
using Assets.LevelSelectMenu.Scripts;
using BitStrap;
using DG.Tweening;
using DORSARA.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

public sealed class LevelMenuHandlerBase : MonoBehaviour
{
    private EventSystem                         _eventSystem;
    [SerializeField] private GameObject         _levelPrefab;
    [SerializeField] private LevelMenuNavigationArrowBase _arrowBasePrefab;
    [SerializeField] private Canvas             _canvas;
    [SerializeField] private AudioSource        _audioSource;
    [SerializeField]
    private PostProcessVolume _postProcessVolumeFade;
    [SerializeField]
    private PostProcessVolume _postProcessVolumeBlur;
    [SerializeField]
    private LevelPlayerListBase _levelPlayerListBase;
    [SerializeField]
    private CanvasGroup _canvasGroupInteractive;

    public Ease _ease = Ease.InOutBounce;

    [SerializeField]
    private int _widht;
    [SerializeField]
    private int _height;
    [SerializeField]
    private int _offsetX;

    private int _levelIndex;
    private bool _isGrid;
    private bool _isFocused;
    private bool _isCameraMoveComplete;

    private const  float Rotation   = 35f;
    private const  float Offset     = 800f;
    private bool _canCancelButton;

    /// <summary>
    /// Index 0 sits to the right of the selected card and index 1 to its left. Index 1 is turned
    /// 180 degrees in SetupMenu.
    /// </summary>
    private LevelMenuNavigationArrowBase[] _arrowBase = new  LevelMenuNavigationArrowBase[2];

    private readonly System.Collections.Generic.List<RectTransform> _rectTransforms  = new System.Collections.Generic.List<RectTransform>();
    private readonly System.Collections.Generic.List<LevelInfoDisplayBase> _leveInfoDisplayBase = new System.Collections.Generic.List<LevelInfoDisplayBase>();
    /// <summary>
    /// World position of each card in the row layout. ArrangeMenuGrid refreshes it and
    /// ArrangeMenuRow uses it as the camera target.
    /// </summary>
    private readonly System.Collections.Generic.List<Vector3> _rowPositions    = new System.Collections.Generic.List<Vector3>();
    private readonly System.Collections.Generic.List<LevelItemData> _levels     = new System.Collections.Generic.List<LevelItemData>();

    public void LoadLevel()
    {
        // Loads the scene index stored in the level data, which need not equal the card's position
        // in the menu.
        LoadingScreenProBase.LoadScene(_levels[_levelIndex].LevelIndex);
    }

    private void Awake()
    {
        // Awake runs before Start, so _levels is filled before SetupMenu creates one card per
        // entry.
        for (int i = 0; i < _levelPlayerListBase.LevelItemData.Length; i++)
        {
            var levelItem = _levelPlayerListBase.LevelItemData[i];
            _levels.Add(levelItem);
        }
    }

    private void Reset()
    {
        _audioSource = GetComponent<AudioSource>();
        _canvasGroupInteractive = _canvas.transform.GetComponent<CanvasGroup>();
    }
    
    private void Start()
    {
        _eventSystem = FindObjectOfType<EventSystem>();

        SetupMenu();
        ArrangeMenuRow(0f);
        _eventSystem.SetSelectedGameObject(null);
        // Clearing the selection first makes the EventSystem treat the card as newly selected,
        // even if it was already selected.
        _eventSystem.SetSelectedGameObject(_rectTransforms[_levelIndex].gameObject);

        
    }

    [Button]
    public void ArrangeMenuRow(float speed)
    {
        DoPostFxTransision();
        _isGrid  = false;
        _isCameraMoveComplete = false;
        // Input stays off until CameraMoveComplete runs when the camera tween ends.
        _canvasGroupInteractive.interactable = false;
        for (var i = 0; i < _levels.Count; i++)
        {
            _rectTransforms[i].DOMove(new Vector2(451.1015f * i, 0f), speed);
            _leveInfoDisplayBase[i].SetGridView(false);
            if (_levelIndex < i)
            {
                _rectTransforms[i].DOLocalRotate(new Vector3(0f, Rotation, 0f), speed).SetEase(_ease);
                _rectTransforms[i].DOLocalMoveZ(Offset, speed).SetEase(_ease);
            }
            else if (_levelIndex > i)
            {
                _rectTransforms[i].DOLocalRotate(new Vector3(0f, -Rotation, 0f), speed).SetEase(_ease);
                _rectTransforms[i].DOLocalMoveZ(Offset, speed).SetEase(_ease);
            }
            else if (_levelIndex == i)
            {
                _leveInfoDisplayBase[i].SetActive = true;
                _rectTransforms[i].DOLocalRotate(new Vector3(0f,   0f, 0f), speed).SetEase(_ease);
                _rectTransforms[i].DOLocalMoveZ(               0f, speed).SetEase(_ease);
            }
        }

        // A speed of 0 moves the camera at once. The completion callback still re-enables input.
        Camera.main.transform.DOMove(new Vector3(_rowPositions[_levelIndex].x, _rowPositions[_levelIndex].y, -185), speed).OnComplete(CameraMoveComplete);
        Camera.main.DOFieldOfView(60f, 1f);
        _arrowBase[0].SelectionMoveAdd(2500 * _levelIndex + 820);
        _arrowBase[1].SelectionMoveAdd(2500 * _levelIndex - 820);

        if (_levelIndex == 0)
        {
            _arrowBase[0].IsVisible = true;
            _arrowBase[1].IsVisible = false;
        }
        else if (_levelIndex > 0 && _levelIndex < _rectTransforms.Count - 1)
        {
            _arrowBase[0].IsVisible = true;
            _arrowBase[1].IsVisible = true;
        }
        else
        {
            _arrowBase[0].IsVisible = false;
            _arrowBase[1].IsVisible = true;
        }
    }

    private void DoPostFxTransision()
    {
        var sequence = DOTween.Sequence();

        sequence.Append(DOTween.To(x =>
        {
            _postProcessVolumeBlur.weight = x;
        }, 0f, 1, 0.25f));

        sequence.Append(DOTween.To(x =>
        {
            _postProcessVolumeBlur.weight = x;
        }, 1f, 0, 0.25f));
    }

    [Button]
    public void ArrangeMenuGrid(float speed)
    {
        DoPostFxTransision();
        _isGrid = true;
        _isCameraMoveComplete = false;
        _canvasGroupInteractive.interactable = false;
        int width = 7;
        int count = _rectTransforms.Count;
        int height = count / width;
        int offsetX = _widht * (width - 1);
        int fWidth = offsetX / 2 + _offsetX;
        int offsetY = _height * (height - 1);
        int fHeight = offsetY / 2;
        int currentX = -fWidth;
        int currentY = fHeight;
        int increment = 1;

        Camera.main.transform.DOMove(new Vector3(926, -360, -2621), speed).OnComplete(CameraMoveComplete); ;
        Camera.main.DOFieldOfView(30f, speed);
        
        _leveInfoDisplayBase[_levelIndex].SetActiveGridView(true);
        for (int i = 0; i < count; i++)
        {
            // The position is read before the anchor tween moves the card, so it keeps the card's
            // row-layout spot for the return trip.
            _rowPositions[i] = _rectTransforms[i].transform.position;
            _rectTransforms[i].DOAnchorPos(new Vector2(currentX, currentY), speed);
            _rectTransforms[i].DOLocalRotate(new Vector3(0f, 0f, 0f), speed);
            if(_levelIndex != i)
              _rectTransforms[i].DOLocalMoveZ(300f, speed).SetEase(_ease);
            
            _leveInfoDisplayBase[i].SetActive = true;
            _leveInfoDisplayBase[i].SetGridView(true);
            
            currentX += 1700;
            increment++;
            // After 7 cards the next row starts at the first row's starting X.
            if (increment > width)
            {
                currentX = -fWidth;
                currentY -= 1000;
                increment = 1;
            }
        }
        
        _arrowBase[0].IsVisible = false;
        _arrowBase[1].IsVisible = false;
    }

    private void CameraMoveComplete()
    {
        _isCameraMoveComplete = true;
        _canvasGroupInteractive.interactable = true;
    }

    private void CameraBlockCancel()
    {
        _canCancelButton = true;
    }

    private void SetupMenu()
    {
        // SetupMenu
        for (var k = 0; k < 2; k++)
        {
            // The arrows are parented to the canvas with worldPositionStays false, so their prefab
            // local layout is kept.
            var arrow = Instantiate(_arrowBasePrefab.gameObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
            var rectTransform = arrow.GetComponent<RectTransform>();
            arrow.transform.SetParent(_canvas.transform, false);
            _arrowBase[k] = arrow.gameObject.GetComponent<LevelMenuNavigationArrowBase>();
        }


        for (var i = 0; i < _levels.Count; i++)
        {
            // Each card comes from the same prefab. Its EventTrigger and Button components must
            // exist, because their results are used without checks.
            var prefab = Instantiate(_levelPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));
            var rectTransform = prefab.GetComponent<RectTransform>();
            prefab.transform.SetParent(_canvas.transform,      false);

            // Events Triggrs

            var trigger = prefab.GetComponent<EventTrigger>();
            var pointerEnterDelegate = new EventTrigger.Entry();
            pointerEnterDelegate.eventID = EventTriggerType.Select;


            // int i store temporary
            var level = i;
            pointerEnterDelegate.callback.AddListener(delegate (BaseEventData data) { OnPointerEnterDelegateSelect(data, level); });
            trigger.triggers.Add(pointerEnterDelegate);

            var pointerEnterOrSelectDelegate = new EventTrigger.Entry();
            pointerEnterOrSelectDelegate.eventID = EventTriggerType.Cancel;

            // int i store temporary
            var levelIndexCancel = i;
            pointerEnterOrSelectDelegate.callback.AddListener(delegate (BaseEventData data) { OnPointerCancel(data, levelIndexCancel); });
            trigger.triggers.Add(pointerEnterOrSelectDelegate);
            
            var pointerEnterMouse = new EventTrigger.Entry();
            pointerEnterMouse.eventID = EventTriggerType.PointerEnter;

            pointerEnterMouse.callback.AddListener(delegate (BaseEventData data) { OnPointerEnterMouse(data, level, prefab); });
            trigger.triggers.Add(pointerEnterMouse);

            var button = prefab.GetComponent<Button>();
            button.onClick.AddListener(() => { OnPointerClick(button); });

            // The entry in all three parallel lists is added at index i, which lets the next lines
            // address the new card as _leveInfoDisplayBase[i].
            _rowPositions.Add(rectTransform.transform.position);
            _rectTransforms.Add(rectTransform);
            _leveInfoDisplayBase.Add(rectTransform.transform.GetComponent<LevelInfoDisplayBase>());
            
            _leveInfoDisplayBase[i].LevelNameText.text        = _levels[i].SimpleName;
            _leveInfoDisplayBase[i].LevelNumberGridView.text  = string.Empty + (i+1);
            _leveInfoDisplayBase[i].SetChallengeInfo(_levels[i]);
            _leveInfoDisplayBase[i].SetMenuHandler(this);
        }

        _arrowBase[0].SelectionMoveAdd(2500 * _levelIndex + 820);
        _arrowBase[1].SelectionMoveAdd(2500 * _levelIndex - 820);
        // Turning the left arrow 180 degrees on Z makes the single prefab point the other way.
        _arrowBase[1].gameObject.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, 0, -180), 0f);
        
        if (_levelIndex == 0)
        {
            _arrowBase[0].IsVisible = true;
            _arrowBase[1].IsVisible = false;
        }
        else if (_levelIndex > 0 && _levelIndex < _rectTransforms.Count)
        {
            _arrowBase[0].IsVisible = true;
            _arrowBase[1].IsVisible = true;
        }
        else
        {
            _arrowBase[0].IsVisible = false;
            _arrowBase[1].IsVisible = true;
        }
    }

    public void ButtonCancel()
    {
        _rectTransforms[_levelIndex].DOLocalMoveZ(0f, 1f);
        _canvasGroupInteractive.interactable = true;
        EventSystem.current.SetSelectedGameObject(_rectTransforms[_levelIndex].transform.gameObject);
        _isFocused = false;
    }

    private void OnPointerCancel(BaseEventData arg0, int i)
    {
        if(!_isCameraMoveComplete)
            return;

        if (!_canCancelButton)
            return;

        if(_isGrid)
        {
            ArrangeMenuRow(.5f);
        }
        else if(_isFocused)
        {
            _rectTransforms[_levelIndex].DOLocalMoveZ(0f, 1f).SetEase(_ease);
            _isFocused = false;
            _canvasGroupInteractive.interactable = true;
        }
        else
        {
            ArrangeMenuGrid(.5f);
        }
    }

    private void OnPointerClick(Button button)
    {
        if (!_isCameraMoveComplete)
            return;

        if (_isGrid)
        {
            ArrangeMenuRow(.5f);
        }
        else
        {
            _isFocused = true;
            _rectTransforms[_levelIndex].DOLocalMoveZ(-100f, 1f).SetEase(_ease);
            _canvasGroupInteractive.interactable = false;
            _leveInfoDisplayBase[_levelIndex].SetActiveButton(true);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(_leveInfoDisplayBase[_levelIndex].StartSelectionBtn);
        }
    }

    private void OnPointerEnterMouse(BaseEventData arg0, int i, GameObject prefab)
    {
        if (!_isGrid)
            return;

        _isFocused = false;
        _rectTransforms[_levelIndex].DOLocalMoveZ(300f, 1f).SetEase(_ease);
        _leveInfoDisplayBase[_levelIndex].SetActiveGridView(false);
        _levelIndex = i;
        _rectTransforms[_levelIndex].DOLocalMoveZ(0f, 1f).SetEase(_ease);
        _rectTransforms[_levelIndex].SetAsLastSibling();
        _leveInfoDisplayBase[_levelIndex].SetActiveGridView(true);
    }

    private void OnPointerEnterDelegateSelect(BaseEventData arg0, int i)
    {
        if(!_isCameraMoveComplete)
            return;

        if (!_isGrid)
        {
            if (_isFocused)
                return;

            // The old card tilts toward the side it now lies on: +35 when moving to a lower index
            // and -35 when moving to a higher one.
            if (i < _levelIndex) _rectTransforms[_levelIndex].DOLocalRotate(new Vector3(0f, Rotation, 0f), 1f).SetEase(_ease);
            if (i > _levelIndex) _rectTransforms[_levelIndex].DOLocalRotate(new Vector3(0f, -Rotation, 0f), 1f).SetEase(_ease);
            _rectTransforms[_levelIndex].DOLocalMoveZ(Offset, 1f).SetEase(_ease);
            _leveInfoDisplayBase[_levelIndex].SetActive = false; 
            _leveInfoDisplayBase[_levelIndex].SetActiveGridView(false);
            _levelIndex = i;
            _leveInfoDisplayBase[_levelIndex].SetActive = true; 
            _rectTransforms[_levelIndex].DOLocalMoveZ(0f, 1f).SetEase(_ease);
            _rectTransforms[_levelIndex].DOLocalRotate(Vector3.zero, 1f).SetEase(_ease);
          
            _rectTransforms[_levelIndex].SetAsLastSibling();
            // The camera follows the new card in X only. Its completion is what first allows
            // cancel.
            Camera.main.transform.DOMoveX(_rectTransforms[_levelIndex].transform.position.x, 1f).OnComplete(CameraBlockCancel);
            
            if(_levelIndex == 0)
            {
                _arrowBase[0].IsVisible = true;
                _arrowBase[1].IsVisible = false;
            }
            else if(_levelIndex > 0 && _levelIndex < _rectTransforms.Count - 1)
            {
                _arrowBase[0].IsVisible = true;
                _arrowBase[1].IsVisible = true;
            }
            else
            {
                _arrowBase[0].IsVisible = false;
                _arrowBase[1].IsVisible = true;
            }

            _arrowBase[0].SelectionMoveAdd(2500 * _levelIndex + 820);
            _arrowBase[1].SelectionMoveAdd(2500 * _levelIndex - 820);
        }
        else
        {
            _rectTransforms[_levelIndex].DOLocalMoveZ(300f, 1f).SetEase(_ease);
            _leveInfoDisplayBase[_levelIndex].SetActiveGridView(false);
            _levelIndex = i;
            _rectTransforms[_levelIndex].DOLocalMoveZ(0f, 1f).SetEase(_ease);
            _rectTransforms[_levelIndex].SetAsLastSibling();
            _leveInfoDisplayBase[_levelIndex].SetActiveGridView(true);
        }
    }
}
