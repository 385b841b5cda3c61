// Stand-in for the game's web server: the stats report and the feedback form, on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            HttpListenerRequest request = context.Request;
            string reply = null;
            if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/app/stat.php")
            {
                Console.WriteLine("stat " + request.Url.Query.TrimStart('?'));
                reply = "ok";
            }
            else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/app/abuse.php")
            {
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                var form = System.Web.HttpUtility.ParseQueryString(body);
                Console.WriteLine("abuse a=" + form["a"] + " v=" + form["v"] + " p=" + form["p"] + " h=" + form["h"] + " txt=" + form["txt"]);
                reply = string.IsNullOrEmpty(form["txt"]) ? "empty" : "ok";
            }
            else context.Response.StatusCode = 404;
            byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "not found");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
