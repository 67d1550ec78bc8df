// Stand-in for Unity's UI components: Text keeps its string; Image and Button are placeholders.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
    }

    public class Button : MonoBehaviour
    {
    }
}
