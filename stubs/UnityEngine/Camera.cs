// Stand-in for Unity's Camera, Collider, Physics and LayerMask (plain: a fixed mapping of screen pixels
// onto the paper, 100 px per world unit around the screen centre; the camera looks straight down from its
// position: screen x → world x, screen y → world z, the depth downwards; raycasts hit the first collider in the scene).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static Camera fallback;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (go.IsLive) foreach (var c in go.components) if (c is Camera cam && cam.enabledFlag && !cam.destroyed) return cam;
                // With no camera, a detached one is made; Unity returns null, and it also requires
                // the MainCamera tag.
                if (fallback == null) fallback = GameObject.CreateDetached("Main Camera").AddComponent<Camera>();
                return fallback;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x - Screen.width / 2f) / 100f, -p.z, (p.y - Screen.height / 2f) / 100f);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.down);
        }

        internal static void ResetState() { fallback = null; }
    }

    public class Collider : Component { }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            foreach (var go in Engine.objects)
            {
                if (!go.IsLive || (layerMask & (1 << go.layer)) == 0) continue;
                var col = go.GetComponent<Collider>();
                if (col == null) continue;
                hitInfo.collider = col;
                // The hit point is the ray's origin and maxDistance is ignored; Unity gives the
                // point on the collider within that distance.
                hitInfo.point = ray.origin;
                return true;
            }
            return false;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> builtIn = new Dictionary<string, int>
        { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        static readonly Dictionary<string, int> custom = new Dictionary<string, int>();

        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }

        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            if (builtIn.TryGetValue(layerName, out int layer)) return layer;
            // Unknown names get new layers from 8 on; Unity returns -1.
            if (!custom.TryGetValue(layerName, out layer)) custom[layerName] = layer = 8 + custom.Count;
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0 && l < 32) mask |= 1 << l; }
            return mask;
        }

        internal static void ResetState() { custom.Clear(); }
    }
}
