/*
 * Runs MyHttp against a local HttpListener served on a task, sending each request by stepping its
 * Send enumerator to the end, as a coroutine runner would. The server records the last Range
 * header in a field, so a test can check what MyHttp sent. A ranged request answered with 200 and
 * a refused connection are both checked to be errors.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BundleSolutionSDK;
using Xunit;

/// <summary>
/// MyHttp as the bundle SDK calls it, against a server on 127.0.0.1: /ranged answers a Range with
/// 206 and those bytes, any other path the whole file with 200.
/// </summary>
public class HttpTests : IDisposable
{
    private static readonly byte[] file = Encoding.UTF8.GetBytes("0123456789abcdef");
    private readonly HttpListener server = new HttpListener();
    private readonly string url;
    private string range;

    public HttpTests()
    {
        // A port is picked by binding port 0 and freeing it again, so the listener gets a port
        // that was free a moment before.
        url = "http://127.0.0.1:" + FreePort() + "/";
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(Serve);
    }

    public void Dispose()
    {
        server.Close();
    }

    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private void Serve()
    {
        while (server.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = server.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            range = context.Request.Headers["Range"];
            byte[] body = file;
            if (range != null && context.Request.Url.AbsolutePath == "/ranged")
            {
                string[] bounds = range.Substring("bytes=".Length).Split('-');
                int first = int.Parse(bounds[0]);
                // A header "bytes=4-9" gives bounds 4 and 9, both inclusive, so the span has 9 - 4
                // + 1 = 6 bytes, "456789".
                body = file.AsSpan(first, int.Parse(bounds[1]) - first + 1).ToArray();
                context.Response.StatusCode = 206;
            }
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }

    private static HttpRequest Send(HttpRequest request)
    {
        IEnumerator send = request.Send();
        while (send.MoveNext())
        {
        }
        return request;
    }

    [Fact]
    public void GetAnswersTheWholeFile()
    {
        Http http = new MyHttp();
        HttpRequest request = Send(http.Get(url + "file"));

        Assert.False(request.IsError());
        Assert.Equal("0123456789abcdef", request.Text());
        Assert.Equal(file, request.Data());
    }

    [Fact]
    public void RangedGetSendsInclusiveRangeAndTakesThe206Bytes()
    {
        Http http = new MyHttp();
        HttpRequest request = Send(http.Get(url + "ranged", 4, 6));

        Assert.Equal("bytes=4-9", range);
        Assert.False(request.IsError());
        Assert.Equal("456789", request.Text());
    }

    [Fact]
    public void RangedGetAnswered200AndRefusedConnectionAreErrors()
    {
        Http http = new MyHttp();
        HttpRequest whole = Send(http.Get(url + "file", 4, 6));
        Assert.True(whole.IsError());
        // The /file path ignores the Range, so the whole file came back with 200, and the error
        // message carries that body.
        Assert.Equal("0123456789abcdef", whole.ErrorMessage());

        // FreePort gives a port that nothing listens on, so the connection is refused.
        HttpRequest refused = Send(http.Get("http://127.0.0.1:" + FreePort() + "/file"));
        Assert.True(refused.IsError());
        Assert.Contains("refused", refused.ErrorMessage());
    }
}
