using UnityEngine;
using UnityEngine.UI;

/**
 * Animates a property of each letter of a text, one letter a little after the one before.
 */
public abstract class TextPropertyAnimator : BaseMeshEffect
{
    private const float DURATION = 0.5f;
    private const float LETTER_DELAY = 0.05f;

    private float time = float.MaxValue;
    private bool playing;

    public abstract void GetPropertyValue(float rate, Vector3 center, ref UIVertex uiVertex);

    public void Play()
    {
        time = 0;
        playing = true;
        GetComponent<Graphic>().SetVerticesDirty();
    }

    private void Update()
    {
        if (!playing)
            return;
        time += Time.deltaTime;
        GetComponent<Graphic>().SetVerticesDirty();
    }

    /**
     * Four vertices to a letter, each letter at its own rate, around its centre.
     */
    public override void ModifyMesh(VertexHelper vh)
    {
        UIVertex vertex = new UIVertex();
        float rate = 1;
        for (int letter = 0; letter * 4 < vh.currentVertCount; letter++)
        {
            Vector3 center = new Vector3(0, 0, 0);
            for (int corner = 0; corner < 4; corner++)
            {
                vh.PopulateUIVertex(ref vertex, letter * 4 + corner);
                center = center + vertex.position * 0.25f;
            }
            rate = Mathf.Clamp01((time - letter * LETTER_DELAY) / DURATION);
            for (int corner = 0; corner < 4; corner++)
            {
                vh.PopulateUIVertex(ref vertex, letter * 4 + corner);
                GetPropertyValue(rate, center, ref vertex);
                vh.SetUIVertex(vertex, letter * 4 + corner);
            }
        }
        playing = rate < 1;
    }
}
