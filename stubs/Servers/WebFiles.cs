// Stands in for the game's web services (version check, review switch, notices, resource lists,
// web pages): serves the files of stubs/www as a plain file server does, after any overlay folders
// given to it, and records what is posted to it (the feedback form).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public sealed class WebFiles
{
    private readonly HttpListener m_Listener = new HttpListener();
    private readonly string m_Root;
    private string[] m_Overlays;

    // Every POST received: its path and body.
    public readonly List<KeyValuePair<string, string>> Posted = new List<KeyValuePair<string, string>>();

    public WebFiles(string url, string root, string[] overlays)
    {
        m_Root = root;
        m_Overlays = overlays;
        m_Listener.Prefixes.Add(url);
        m_Listener.Start();
        StandIns.Print("web files on " + url + " from " + string.Join(", ", overlays) + " " + root);
        Task.Run(Listen);
    }

    public void Reset(string[] overlays)
    {
        m_Overlays = overlays;
        lock (Posted)
        {
            Posted.Clear();
        }
    }

    private async Task Listen()
    {
        while (true)
        {
            HttpListenerContext ctx = await m_Listener.GetContextAsync();
            string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
            if (ctx.Request.HttpMethod == "POST")
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                StandIns.Print("web <- POST /" + path + " " + body);
                lock (Posted)
                {
                    Posted.Add(new KeyValuePair<string, string>(path, body));
                }
                ctx.Response.Close();
                continue;
            }
            string file = null;
            foreach (string folder in m_Overlays)
            {
                file = file ?? Existing(folder, path);
            }
            file = file ?? Existing(m_Root, path);
            StandIns.Print("web <- GET /" + path + (file == null ? " (not found)" : ""));
            ctx.Response.StatusCode = file != null ? 200 : 404;
            byte[] bytes = file != null ? File.ReadAllBytes(file) : Array.Empty<byte>();
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    private static string Existing(string folder, string path)
    {
        string file = Path.GetFullPath(Path.Combine(folder, path));
        return file.StartsWith(Path.GetFullPath(folder)) && File.Exists(file) ? file : null;
    }
}
