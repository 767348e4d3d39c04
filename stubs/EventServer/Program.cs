// A replacement for the game's app-event web service: listens on 127.0.0.1 only,
// prints each event posted to /logevent (a urlencoded form), and answers OK.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

static class Program
{
    static int Main(string[] args)
    {
        int port = 5080;
        if (args.Length > 0 && !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: EventServer [PORT]");
            return 1;
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("listening on http://127.0.0.1:" + port + "/logevent");
        Console.Out.Flush();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            HttpListenerRequest request = context.Request;
            int status = 404;
            string reply = "Not Found";
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/logevent")
            {
                string body;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                List<string> fields = new List<string>();
                foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split('=', 2);
                    string field = WebUtility.UrlDecode(kv[0]) + "=" + (kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "");
                    if (kv[0] == "appevent") fields.Insert(0, field); // the event's name first
                    else fields.Add(field);
                }
                Console.WriteLine("event " + string.Join(" ", fields));
                Console.Out.Flush();
                status = 200;
                reply = "OK";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
