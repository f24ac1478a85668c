using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

// Serves stubs/www on the loopback address that settings.json names for the web services
// (version check, review switch, notice, resource list), as `python3 -m http.server` does for a run.
internal static class LoopbackFiles
{
    private static HttpListener s_Listener;

    public static void Start()
    {
        if (s_Listener != null)
        {
            return;
        }
        string root = Path.GetFullPath(Path.Combine(UnityEngine.Resources.RootFolder, "../../../stubs/www"));
        s_Listener = new HttpListener();
        s_Listener.Prefixes.Add("http://127.0.0.1:18081/");
        try
        {
            s_Listener.Start();
        }
        catch (HttpListenerException)
        {
            return; // already served on this machine
        }
        Task.Run(() =>
        {
            while (s_Listener.IsListening)
            {
                HttpListenerContext ctx = s_Listener.GetContext();
                string file = Path.Combine(root, ctx.Request.Url.AbsolutePath.TrimStart('/'));
                byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : Array.Empty<byte>();
                ctx.Response.StatusCode = File.Exists(file) ? 200 : 404;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        });
    }
}
