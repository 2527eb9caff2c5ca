// Stand-in for the channel-report stats server: the game's report URL is on the internet, so the
// standard HTTP_PROXY setting sends the request here, to 127.0.0.1, where each request is answered
// with Status (200 unless set) and each post is recorded as "<url asked for> <form body>" (Posts) and
// printed. Leaves out keeping the reports and every HTTP feature but one plain request per connection.
// Tests start it in-process: new StatsServer(0) takes a free port; set HTTP_PROXY=http://127.0.0.1:<Port>
// before the first request (.NET reads it once). A run: `dotnet run --project stubs/StatsServer [port]`
// (default 8787), then start the game with HTTP_PROXY=http://127.0.0.1:8787.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class StatsServer : IDisposable
{
    readonly TcpListener _listener;
    readonly List<string> _posts = new List<string>();

    public int Status = 200;
    public int Port { get; }
    public string[] Posts { get { lock (_posts) return _posts.ToArray(); } }

    public StatsServer(int port)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _ = Serve();
    }

    async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (await reader.ReadLineAsync()).Split(' ');
                int length = 0;
                for (string header; (header = await reader.ReadLineAsync()) != "";)
                {
                    if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    {
                        length = int.Parse(header.Substring(15));
                    }
                }
                var body = new char[length];
                for (int n = 0; n < length;)
                {
                    n += await reader.ReadAsync(body, n, length - n);
                }
                if (request[0] == "POST")
                {
                    string post = request[1] + " " + new string(body);
                    lock (_posts) _posts.Add(post);
                    Console.WriteLine("stats server: " + post);
                }
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 " + Status + (Status == 200 ? " OK" : " Error") + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            }
        }
    }

    public void Dispose()
    {
        _listener.Stop();
    }

    static void Main(string[] args)
    {
        using var server = new StatsServer(args.Length > 0 ? int.Parse(args[0]) : 8787);
        Console.WriteLine("stats server on 127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }
}
