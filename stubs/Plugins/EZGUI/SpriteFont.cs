// Stand-in for EZ GUI / SpriteManager 2's font classes (FontStore, SpriteFont, SpriteChar): reads a BMFont text definition (the
// TextAsset EZ GUI fonts are made from) and gives each glyph's UV rectangle in the font texture and its vertical offset.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SpriteChar
{
    // The glyph's rectangle in the texture, in UV units (origin bottom left).
    public Rect UVs;
    // The glyph's offset from the top of the line in pixels, up positive (BMFont's yoffset, which runs down, negated).
    public float yOffset;
}

public class SpriteFont
{
    private Dictionary<char, SpriteChar> m_Chars = new Dictionary<char, SpriteChar>();

    public SpriteFont(TextAsset definition)
    {
        float texWidth = 1f;
        float texHeight = 1f;
        foreach (string line in definition.text.Split('\n'))
        {
            string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            Dictionary<string, float> values = new Dictionary<string, float>();
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                float v;
                if (eq > 0 && float.TryParse(parts[i].Substring(eq + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                {
                    values[parts[i].Substring(0, eq)] = v;
                }
            }
            if (parts[0] == "common")
            {
                texWidth = values["scaleW"];
                texHeight = values["scaleH"];
            }
            else if (parts[0] == "char")
            {
                SpriteChar c = new SpriteChar();
                c.UVs = new Rect(values["x"] / texWidth, 1f - (values["y"] + values["height"]) / texHeight,
                    values["width"] / texWidth, values["height"] / texHeight);
                c.yOffset = -values["yoffset"];
                m_Chars[(char)(int)values["id"]] = c;
            }
        }
    }

    // A character the font does not hold gives null.
    public SpriteChar GetSpriteChar(char ch)
    {
        SpriteChar c;
        m_Chars.TryGetValue(ch, out c);
        return c;
    }
}

public static class FontStore
{
    private static Dictionary<TextAsset, SpriteFont> s_Fonts = new Dictionary<TextAsset, SpriteFont>();

    public static SpriteFont GetFont(TextAsset definition)
    {
        if (definition == null)
        {
            return null;
        }
        SpriteFont font;
        if (!s_Fonts.TryGetValue(definition, out font))
        {
            font = new SpriteFont(definition);
            s_Fonts[definition] = font;
        }
        return font;
    }
}
