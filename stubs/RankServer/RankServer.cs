// Stand-in for the game's rank server (not its code), on 127.0.0.1. Keeps in memory the last rank level that
// each device uploaded (POST /score: did, name, icon, score) and answers GET /rank with one leading character,
// then {"Ranks":[{"rank":"1","did":…,"name":…,"icon":…,"score":"32"},…]}, highest score first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class RankServer
{
    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "8090";
        Start("http://127.0.0.1:" + port + "/");
        Console.WriteLine("rank server on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(string prefix)
    {
        Dictionary<string, Dictionary<string, string>> scores = new Dictionary<string, Dictionary<string, string>>();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context, scores);
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context, Dictionary<string, Dictionary<string, string>> scores)
    {
        string reply = string.Empty;
        switch (context.Request.Url.AbsolutePath)
        {
            case "/score":
                var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                scores[form["did"] ?? string.Empty] = new Dictionary<string, string>
                {
                    { "did", form["did"] }, { "name", form["name"] }, { "icon", form["icon"] }, { "score", form["score"] },
                };
                break;
            case "/rank":
                var ranks = scores.Values.OrderByDescending(s => int.TryParse(s["score"], out int n) ? n : 0)
                    .Select((s, i) => new Dictionary<string, string>(s) { ["rank"] = (i + 1).ToString() });
                reply = "1" + JsonSerializer.Serialize(new { Ranks = ranks });
                break;
            default:
                context.Response.StatusCode = 404;
                break;
        }
        byte[] body = Encoding.UTF8.GetBytes(reply);
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
