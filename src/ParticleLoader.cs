/*
 * Loads a particle asset by its Resources path, yielding null when nothing is there. ParseXml only
 * logs and parses the XML text it is given.
 */
using UnityEngine;
using System.Xml;

public class ParticleLoader
{
    public ParticleLoader()
    {

    }

    public Object LoadParticle(string particleName)
    {
        return Resources.Load(particleName) as Object;
    }

    void ParseXml(string xmlFile)
    {
        Debug.Log("[ParticleLoader] -> ParseXml -> " + xmlFile);
        XmlDocument rootXml = new XmlDocument();
        rootXml.LoadXml(xmlFile);
    }
}
