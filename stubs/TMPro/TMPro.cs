// Stand-in for TextMesh Pro: src/ only imports the TMPro namespace, so one marker type keeps it declared.
namespace TMPro
{
    public class TMP_Text { }
}
