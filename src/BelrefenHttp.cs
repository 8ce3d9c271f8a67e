/*
 * Adapts UnityWebRequest to the SDK's Http and HttpRequest types: MyHttp creates requests, Send is
 * yielded as a coroutine, and status, text and bytes are read afterwards.
 */
using System.Collections;
using BundleSolutionSDK;
using UnityEngine;
using UnityEngine.Networking;

class MyHttpRequest : HttpRequest {
    private UnityWebRequest web_;
    private bool range_;

    public MyHttpRequest(string url) {
        web_ = UnityWebRequest.Get(url);
    }

    public MyHttpRequest(string url, long offset, int length) {
        web_ = UnityWebRequest.Get(url);
        // The Range end is inclusive, so offset 100 and length 50 ask for bytes=100-149.
        web_.SetRequestHeader("Range", "bytes=" + offset + "-" + (offset + length - 1));
        range_ = true;
    }

    public bool IsError() {
        if (web_.isNetworkError)
            return true;
        // A ranged request counts as success only on 206 Partial Content, a plain one only on 200.
        return range_ ? web_.responseCode != 206 : web_.responseCode != 200;
    }

    public string ErrorMessage() {
        if (web_.isNetworkError)
            return web_.error;
        return web_.downloadHandler.text;
    }

    public IEnumerator Send() {
        yield return web_.SendWebRequest();
    }

    public string Text() {
        return web_.downloadHandler.text;
    }

    public byte[] Data() {
        return web_.downloadHandler.data;
    }
}

class MyHttp : Http {
    public HttpRequest Get(string url) {
        return new MyHttpRequest(url);
    }

    public HttpRequest Get(string url, long offset, int length) {
        return new MyHttpRequest(url, offset, length);
    }
}
