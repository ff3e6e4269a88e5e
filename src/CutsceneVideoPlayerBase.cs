/*
 * Plays a cutscene video and then loads a named level through the loading screen. Start resets
 * time and then stops and prepares the player. The prepare-completed callback starts playback, and
 * both reaching the end of the video and SkipCutscene trigger the same scene load. Handlers are
 * attached in OnEnable and detached in OnDisable, so a disabled object receives no video
 * callbacks.
 */
using _DORSARA.LevelSelectMenuFinal.Scripts;
using DORSARA;
using UnityEngine;
using UnityEngine.Video;

public sealed class CutsceneVideoPlayerBase : MonoBehaviour
{
    public VideoPlayer _VideoPlayer;
    public string LevelToLoad;

    private void OnEnable()
    {
        _VideoPlayer.loopPointReached += EndReached;
        _VideoPlayer.prepareCompleted += PrepareCompleted;
    }

    private void PrepareCompleted(VideoPlayer source)
    {
        source.Play();
    }

    private void OnDisable()
    {
        _VideoPlayer.loopPointReached -= EndReached;
        _VideoPlayer.prepareCompleted -= PrepareCompleted;
    }
    
    private void EndReached(VideoPlayer source)
    {
        LoadLevel();
    }

    private void Start()
    {
        // Restores normal time in case a previous scene left the game paused or slowed.
        Time.timeScale = 1;
        _VideoPlayer.Stop();
        _VideoPlayer.Prepare();
    }

    private void LoadLevel()
    {
        LoadingScreenProBase.LoadScene(LevelToLoad);
    }

    public void SkipCutscene()
    {
        LoadLevel();
    }
}
