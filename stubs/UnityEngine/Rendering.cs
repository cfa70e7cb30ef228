// Stand-in for the Unity engine's rendering types: Color, Camera (orthographic projection computed from its
// transform, orthographicSize and the screen's aspect), Renderer, SpriteRenderer, MeshRenderer, Material
// (keeps the colours and offsets set on it), Sprite, Texture, Texture2D, Gizmos (draws nothing), LayerMask. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }

        // t is clamped to [0, 1].
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        // Equal when the components are within 1e-5 of each other, as in the engine.
        public static bool operator ==(Color a, Color b)
        {
            float dr = a.r - b.r;
            float dg = a.g - b.g;
            float db = a.b - b.b;
            float da = a.a - b.a;
            return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
        }

        public static bool operator !=(Color a, Color b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (!(other is Color))
            {
                return false;
            }
            Color c = (Color)other;
            return r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
        }

        public override int GetHashCode()
        {
            return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")";
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float depth;

        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        // Width over height of the screen.
        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // Viewport (0..1 across the view, z the distance in front of the camera) to world.
        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            float h = orthographicSize * 2f;
            Vector3 local = new Vector3((viewport.x - 0.5f) * h * aspect, (viewport.y - 0.5f) * h, viewport.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            float h = orthographicSize * 2f;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / (h * aspect) + 0.5f, local.y / h + 0.5f, local.z);
        }

        // Screen pixels (z the distance in front of the camera) to world.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        // Rays hit nothing here (see Physics), so the ray needs no origin or direction.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray();
        }
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        // The renderer's own material, made the first time it is asked for.
        public Material material
        {
            get
            {
                if (ownMaterial == null)
                {
                    ownMaterial = new Material();
                    ownMaterial.name = "Default-Material (Instance)";
                }
                return ownMaterial;
            }
            set { ownMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class MeshRenderer : Renderer
    {
        // The mesh's box in the object's own space (a primitive's; none otherwise).
        internal Vector3 meshCenter = Vector3.zero;
        internal Vector3 meshSize = Vector3.zero;

        // The world-space box around the mesh.
        public Bounds bounds
        {
            get { return Bounds.AroundLocalBox(transform, meshCenter, meshSize); }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        internal Material()
        {
        }

        // The "_Color" property.
        public Color color
        {
            get
            {
                Color c;
                return colors.TryGetValue("_Color", out c) ? c : Color.white;
            }
            set { colors["_Color"] = value; }
        }

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }

        // The "_MainTex" offset.
        public Vector2 mainTextureOffset
        {
            get
            {
                Vector2 v;
                return offsets.TryGetValue("_MainTex", out v) ? v : Vector2.zero;
            }
            set { offsets["_MainTex"] = value; }
        }

        public void SetTextureOffset(string propertyName, Vector2 value)
        {
            offsets[propertyName] = value;
        }

        // Nothing is drawn, so the scale is not kept.
        public void SetTextureScale(string propertyName, Vector2 value)
        {
        }
    }

    public class Sprite : Object
    {
        internal Sprite()
        {
        }

        // A sprite cut from the rect of the texture; there is nothing to draw here, so it keeps no pixels.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }

        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }

    public struct LayerMask
    {
    }
}
