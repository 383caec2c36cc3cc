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

        public bool isDone
        {
            get { return m_Task.IsCompleted; }
        }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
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
                    m_Texture = new Texture2D(1, 1);
                    m_Texture.name = url;
                }
                return m_Texture;
            }
        }

        public AudioClip audioClip
        {
            get { Wait(); return null; }
        }

        public AssetBundle assetBundle
        {
            get { Wait(); return null; }
        }

        public void Dispose()
        {
        }
    }
}
