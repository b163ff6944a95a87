// Stand-in for the install-report server that AdroutTracking calls. The game reaches it as its HTTP proxy
// (http_proxy=http://localhost:<port>). A match request, GET .../app_match/<app id>/<advertising id>/<platform>/
// <language>, is answered with JSON holding a ContractId and a TransactionId made from the request; a request
// with a part missing gets 400, any other 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class AdroutServer
{
    public static void Main(string[] args)
    {
        TcpListener listener = Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
        Console.WriteLine("install-report server on http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves on the loopback port given (0 for any free one) until the listener is stopped.</summary>
    public static TcpListener Start(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() => Serve(listener)) { IsBackground = true }.Start();
        return listener;
    }

    static void Serve(TcpListener listener)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { return; }
            using (client)
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                string path = request.Length > 1 ? new Uri(new Uri("http://localhost/"), request[1]).AbsolutePath : "";
                (string status, string body) = Answer(path);
                Console.WriteLine("GET " + path + " -> " + status);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head);
                stream.Write(bytes);
            }
        }
    }

    public static (string status, string body) Answer(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        if (parts[0] != "app_match") return ("404 Not Found", "");
        if (parts.Length != 5 || parts.Any(string.IsNullOrEmpty)) return ("400 Bad Request", "");
        string made = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(path))).Substring(0, 16);
        return ("200 OK", JsonSerializer.Serialize(new { ContractId = "C-" + parts[1], TransactionId = "T-" + made }));
    }
}
