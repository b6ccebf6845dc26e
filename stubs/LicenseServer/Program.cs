// Stand-in for the licence server, the update feed and the web sites that MusicZen connects to
// (software.example, licensing.example, vendor-site.example, vendor.example, maker-site.example).
// It listens on port 80 on this machine; the hosts file points those names at 127.0.0.1.
// It never grants a licence: activate_license and check_license are always refused.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LicenseServer
{
    public static class Program
    {
        public static void Main()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://+:80/");
            listener.Start();
            Console.WriteLine("Licence server stand-in listening on port 80.");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string action = context.Request.QueryString["edd_action"];
                string contentType = "text/html";
                string body;
                if (action == "activate_license")
                {
                    body = "{\"success\":false,\"license\":\"invalid\",\"error\":\"missing\"}";
                    contentType = "application/json";
                }
                else if (action == "check_license")
                {
                    body = "{\"success\":false,\"license\":\"invalid\"}";
                    contentType = "application/json";
                }
                else if (context.Request.Url.AbsolutePath == "/hs/app_updates/updates.xml")
                {
                    body = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "updates.xml"));
                    contentType = "text/xml";
                }
                else
                {
                    body = "<html><body>MusicZen</body></html>";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
