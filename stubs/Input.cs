// Stand-in for the game engine's input, top-down camera and board raycast (Input, Camera, Ray,
// RaycastHit, Physics). The host sets the input state before each frame.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>Set by the host: pressed this frame, held, released this frame, key pressed.</summary>
        public static bool MouseDown;
        public static bool MouseHeld;
        public static bool MouseUp;
        public static KeyCode KeyDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && MouseUp;
        public static bool GetMouseButton(int button) => button == 0 && MouseHeld;
        public static bool GetKeyDown(KeyCode key) => key == KeyDown;
    }

    /// <summary>Looks straight down at the board: screen (x, y) is world (x / 100, 0, y / 100).</summary>
    public class Camera : Behaviour
    {
        public static Camera main => System.Linq.Enumerable.FirstOrDefault(Object.FindObjectsOfType<Camera>());

        public Ray ScreenPointToRay(Vector3 point) => new Ray(new Vector3(point.x / 100f, 10f, point.y / 100f), new Vector3(0, -1, 0));

        public Vector3 WorldToScreenPoint(Vector3 world) => new Vector3(world.x * 100f, world.z * 100f, 0);
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>Hits the board plane y = 0.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            if (ray.direction.y == 0 || ray.origin.y / ray.direction.y > 0)
            {
                return false;
            }
            hit.point = ray.origin + ray.direction * (-ray.origin.y / ray.direction.y);
            return true;
        }
    }
}
