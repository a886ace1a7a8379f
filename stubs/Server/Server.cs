// Stand-in for the upgrade service and the OSS bucket (neither can be had here), on 127.0.0.1.
// It serves one release folder: release.json (SoftCode and the new version's fields) and the zips beside it.
// Usage: StandInServer.exe RELEASE_FOLDER [PORT]   (PORT 8765 by default, as in src/App.config)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Zalnetor.Upgrader.StandIn
{
    public class Server
    {
        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();

        public Server(string folder, int port)
        {
            this.folder = Path.GetFullPath(folder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
        }

        static void Main(string[] args)
        {
            Server server = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 8765);
            Console.WriteLine("Serving " + server.folder + " on " + server.listener.Prefixes.First());
            server.Run();
        }

        public void Run()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + context.Request.RawUrl);
                try { Answer(context); }
                catch (Exception ex) { Console.WriteLine(ex); }
                context.Response.Close();
            }
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Answer(HttpListenerContext context)
        {
            string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            var query = context.Request.QueryString;
            JObject release = JObject.Parse(File.ReadAllText(Path.Combine(folder, "release.json")));
            FileInfo[] zips = new DirectoryInfo(folder).GetFiles("*.zip").OrderBy(f => f.Name).ToArray();
            string bucket = Path.GetFileName(folder);

            if (path[0] == "oss")
            {
                string file = Path.Combine(folder, Uri.UnescapeDataString(path.Last()));
                if (path.Length != 3 || path[1] != bucket || !File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                byte[] data = File.ReadAllBytes(file);
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                return;
            }

            JObject answer = new JObject();
            if (path[0] != "notify" && query["soft_code"] != (string)release["SoftCode"])
                answer["error"] = "软件代码【" + query["soft_code"] + "】不存在";
            else if (path[0] == "version")
            {
                answer = release;
                answer.Remove("SoftCode");
                answer["Upgrade_files"] = new JArray(zips.Select((f, i) => new JObject(
                    new JProperty("File_id", i + 1), new JProperty("key", f.Name),
                    new JProperty("name", Path.GetFileNameWithoutExtension(f.Name)), new JProperty("length", f.Length))));
            }
            else if (path[0] == "download_file")
            {
                int id = int.Parse(query["file_id"]);
                if (id < 1 || id > zips.Length)
                    answer["error"] = "文件【" + id + "】不存在";
                else
                {
                    answer["Endpoint"] = "http://" + context.Request.Url.Authority + "/oss";
                    answer["AccessKeyId"] = "stand-in";
                    answer["AccessKeySecret"] = "stand-in";
                    answer["SecurityToken"] = Guid.NewGuid().ToString("N");
                    answer["BucketName"] = bucket;
                }
            }

            byte[] body = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
