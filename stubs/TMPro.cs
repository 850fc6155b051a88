// Stand-in for TextMesh Pro (no Unity on these machines): a text component that holds its text.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
