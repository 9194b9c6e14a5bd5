// Stand-in for the Unity engine's WWW download (engine not available here): a real HTTP GET.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Downloads a URL with an HTTP GET started at construction. A coroutine yielding it waits until it
    /// is done; then text holds the body and error the failure (null when none).
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient m_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private volatile bool m_IsDone;
        private string m_Text = string.Empty;
        private string m_Error;

        public WWW(string i_Url)
        {
            Task.Run(() => download(i_Url));
        }

        private async Task download(string i_Url)
        {
            try
            {
                using (HttpResponseMessage response = await m_Client.GetAsync(i_Url))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    m_Text = Encoding.UTF8.GetString(body);
                    if (!response.IsSuccessStatusCode)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            finally
            {
                m_IsDone = true;
            }
        }

        /// <summary>The body as UTF-8 text (empty until done).</summary>
        public string text
        {
            get { return m_IsDone ? m_Text : string.Empty; }
        }

        /// <summary>Why the download failed (an exception's message or "404 Not Found"), or null.</summary>
        public string error
        {
            get { return m_IsDone ? m_Error : null; }
        }

        public override bool keepWaiting
        {
            get { return !m_IsDone; }
        }
    }
}
