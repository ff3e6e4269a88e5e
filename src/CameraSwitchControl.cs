/*
 * Shows one of nine static camera objects or a separate animated camera object, and re-applies
 * that choice every frame. Start only reports unassigned camera slots to the error log. Update
 * first applies the mode flag, then enables the slot that matches CurrentCamera and disables the
 * others, and only after that reads keys. A key press therefore changes the visible camera on the
 * next frame. Because of ExecuteInEditMode, Update also runs in the editor, so the inspector
 * slider and mode checkbox choose the active camera while editing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraSwitchControl : MonoBehaviour
{
    [Header("Camera Option")]
    [Tooltip("Set To Use Aniamted Camera Or Camera Switch System")]
    [Space(30)]
    public bool UseAnimatedCamera;
    [Header("Cameras")]
    [Tooltip("Camera 1 Goes Here")]
    [Space(30)]
    public GameObject Camera1;
    [Tooltip("Camera 2 Goes Here")]
    public GameObject Camera2;
    [Tooltip("Camera 3 Goes Here")]
    public GameObject Camera3;
    [Tooltip("Camera 4 Goes Here")]
    public GameObject Camera4;
    [Tooltip("Camera 5 Goes Here")]
    public GameObject Camera5;
    [Tooltip("Camera 6 Goes Here")]
    public GameObject Camera6;
    [Tooltip("Camera 7 Goes Here")]
    public GameObject Camera7;
    [Tooltip("Camera 8 Goes Here")]
    public GameObject Camera8;
    [Tooltip("Camera 9 Goes Here")]
    public GameObject Camera9;
    [Tooltip("Camera Animated Goes Here")]
    public GameObject CameraAnimated;
    [Header("In Play Mode Camera Selection Key Commands")]
    [Tooltip("In Play Mode KeyCode Used To Go Down The Cameras")]
    public KeyCode CameraDown = KeyCode.Q;
    [Tooltip("In Play Mode KeyCode Used To Go Up The Cameras")]
    public KeyCode CameraUp = KeyCode.E;
    [Tooltip("In Play Mode Allows You To Switch From Static Camereas To Animated")]
    public KeyCode SwitchCameraMode = KeyCode.Space;
    [Header("In Editor Camera Selection")]
    [Space(30)]
    [Range(1, 9)]
    public int CurrentCamera = 1;
    // Start is called before the first frame update
    void Start()
    {
        // These checks only log; the component keeps running with the missing slot.
        if(Camera1 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 1");
        }
        if (Camera2 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 2");
        }
        if (Camera3 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 3");
        }
        if (Camera4 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 4");
        }
        if (Camera5 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 5");
        }
        if (Camera6 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 6");
        }
        if (Camera7 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 7");
        }
        if (Camera8 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 8");
        }
        if (Camera9 == null)
        {
            Debug.LogError("Warning You Are Missing Camera 9");
        }
        if(CameraAnimated == null)
        {
            Debug.LogError("Warning You Are Missing Camera Animated");
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Controls Using Animated Camera Or Camera Switch
        if(UseAnimatedCamera)
        {
            // Every static camera is cleared here, so in animated mode the per-slot blocks below
            // can leave them alone.
            Camera1.SetActive(false);
            Camera2.SetActive(false);
            Camera3.SetActive(false);
            Camera4.SetActive(false);
            Camera5.SetActive(false);
            Camera6.SetActive(false);
            Camera7.SetActive(false);
            Camera8.SetActive(false);
            Camera9.SetActive(false);
            CameraAnimated.SetActive(true);
        }

        // Both branches run every frame, so the animated camera is turned off again as soon as the
        // flag is cleared.
        if(!UseAnimatedCamera)
        {
            CameraAnimated.SetActive(false);
        }



        //Controls Camera 1
        if (CurrentCamera == 1 && !UseAnimatedCamera)
        {
            Camera1.SetActive(true);
        }
        else if (CurrentCamera != 1 && !UseAnimatedCamera)
        {
            Camera1.SetActive(false);
        }
        //End Controls Camera 1

        //Controls Camera 2
        if (CurrentCamera == 2 && !UseAnimatedCamera)
        {
            Camera2.SetActive(true);
        }
        else if (CurrentCamera != 2 && !UseAnimatedCamera)
        {
             Camera2.SetActive(false);
        }
        //End Controls Camera 2

        //Controls Camera 3
        if (CurrentCamera == 3 && !UseAnimatedCamera)
        {
            Camera3.SetActive(true);
        }
        else if (CurrentCamera != 3 && !UseAnimatedCamera)
        {
            Camera3.SetActive(false);
        }
        //End Controls Camera 3

        //Controls Camera 4
        if (CurrentCamera == 4 && !UseAnimatedCamera)
        {
            Camera4.SetActive(true);
        }
        else if (CurrentCamera != 4 && !UseAnimatedCamera)
        {
            Camera4.SetActive(false);
        }
        //End Controls Camera 4

        //Controls Camera 5
        if (CurrentCamera == 5 && !UseAnimatedCamera)
        {
            Camera5.SetActive(true);
        }
        else if (CurrentCamera != 5 && !UseAnimatedCamera)
        {
            Camera5.SetActive(false);
        }
        //End Controls Camera 5

        //Controls Camera 6
        if (CurrentCamera == 6 && !UseAnimatedCamera)
        {
            Camera6.SetActive(true);
        }
        else if (CurrentCamera != 6 && !UseAnimatedCamera)
        {
            Camera6.SetActive(false);
        }
        //End Controls Camera 6

        //Controls Camera 7
        if (CurrentCamera == 7 && !UseAnimatedCamera)
        {
            Camera7.SetActive(true);
        }
        else if (CurrentCamera != 7 && !UseAnimatedCamera)
        {
            Camera7.SetActive(false);
        }
        //End Controls Camera 7

        //Controls Camera 8
        if (CurrentCamera == 8 && !UseAnimatedCamera)
        {
            Camera8.SetActive(true);
        }
        else if (CurrentCamera != 8 && !UseAnimatedCamera)
        {
            Camera8.SetActive(false);
        }
        //End Controls Camera 8

        //Controls Camera 9
        if (CurrentCamera == 9 && !UseAnimatedCamera)
        {
            Camera9.SetActive(true);
        }
        else if (CurrentCamera != 9 && !UseAnimatedCamera)
        {
            Camera9.SetActive(false);
        }
        //End Controls Camera 9


        //Controls In Play Mode For Changing Cameras Using The Up And Down Buttons
        if (Input.GetKeyDown(CameraUp) && !UseAnimatedCamera)
        {
            CurrentCamera++;
        }
        if (Input.GetKeyDown(CameraDown))
        {
            CurrentCamera--;
        }
        // The wrap is checked after the step in the same frame. For example, slot 9 plus CameraUp
        // becomes 10, and this resets it to 1. Slot 1 plus CameraDown becomes 0, and the next
        // check sets it to 9.
        if (CurrentCamera == 10 && Input.GetKeyDown(CameraUp))
        {
            CurrentCamera = 1;
        }
        if (CurrentCamera == 0 && Input.GetKeyDown(CameraDown))
        {
            CurrentCamera = 9;
        }
        // The flip happens after this frame's activation blocks have run, so the other mode
        // appears on the next Update.
        if(Input.GetKeyDown(SwitchCameraMode))
        {
            if (UseAnimatedCamera)
            {
                UseAnimatedCamera = false;
                
            }
            else if(!UseAnimatedCamera)
            {
                UseAnimatedCamera = true;
            }
        }
        //End Controls In Play Mode For Changing Cameras Using The Up And Down Buttons
    }
}
