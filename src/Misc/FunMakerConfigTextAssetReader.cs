/*
 * Loads a text asset by name through Resources and passes its text to FunMakerConfigReader, which
 * fills the given FunMakerConfig. Read returns false when the asset is missing or not a TextAsset;
 * otherwise it returns the parser's result.
 */
using UnityEngine;

namespace Misc
{
    public class FunMakerConfigTextAssetReader
    {
        public FunMakerConfigTextAssetReader(FunMakerConfig maker, string assetName)
        {
            this.maker = maker;
            this.assetName = assetName;
        }

        #region public interface

        public bool Read()
        {
            TextAsset textImage = Resources.Load(assetName) as TextAsset;
            string text = textImage != null ? textImage.ToString() : null;
            if (null == text)
                return false;
            var fmc_reader = new FunMakerConfigReader(maker);
            return fmc_reader.Read(text);
        }

        #endregion

        private FunMakerConfig maker;
        private string assetName;
    }
}
