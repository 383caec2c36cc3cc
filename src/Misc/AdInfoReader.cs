/*
 * Parses the ad server's XML reply into the AdInfo passed to the constructor, writing fields into
 * that instance rather than creating a new one. ReadInteger and ReadFloat are parsing helpers that
 * report failure instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using System.Globalization;

namespace Misc
{
    public class AdInfoReader
    {
        public AdInfoReader(AdInfo info)
        {
            this.Info = info;
        }

        public AdInfo Info { get; set; }

        public bool Read(byte[] bytes)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver set, the document loads without fetching external entities or DTDs.
            xmlDocument.XmlResolver = null;
            MemoryStream stream = new MemoryStream(bytes);

            try
            {
                xmlDocument.Load(stream);
            }
            catch (XmlException e)
            {
                Debug.LogWarning("AdInfo parse error: " + e);
                return false;
            }

            XmlElement root = xmlDocument.DocumentElement;

            // An empty document or an unexpected root element name counts as failure, and Info is
            // left untouched.
            if (root == null || root.Name != "garvobex_ad")
            {
                return false;
            }

            AdInfo info = this.Info;

            // Only direct children of the root are read, and unknown elements are ignored. A
            // repeated element overwrites the earlier value. Fields the reply lacks keep whatever
            // value the instance already had.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "id")
                {
                    info.ID = node.InnerText;
                }
                else if (node.Name == "down_url")
                {
                    info.DownloadUrl = node.InnerText;
                }
                else if (node.Name == "pic_url")
                {
                    info.ImageUrl = node.InnerText;
                }
                else if (node.Name == "words")
                {
                    info.Words = node.InnerText;
                }
            }

            // Success needs both links, while id and words are optional. An empty element still
            // counts, because InnerText is an empty string, not null.
            return info.DownloadUrl != null && info.ImageUrl != null;
        }

        private static bool ReadInteger(XmlNode root, out int value)
        {
            try
            {
                // Parsed with the current culture, and any exception, including overflow, gives 0
                // and false.
                int v = int.Parse(root.InnerText);
                value = v;
            }
            catch (Exception)
            {
                value = 0;
                return false;
            }
            return true;
        }

        private static bool ReadFloat(XmlNode root, out float value)
        {
            try
            {
                // Uses the invariant culture, so "1.5" parses the same on every device locale.
                float v = float.Parse(root.InnerText, CultureInfo.InvariantCulture);
                value = v;
            }
            catch (Exception)
            {
                value = 0.0f;
                return false;
            }
            return true;
        }
    }
}
