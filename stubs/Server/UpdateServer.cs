// Stand-in for the game's update server (a web folder of bundles and lists): serves the files of a folder
// over HTTP on loopback. The query string is ignored; a missing file answers 404.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Server
{
    public class UpdateServer : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly string m_Folder;

        public UpdateServer(int port, string folder)
        {
            m_Folder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(folder)) + Path.DirectorySeparatorChar;
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_Listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await m_Listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string path = Path.GetFullPath(m_Folder + Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
                if (path.StartsWith(m_Folder, StringComparison.Ordinal) && File.Exists(path))
                {
                    byte[] data = File.ReadAllBytes(path);
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }
    }
}
