// Stands in for UnityEngine.Font, the dynamic font behind NGUI labels; with no glyph renderer,
// preparing characters does nothing.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters)
        {
        }
    }
}
