// Stands in for UnityEngine.GUIText, the legacy on-screen text the debug status view writes to;
// it holds its text.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}
