// Stand-in for the downloader component: fetches a file: or http(s) address on its next Update, then raises OnRequestFinished.
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;

public class HttpRequest : MonoBehaviour {
    public enum RequestError { NONE, OTHER }

    Uri pending;
    float timeout;

    public byte[] p_fileData { get; private set; }
    public RequestError p_error { get; private set; }
    public string p_errorMessage { get; private set; }

    public event Action OnRequestFinished;

    public void SendRequest(string url, float timeoutSeconds) {
        pending = new Uri(url);
        timeout = timeoutSeconds;
    }

    void Update() {
        if (pending == null) return;
        Uri uri = pending;
        pending = null;
        try {
            if (uri.IsFile) {
                p_fileData = File.ReadAllBytes(uri.LocalPath);
            } else {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeout) }) {
                    p_fileData = client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
                }
            }
            p_error = RequestError.NONE;
            p_errorMessage = null;
        } catch (Exception e) {
            p_fileData = null;
            p_error = RequestError.OTHER;
            p_errorMessage = e.Message;
        }
        OnRequestFinished?.Invoke();
    }
}
