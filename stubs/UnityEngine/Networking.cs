// Stand-in for Unity's web request, handed on to .NET's HttpClient: the request is really sent.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        private static readonly HttpClient client = new HttpClient();
        private HttpRequestMessage request;

        public bool isNetworkError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { request = new HttpRequestMessage(HttpMethod.Get, uri) };
        }

        public void SetRequestHeader(string name, string value)
        {
            request.Headers.TryAddWithoutValidation(name, value);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Sent here and now, so the operation handed back is already done.
            try
            {
                using (HttpResponseMessage response = client.Send(request))
                {
                    responseCode = (long)response.StatusCode;
                    downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
                }
            }
            catch (Exception e)
            {
                // Only a thrown exception counts as an error here: a 404 or 500 leaves error null
                // and isNetworkError false, whereas Unity also fills error for an HTTP error
                // status.
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }
    }

    public class UnityWebRequestAsyncOperation
    {
        public bool isDone => true;
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }
}
