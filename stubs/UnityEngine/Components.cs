// Stands in for the engine (Unity): camera, physics, rendering, sound, saved settings and the
// device's network state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    /** A perspective camera looking along its turned z axis. */
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main { get { return GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float half = (float) Math.Tan(fieldOfView * Math.PI / 360);
            var local = new Vector3((2 * pixel.x / Screen.width - 1) * half * Screen.width / Screen.height, (2 * pixel.y / Screen.height - 1) * half, 1);
            return new Ray { origin = transform.position, direction = Transform.Turn(local, transform.eulerAngles, false).normalized };
        }
    }

    public class Collider : Component
    {
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        /** The nearest active sphere collider, its radius scaled with its object, that the ray meets within maxDistance. */
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (var gameObject in GameObject.all.Where(o => o.activeInHierarchy))
            {
                var sphere = gameObject.GetComponent<SphereCollider>();
                if (sphere == null)
                    continue;
                var offset = ray.origin - gameObject.transform.position;
                float b = Vector3.Dot(offset, ray.direction), radius = sphere.radius * gameObject.transform.localScale.x;
                float c = Vector3.Dot(offset, offset) - radius * radius;
                if (b * b - c < 0)
                    continue;
                float distance = -b - (float) Math.Sqrt(b * b - c);
                if (distance < 0 || distance > nearest)
                    continue;
                nearest = distance;
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, transform = gameObject.transform };
            }
            return hitInfo.transform != null;
        }
    }

    public struct Material
    {
        public Color color;
    }

    public sealed class MeshRenderer : Behaviour
    {
        public Material material;
    }

    public sealed class AudioClip : Object
    {
    }

    /** Plays nothing: prints what it would play. */
    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[sound] " + clip.name); }
    }

    /** Kept in a file, so what is saved survives a restart. */
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Path.GetTempPath(), "playerprefs.txt");
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values()
        {
            if (values == null)
                values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        /** Part of the host: forgets what is saved, and reads the file again at the next call. */
        public static void DeleteAll()
        {
            File.Delete(path);
            values = null;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /** A setting of the device, reachable by default. */
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public struct UIVertex
    {
        public Vector3 position;
    }
}
