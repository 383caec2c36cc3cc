// Stand-in for UnityEngine.WWW: a real HTTP GET (or a file:// read) done in the background, yielded on by coroutines.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task m_Task;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private Texture2D m_Texture;
        /// <summary>
        /// This stub never reads it; Unity uses it as the priority of asset bundle decompression.
        /// </summary>
        public ThreadPriority threadPriority = ThreadPriority.Normal;

        public WWW(string url)
        {
            this.url = url;
            m_Task = Task.Run(() => Fetch(url));
        }

        public string url { get; private set; }

        private async Task Fetch(string address)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    m_Bytes = File.ReadAllBytes(new Uri(address).LocalPath);
                    return;
                }
                using (HttpResponseMessage response = await s_Client.GetAsync(address))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        // Frames run faster than the wall clock here, so each check gives the download up to one
        // fixed step (0.02 s) of real time, as a frame would in Unity.
        public bool isDone
        {
            get { return m_Task.Wait(20); }
        }

        public float progress
        {
            // Gives only 0 before the task finishes and 1 after it; Unity reports the fraction
            // downloaded so far.
            get { return m_Task.IsCompleted ? 1f : 0f; }
        }

        private void Wait()
        {
            m_Task.Wait();
        }

        public string error
        {
            get { Wait(); return m_Error; }
        }

        public byte[] bytes
        {
            get { Wait(); return m_Bytes; }
        }

        public string text
        {
            get { Wait(); return Encoding.UTF8.GetString(m_Bytes); }
        }

        public Texture2D texture
        {
            get
            {
                Wait();
                if (m_Texture == null)
                {
                    int width;
                    int height;
                    if (!ImageSize(m_Bytes, out width, out height))
                    {
                        // Data that is no picture comes out as Unity's small 8x8 question-mark texture.
                        width = 8;
                        height = 8;
                    }
                    m_Texture = new Texture2D(width, height);
                    string path = url.Split('?')[0];
                    m_Texture.name = path.Substring(path.LastIndexOf('/') + 1);
                }
                return m_Texture;
            }
        }

        // The size from a PNG's IHDR chunk or a JPEG's start-of-frame segment; the pixels stay blank.
        private static bool ImageSize(byte[] b, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = BigEndian(b, 16, 4);
                height = BigEndian(b, 20, 4);
                return true;
            }
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length && b[i] == 0xFF)
                {
                    int marker = b[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = BigEndian(b, i + 5, 2);
                        width = BigEndian(b, i + 7, 2);
                        return true;
                    }
                    i += 2 + BigEndian(b, i + 2, 2);
                }
            }
            return false;
        }

        private static int BigEndian(byte[] b, int at, int count)
        {
            int value = 0;
            for (int k = 0; k < count; k++)
            {
                value = (value << 8) | b[at + k];
            }
            return value;
        }

        public AudioClip audioClip
        {
            // Always null here, after waiting; Unity builds an AudioClip from the data.
            get { Wait(); return null; }
        }

        public AssetBundle assetBundle
        {
            // Always null here, after waiting; Unity loads an AssetBundle from the data.
            get { Wait(); return null; }
        }

        /// <summary>
        /// Does nothing here; Unity's Dispose stops the download.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
