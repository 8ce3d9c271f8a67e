// Stand-in for the bundle SDK's HTTP interfaces, outside code that is not here: MyHttp and
// MyHttpRequest (src/BelrefenHttp.cs) implement them for the SDK.
using System.Collections;

namespace BundleSolutionSDK
{
    public interface Http
    {
        HttpRequest Get(string url);
        HttpRequest Get(string url, long offset, int length);
    }

    public interface HttpRequest
    {
        bool IsError();
        string ErrorMessage();
        IEnumerator Send();
        string Text();
        byte[] Data();
    }
}
