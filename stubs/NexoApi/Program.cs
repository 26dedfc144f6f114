// Stand-in for the local nexo API service (NexoApi.exe) that connector V2 starts beside the
// program: a console program answering the connector's REST calls from its own store.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace NexoApi
{
    /// <summary>
    /// Listens on the address given as the first argument (default http://localhost:5123) and
    /// answers each call with JSON: 200 and the result, or 400 and {"Error": message} when the
    /// store refuses it.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var store = new NexoStore(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NexoApi.json"));
            var listener = new HttpListener();
            listener.Prefixes.Add((args.Length > 0 ? args[0] : "http://localhost:5123").TrimEnd('/') + "/");
            listener.Start();
            while (true)
            {
                var c = listener.GetContext();
                var path = c.Request.Url.AbsolutePath.Trim('/').Split(new[] { '/' }, 2);
                var body = new StreamReader(c.Request.InputStream).ReadToEnd();
                string answer;
                try
                {
                    var arg = path.Length > 1 ? Uri.UnescapeDataString(path[1]) : string.Empty;
                    answer = store.Handle(path[0], arg, c.Request.QueryString, body.Length > 0 ? JToken.Parse(body) : null).ToString(Formatting.None);
                }
                catch (Exception ex)
                {
                    answer = new JObject { ["Error"] = ex.Message }.ToString(Formatting.None);
                    c.Response.StatusCode = 400;
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                c.Response.ContentType = "application/json; charset=utf-8";
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
        }
    }
}
