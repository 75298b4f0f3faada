// Stand-ins for the servers the app talks to, on 127.0.0.1 only:
//   backend PORT  - the robot backend (PHP endpoints of ApiEndpoints). devicelogin.php is the app's
//                   expiry check: this stand-in always refuses it.
// Usage: dotnet run --project stubs/Servers -- backend 8090
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

public static class StandInServers
{
    public static int Main(string[] args)
    {
        if (args.Length < 2 || args[0] != "backend")
        {
            Console.Error.WriteLine("usage: Servers backend PORT");
            return 2;
        }
        Start(args[0], int.Parse(args[1]));
        Console.WriteLine(args[0] + " stand-in listening on http://127.0.0.1:" + args[1] + "/");
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        return 0;
    }

    // Serves on a background thread until the listener is stopped.
    public static HttpListener Start(string mode, int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new System.Threading.Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                Dictionary<string, string> form = Form.Read(context.Request);
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                string reply = Backend.Answer(path, form);
                Console.WriteLine(context.Request.HttpMethod + " /" + path + " " + string.Join("&", form.Keys) + " -> " + reply);
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }
}

public static class Backend
{
    public static string Answer(string path, Dictionary<string, string> form)
    {
        if (path == "devicelogin.php")
        {
            // the licence/expiry check: always refused
            return "{\"ReturnCode\":0,\"Message\":\"设备已过期\",\"Data\":{}}";
        }
        return "{\"ReturnCode\":404,\"Message\":\"unknown endpoint\",\"Data\":{}}";
    }
}

public static class Form
{
    public static Dictionary<string, string> Read(HttpListenerRequest request)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (string key in request.QueryString.AllKeys)
        {
            if (key != null) form[key] = request.QueryString[key];
        }
        if (!request.HasEntityBody) return form;
        string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        foreach (string pair in body.Split('&'))
        {
            int eq = pair.IndexOf('=');
            if (eq > 0) form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return form;
    }
}
