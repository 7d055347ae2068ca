// Stand-in for UnityEngine rendering types: Camera (pinhole projection), Canvas, renderers, meshes, materials, sprites, fonts and text measuring as plain holders.
using UnityEngine;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.s_Objects)
                    if (!go.m_IsAsset && go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (var c in go.m_Components)
                            if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        float Focal => Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Focal / v.z;
            return new Vector3(Screen.width * 0.5f + v.x * f, Screen.height * 0.5f + v.y * f, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float f = position.z / Focal;
            var v = new Vector3((position.x - Screen.width * 0.5f) * f, (position.y - Screen.height * 0.5f) * f, position.z);
            return transform.position + transform.rotation * v;
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            return new Ray(o, o - transform.position);
        }
    }

    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Mesh : Object { }

    public class Material : Object { }

    public class Sprite : Object { }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            info = new CharacterInfo { advance = size / 2 };
            return true;
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }

    public class TextGenerator
    {
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            int longest = 0;
            foreach (var line in (str ?? "").Split('\n')) longest = Mathf.Max(longest, line.Length);
            return longest * settings.fontSize;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings) => (str ?? "").Split('\n').Length * settings.fontSize;
    }
}
