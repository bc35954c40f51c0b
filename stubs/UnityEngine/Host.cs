// Stands in for the engine (Unity): the pointer, the screen and the host's few members that
// step a frame, set the pointer, register a prefab and clear the world.
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool held, wasHeld;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    /** The host's part: what the engine does outside the scripts. */
    public static class Host
    {
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour.Frame();
            Input.wasHeld = Input.held;
        }

        public static void SetPointer(float x, float y, bool held)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.held = held;
        }

        /** Serves the prefab to Resources.Load under its name. */
        public static void Register(GameObject prefab)
        {
            Resources.prefabs[prefab.name] = prefab;
        }

        /** Destroys what a scene load destroys; what DontDestroyOnLoad marked stays, at the root. */
        public static void Clear()
        {
            foreach (var gameObject in GameObject.all.Where(o => o.kept))
                gameObject.transform.SetParent(null);
            foreach (var gameObject in GameObject.all.Where(o => !o.kept).ToArray())
                Object.DestroyImmediate(gameObject);
            Resources.prefabs.Clear();
            Input.held = Input.wasHeld = false;
        }
    }
}
