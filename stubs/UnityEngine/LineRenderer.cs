// Stand-in for Unity's LineRenderer (plain: keeps its points, colours and widths; draws nothing).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Derives straight from Component here, while Unity's LineRenderer is a Renderer.
    /// </summary>
    public class LineRenderer : Component
    {
        List<Vector3> points = new List<Vector3>();
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;

        public int positionCount
        {
            get { return points.Count; }
            set
            {
                if (value < 0) value = 0;
                if (value < points.Count) points.RemoveRange(value, points.Count - value);
                while (points.Count < value) points.Add(Vector3.zero);
            }
        }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }
}
