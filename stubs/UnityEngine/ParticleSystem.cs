// Stands in for UnityEngine.ParticleSystem: effect particles whose settings the game changes;
// nothing is emitted or drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;

        public float playbackSpeed { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        public void Play(bool withChildren)
        {
            isPlaying = true;
        }
    }
}
