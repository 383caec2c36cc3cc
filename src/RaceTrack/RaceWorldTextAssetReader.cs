/*
 * Loads a text asset from Resources by name and parses its text into the given world with a new
 * RaceWorldReader.
 */
using UnityEngine;

namespace RaceTrack
{
    public class RaceWorldTextAssetReader
    {
        RaceWorld world;
        string assetName;

        public RaceWorldTextAssetReader(RaceWorld world, string assetName)
        {
            this.world = world;
            this.assetName = assetName;
        }

        /// <summary>
        /// Returns false when no TextAsset exists under that name; otherwise returns the reader's
        /// result.
        /// </summary>
        public bool Read()
        {
            object obj = Resources.Load(assetName);
            TextAsset text = (obj as TextAsset);
            string data = text != null ? text.ToString() : null;
            if (data == null)
                return false;
            RaceWorldReader reader = new RaceWorldReader(world);
            return (reader.Read(data));
        }
    }
}
