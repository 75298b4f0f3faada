// Stand-ins for the servers the app talks to, on 127.0.0.1 only:
//   backend PORT  - the robot backend (PHP endpoints of ApiEndpoints). devicelogin.php is the app's
//                   expiry check: this stand-in always refuses it.
//   ai PORT [--transcript TEXT] [--appkey KEY] - the AI service (speech output, speech recognition, text chat): Ai.cs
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
        if (args.Length < 2 || (args[0] != "backend" && args[0] != "ai"))
        {
            Console.Error.WriteLine("usage: Servers backend PORT | ai PORT [--transcript TEXT] [--appkey KEY]");
            return 2;
        }
        Ai.Setup(args);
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
                string reply = mode == "ai" ? Ai.Answer(path, form) : Backend.Answer(path, form);
                Console.WriteLine(context.Request.HttpMethod + " /" + path + " " + string.Join("&", form.Keys) + " -> " + (reply.Length > 200 ? reply.Substring(0, 200) + "..." : reply));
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
        if (path.StartsWith("data/"))
        {
            // a character's stroke data (the app's own Resources/data, copied beside the stand-in)
            string file = Path.Combine(AppContext.BaseDirectory, Uri.UnescapeDataString(path));
            return File.Exists(file) ? File.ReadAllText(file) : "{}";
        }
        // every other page (the *.php endpoints, test.php/test1.php, JSON posts) echoes the fields it was sent
        string reply = "{\"ReturnCode\":1,\"Message\":\"ok\",\"Data\":" + System.Text.Json.JsonSerializer.Serialize(form,
            new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }) + "}";
        // a request without fields (a download: GetEndpointJson, test.php) comes with a UTF-8 BOM, as PHP sends one; the app strips it
        return form.Count == 0 ? "\uFEFF" + reply : reply;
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
        MemoryStream raw = new MemoryStream();
        request.InputStream.CopyTo(raw);
        string type = request.ContentType ?? "";
        if (type.StartsWith("multipart/form-data"))
        {
            // byte[] fields come as files: their value here is "FILENAME (N bytes)"
            string parts = Encoding.Latin1.GetString(raw.ToArray());
            foreach (string part in parts.Split("--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"')))
            {
                int head = part.IndexOf("\r\n\r\n");
                if (head < 0) continue;
                var name = System.Text.RegularExpressions.Regex.Match(part.Substring(0, head), "name=\"([^\"]*)\"(; filename=\"([^\"]*)\")?");
                string content = part.Substring(head + 4, part.Length - head - 6);
                form[name.Groups[1].Value] = name.Groups[2].Success ? name.Groups[3].Value + " (" + content.Length + " bytes)" : Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(content));
            }
            return form;
        }
        string body = Encoding.UTF8.GetString(raw.ToArray());
        foreach (string pair in body.Split('&'))
        {
            int eq = pair.IndexOf('=');
            if (eq > 0) form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return form;
    }
}
