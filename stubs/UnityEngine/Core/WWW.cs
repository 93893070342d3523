// Stand-in for UnityEngine (engine): WWW; offline unless EngineHost.UrlRedirects points the host at this machine.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool done;
        byte[] data = new byte[0];

        public WWW(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u) || !EngineHost.UrlRedirects.TryGetValue(u.Host, out string target))
            {
                error = "offline";
                done = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    var r = await http.GetAsync(target.TrimEnd('/') + u.PathAndQuery);
                    data = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }

        public string error { get; private set; }
        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                var b = bytes;
                // Unity decodes PNG and JPEG pixels here; this stub reads only a PNG's width and
                // height from its header bytes and gives an 8x8 texture for anything else, JPEG
                // included.
                bool png = error == null && b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                return png ? new Texture2D(Big(b, 16), Big(b, 20)) : new Texture2D(8, 8);
            }
        }
        static int Big(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
        /// <summary>
        /// Empty here, while Unity's Dispose aborts an unfinished request and frees its data.
        /// </summary>
        public void Dispose() { }
        public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8); }
    }
}
