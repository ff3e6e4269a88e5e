using DORSARA;

/// <summary>
/// The main menu that IntroManagerStory shows once the intro video is done.
/// </summary>
public class MenuStart : MenuBase
{
    public void BeginMenuShow()
    {
        IsVisible = true;
    }
}
