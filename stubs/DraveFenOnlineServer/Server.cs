// Stand-in for the cloud service (DraveFenOnline) that the program logs on and uploads to; run on this machine:
//   mono DraveFenOnlineServer.exe <port> <folder>
// <folder>/users.txt holds one user a line: name<TAB>password<TAB>teamId=Team name[;teamId=Team name...]
// Uploads are stored as files in <folder>/uploads/<team>/<name>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

static class Server
{
    static readonly Dictionary<string, string> tokens = new Dictionary<string, string>();

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8086;
        string folder = args.Length > 1 ? args[1] : Directory.GetCurrentDirectory();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("listening on " + port);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            int status = 200;
            string answer = "";
            try { answer = Handle(context.Request, folder, ref status); }
            catch (Exception ex) { status = 500; answer = ex.Message; }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static string Handle(HttpListenerRequest request, string folder, ref int status)
    {
        string path = request.Url.AbsolutePath;
        if (path == "/api/ping") return "ok";
        if (path == "/api/login" && request.HttpMethod == "POST")
        {
            JObject login = JObject.Parse(new StreamReader(request.InputStream).ReadToEnd());
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "users.txt")))
            {
                string[] fields = line.Split('\t');
                if (fields.Length < 3 || fields[0] != (string)login["UserName"] || fields[1] != (string)login["PassWord"]) continue;
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = fields[0];
                var teams = fields[2].Split(';').Select(t => t.Split(new[] { '=' }, 2)).Select(t => new { Name = t[1], CustomerTeamUniqueId = int.Parse(t[0]) });
                return JsonConvert.SerializeObject(new { Token = token, Expires = DateTime.UtcNow.AddHours(1), myTeams = teams });
            }
            status = 401;
            return "Unknown user or wrong password.";
        }
        if (path == "/api/upload" && request.HttpMethod == "POST")
        {
            string auth = request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || !tokens.ContainsKey(auth.Substring(7))) { status = 401; return "Not logged on."; }
            string target = Path.Combine(folder, "uploads", int.Parse(request.QueryString["team"]).ToString());
            Directory.CreateDirectory(target);
            using (FileStream file = File.Create(Path.Combine(target, Path.GetFileName(request.QueryString["name"])))) request.InputStream.CopyTo(file);
            return "stored";
        }
        status = 404;
        return "Not found.";
    }
}
