/*
 * Keeps XML documents on disk as encrypted text through one shared SymmetricMethod instance.
 * Saving encrypts the document's InnerXml and writes it, while loading reads, decrypts and parses
 * it.
 */
using UnityEngine;
using DataCrypto;
using System.Xml;
using System.IO;


public class EncryptXMLDocument{

    static DataCrypto.SymmetricMethod code = new SymmetricMethod();
    public static void SaveToEncryptXML(XmlDocument doc,string strFile)
    {
        string strEncrypt = code.Encrypto(doc.InnerXml);
        File.WriteAllText(strFile, strEncrypt);
    }

    public static XmlDocument Load(string  strFile)
    {
        XmlDocument doc;
        string strEncrypt = File.ReadAllText(strFile);
        string strDecrypto = code.Decrypto(strEncrypt);
        doc = new XmlDocument();
        // An empty decrypted string yields an empty document instead of letting LoadXml throw.
        if(strDecrypto == string.Empty)
        {
            return doc;
        }
        // With no resolver, external DTDs and entities are not fetched while parsing.
        doc.XmlResolver = null;
        doc.LoadXml(strDecrypto);
       return doc;
    }
}
