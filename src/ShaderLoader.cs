/*
 * Resolves rendering assets by name: shaders through Shader.Find, materials as new instances built
 * on a named shader, and textures from Resources.
 */
using UnityEngine;
using System.Xml;

public class ShaderLoader
{

    public ShaderLoader()
    {

    }

    public Object LoadShader(string shaderName)
    {
        Object mc = Shader.Find(shaderName);
        return mc;
    }

    public Object LoadMaterial(string materailName)
    {
        // The argument is looked up as a shader name, and each call builds a fresh Material on
        // that shader.
        Material mat = new Material(Shader.Find(materailName));
        return mat;
    }

    public Object LoadTexture(string textureName)
    {
        Object texObject = Resources.Load(textureName) as Object;
        return texObject;
    }

    void ParseXml(string xmlFile)
    {
        XmlDocument rootXml = new XmlDocument();
        rootXml.LoadXml(xmlFile);

        if (rootXml != null)
        {
        }
    }

}
