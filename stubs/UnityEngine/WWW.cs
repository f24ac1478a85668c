// Stands in for UnityEngine.WWW and WWWForm: downloads and form posts (version check, notices,
// feedback, the platform SDK's HTTP path, config bundles, portraits). It does real HTTP through
// HttpClient and reads file:// URLs; the request runs in the background and a coroutine can
// yield the WWW until isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient s_Http = new HttpClient();

        private readonly Task m_Task;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_Task = Task.Run(() => Fetch(form));
        }

        public string url { get; }

        public bool isDone
        {
            get { return m_Task.IsCompleted; }
        }

        // null when the request succeeded.
        public string error
        {
            get { return isDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? m_Bytes : new byte[0]; }
        }

        public int size
        {
            get { return bytes.Length; }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        // The downloaded plain bundle (a zip file), or null.
        public AssetBundle assetBundle
        {
            // Unity's WWW reads Unity's own AssetBundle format, but this stub opens the downloaded
            // bytes as a zip instead.
            get { return isDone && m_Error == null ? AssetBundle.FromZip(Path.GetFileName(url), m_Bytes) : null; }
        }

        private async Task Fetch(WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = url.Substring(7);
                    if (path.Length > 2 && path[0] == '/' && path[2] == ':')
                    {
                        path = path.Substring(1);
                    }
                    m_Bytes = File.ReadAllBytes(path);
                    return;
                }
                HttpResponseMessage response = form == null
                    ? await s_Http.GetAsync(url)
                    : await s_Http.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
                m_Bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                {
                    m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}
