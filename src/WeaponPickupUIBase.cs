/*
 * Shows a world-space pickup prompt that follows a weapon on the ground. Start spawns it under the
 * shared world-space canvas, and Update moves it to the weapon each frame. WeaponBase calls Hide
 * on pickup and Show on drop, which set the alpha.
 */
using UnityEngine; namespace DORSARA {
public class WeaponPickupUIBase : MonoBehaviour
{
    public GameObject _uiObject;

    private GameObject _prefabObject;
    private CanvasGroup _canvasGroup;
    public bool IsOnGround;
    
    private void Start()
    {
        //Create World Space Canvas
        var _tmpWorldSpaceUI = Instantiate(_uiObject, Vector3.zero, Quaternion.identity);
        _tmpWorldSpaceUI.GetComponent<RectTransform>().transform.eulerAngles = new Vector3(90, 180, 180);
        _prefabObject = _tmpWorldSpaceUI;
        _canvasGroup = _tmpWorldSpaceUI.GetComponent<CanvasGroup>();

        _prefabObject.transform.parent = GlobalEnemyManager.Instance.WorldSpaceCanvas.transform;

        if (IsOnGround) Show();
    }

    public void Show()
    {
        // The null check lets Show and Hide be called before Start creates the prompt; those calls
        // do nothing.
        if (_canvasGroup != null)
        {
            _canvasGroup.alpha = 1;
        }
    }

    public void Hide()
    {
        if (_canvasGroup != null)
        {
            _canvasGroup.alpha = 0;
        }
    }
    
    private void Update()
    {
        _prefabObject.transform.position = transform.position;
    }
}
}
