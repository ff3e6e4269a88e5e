/*
 * Plays an intro video on its own camera, then switches once to the menu camera, canvas and two
 * background audio sources. The switch comes when the player presses Use or after 54 seconds,
 * whichever is first. _hasStarted keeps both paths from running the switch twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroManagerStory : MonoBehaviour
{
    public Camera videoCamera;
    public Camera menuCamera;

    public UnityEngine.Video.VideoPlayer video;

    private Rewired.Player _playerController;

    public MenuStart mainMenuView;

    public Canvas menuCanvas;

    public GameObject LevelMenu;

    private bool _hasStarted = false;

    public AudioSource backrop01;
    public AudioSource backrop02;

    public bool alwaysShowVideo;

    private void Awake()
    {
        // A full garbage collection and an unload of unused assets run before the intro starts.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    void Start()
    {
        videoCamera.enabled = true;
        menuCamera.enabled = false;

        menuCanvas.enabled = false;
        
        _hasStarted = false;
        // Rewired player 0 supplies the Use button read in Update.
        _playerController = Rewired.ReInput.players.GetPlayer(0);

        StartCoroutine(DoCheck());
    }

    // Update is called once per frame
    void Update()
    {
        if (!_hasStarted && _playerController.GetButtonDown("Use"))
        {
            // A skip stops the video before handing over to the menu.
            video.Stop();
            VideoIsDoneEnd();
        }
    }

    public void VideoIsDone()
    {
        if(!_hasStarted)
        {
        }
    }

    public void VideoIsDoneEnd()
    {
        // Guarded so that the timer firing after a skip, or a later press, does nothing.
        if (!_hasStarted)
        {
            _hasStarted = true;
            videoCamera.enabled = false;
            menuCamera.enabled = true;
            menuCanvas.enabled = true;
            
            mainMenuView.BeginMenuShow();

            backrop01.Play();
            backrop02.Play();
        }
    }

    IEnumerator DoCheck()
    {
        // The fixed 54-second wait ends the intro without checking the video's own state.
        yield return new WaitForSeconds(54f);
        VideoIsDoneEnd();
    }
}
