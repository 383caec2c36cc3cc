/*
 * Loads a race track from a text file: the whole file is read into one string, which
 * RaceWorldReader then parses into the given world.
 */
using System.IO;

namespace RaceTrack
{
    /// <summary>
    /// 赛道文件格式读取器.
    /// </summary>
    public class RaceWorldFileReader
    {
        /// <summary>
        /// 初始化读取器实例.
        /// </summary>
        /// <param name="world">赛道世界.</param>
        /// <param name="dataFilePath">数据文件路径.</param>
        public RaceWorldFileReader(RaceWorld world, string dataFilePath)
        {
            this.world =world;
            this.dataFilePath = dataFilePath;
        }

        /// <summary>
        /// 读取.
        /// </summary>
        /// <returns>如果读取成功，返回<c>true</c> ,否则返回<c>false</c>.</returns>
        public bool Read()
        {
            // A null string means the file could not be read, which is reported as false without
            // touching the world.
            string str = ReadStringFromFile();
            if (str == null)
            {
                return false;
            }

            RaceWorldReader reader = new RaceWorldReader(world);
            return reader.Read(str);
        }

        private string ReadStringFromFile()
        {
            try
            {
                // Only IOException is caught, which covers a missing file or directory; other
                // exceptions, such as denied access, propagate to the caller.
                TextReader reader = new StreamReader(dataFilePath);
                string str = reader.ReadToEnd();
                reader.Close();
                return str;
            }
            catch (IOException)
            {
            }
            return null;
        }

        private RaceWorld world;
        private string dataFilePath;
    }
}
