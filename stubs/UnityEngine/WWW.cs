// Stand-in for Unity's WWW: a real HTTP GET; the machine's proxy setting (HttpClient.DefaultProxy) decides where it goes.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        readonly byte[] bytes = new byte[0];

        public string error { get; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            try
            {
                // This stub blocks here until a reply or the ten-second timeout; Unity's WWW
                // returns at once and downloads in the background.
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                LoadImageIntoTexture(t);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
    }
}
