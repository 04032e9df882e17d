// Stand-in for the game's servers, on 127.0.0.1 only: GET serves the files of its folder (the
// mediation config), POST prints the form fields it got, answers 200 and appends them to posts.log
// in that folder (push-token registration). Port and folder are its arguments. Not the real servers.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;

public static class GameServer
{
    public static void Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: GameServer <port> <folder>");
            Environment.Exit(2);
        }
        Start(int.Parse(args[0]), args[1]);
        Thread.Sleep(Timeout.Infinite);
    }

    // A port on 127.0.0.1 that nothing listens on now.
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static HttpListener Start(int port, string folder)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Game server on http://127.0.0.1:" + port + "/ serving " + Path.GetFullPath(folder));
        Thread thread = new Thread(() => Serve(listener, folder));
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    private static void Serve(HttpListener listener, string folder)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            using (HttpListenerResponse response = context.Response)
            {
                if (context.Request.HttpMethod == "POST")
                {
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    NameValueCollection form = HttpUtility.ParseQueryString(body);
                    string line = context.Request.Url.AbsolutePath;
                    foreach (string key in form.AllKeys)
                        line += " " + key + "=" + form[key];
                    Console.WriteLine("POST " + line);
                    File.AppendAllText(Path.Combine(folder, "posts.log"), line + Environment.NewLine);
                    continue;
                }
                string path = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
                if (!File.Exists(path))
                {
                    response.StatusCode = 404;
                    continue;
                }
                byte[] content = File.ReadAllBytes(path);
                response.OutputStream.Write(content, 0, content.Length);
            }
        }
    }
}
