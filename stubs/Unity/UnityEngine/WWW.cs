// Stand-in for the Unity engine's WWW and WWWForm: real HTTP with HttpClient in the background
// (GET, or POST with form fields and binary data); a coroutine that yields a WWW resumes when it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
        internal readonly List<string> fileNames = new List<string>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            files.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
            fileNames.Add(fileName);
        }

        internal HttpContent Content()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            MultipartFormDataContent m = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in fields) m.Add(new StringContent(f.Value ?? ""), f.Key);
            for (int i = 0; i < files.Count; i++) m.Add(new ByteArrayContent(files[i].Value ?? new byte[0]), files[i].Key, fileNames[i]);
            return m;
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string address;
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        Texture2D tex;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            address = url;
            Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://")) { data = File.ReadAllBytes(url.Substring(7)); return; }
                    HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form.Content());
                    data = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; }
                finally { done = true; }
            });
        }

        public bool isDone { get { return done; } }
        /// <summary>
        /// Only 0 or 1 here, whereas Unity's progress rises with the download.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string url { get { return address; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text
        {
            get
            {
                if (!done) return "";
                int bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, bom, data.Length - bom);
            }
        }
        public Texture2D texture
        {
            get
            {
                // Made once, so it stays empty if first read before the request is done; and
                // LoadImage here decodes nothing, so the texture stays a blank 2x2, unlike Unity,
                // which decodes the downloaded image.
                if (tex == null) { tex = new Texture2D(2, 2); if (done) tex.LoadImage(data); }
                return tex;
            }
        }
        public void Dispose() { }
    }
}
