// Stands in for the engine's UI (Unity's UnityEngine.UI and UnityEngine.Events): graphics, text
// meshes with their mesh effects, buttons and their events.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        /** Part of the host: the vertices last built, after the mesh effects. */
        public List<UIVertex> vertices = new List<UIVertex>();

        /** Rebuilds the mesh and runs the object's mesh effects on it. */
        public void SetVerticesDirty()
        {
            var helper = new VertexHelper { vertices = BuildMesh() };
            foreach (var effect in gameObject.components.OfType<BaseMeshEffect>())
                effect.ModifyMesh(helper);
            vertices = helper.vertices;
        }

        internal virtual List<UIVertex> BuildMesh() { return new List<UIVertex>(); }
    }

    public sealed class Text : Graphic
    {
        private string value = "";

        public string text
        {
            get { return value; }
            set { this.value = value; SetVerticesDirty(); }
        }

        /** A quad for each character, 10 wide and 20 high. */
        internal override List<UIVertex> BuildMesh()
        {
            var quads = new List<UIVertex>();
            for (int i = 0; i < value.Length; i++)
                foreach (var corner in new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 20, 0), new Vector3(0, 20, 0) })
                    quads.Add(new UIVertex { position = corner + new Vector3(i * 10, 0, 0) });
            return quads;
        }
    }

    public sealed class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public sealed class Button : Behaviour
    {
        public bool interactable = true;
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class VertexHelper
    {
        internal List<UIVertex> vertices;
        public int currentVertCount { get { return vertices.Count; } }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
