// Stands in for UnityEngine.Gizmos, the editor's debug drawing; nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
