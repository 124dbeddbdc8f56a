// Stand-in for the game engine's art and UI pieces the game touches (Sprite, SpriteRenderer,
// MeshRenderer, ParticleSystem, UI Image) and the namespaces it names with nothing in use.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public int Plays;

        public void Play()
        {
            Plays++;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute
    {
    }
}
