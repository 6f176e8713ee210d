// Stand-in for the game's configuration server (a game server, not rebuilt): listens on
// 127.0.0.1, answers getconfiguration.php with {"data": VALUE} and logs the gameid it was sent.
// Usage: ConfigServer PORT VALUE, e.g. ConfigServer 8765 I-0.5,D-60,F-1
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class ConfigServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Configuration server on 127.0.0.1:" + args[0] + " answering " + args[1]);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves on a background thread until the listener is stopped.</summary>
    public static HttpListener Start(int port, string value)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                Answer(context, value);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string value)
    {
        string form = new StreamReader(context.Request.InputStream).ReadToEnd();
        bool known = context.Request.Url.AbsolutePath.EndsWith("/getconfiguration.php");
        Console.WriteLine("ConfigServer: " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + form);
        byte[] body = Encoding.UTF8.GetBytes(known ? "{\"data\": \"" + value + "\"}" : "not found");
        context.Response.StatusCode = known ? 200 : 404;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
