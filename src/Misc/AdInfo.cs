/*
 * Holds the ad fields that AdInfoReader fills from the server's XML reply: id, download link,
 * image link and slogan.
 */
namespace Misc
{
    public class AdInfo
    {
        public AdInfo()
        {
            
        }

        public string ID { get; set; }
        public string DownloadUrl { get; set; }
        public string ImageUrl { get; set; }

        /// <summary>
        /// 广告推荐语。
        /// </summary>
        public string Words { get; set; }
    }
}
