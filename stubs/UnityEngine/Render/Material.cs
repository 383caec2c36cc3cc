// Stand-in for UnityEngine.Material and Shader: a material keeps its textures; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        // Shaders are not compiled here: every name finds a shader of that name.
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    public sealed class Material : Object
    {
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            name = shader == null ? "" : shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        // A blank placeholder material (missing art).
        private Material() : this((Shader)null)
        {
        }

        public Color color
        {
            // Setting color is dropped here, unlike Unity, where it sets the material's _Color
            // property.
            set { }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            m_Textures[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_Textures.TryGetValue(propertyName, out t) ? t : null;
        }

        /// <summary>
        /// SetColor, SetFloat and SetMatrix keep nothing in this stub, whereas Unity stores the
        /// value on the material.
        /// </summary>
        public void SetColor(string propertyName, Color color)
        {
        }

        public void SetFloat(string propertyName, float value)
        {
        }

        public void SetMatrix(string propertyName, Matrix4x4 matrix)
        {
        }
    }
}
