/*
 * Downloads one image with WWW as soon as it is constructed, running the request as a coroutine
 * started through AppThread. On success it keeps the texture and calls the loaded callback. On any
 * error it logs the url and error and calls the optional error callback. The request is disposed
 * after the callback returns.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 下载一张网络图片, 完成后回调
/// </summary>
public class ImageObject
{
    public string url;
    public Texture2D texture;
    public string error;

    private Action<ImageObject> _onLoaded;
    private Action<ImageObject> _onError;

    public ImageObject(string url, Action<ImageObject> onLoaded, Action<ImageObject> onError = null)
    {
        this.url = url;
        _onLoaded = onLoaded;
        _onError = onError;
        AppThread.AppStartCoroutine(load());
    }

    IEnumerator load()
    {
        WWW www = new WWW(url);
        yield return www;
        error = www.error;
        // A null or empty error counts as success, and the error field is kept either way for
        // callbacks to read.
        if (string.IsNullOrEmpty(error))
        {
            texture = www.texture;
            if (_onLoaded != null)
                _onLoaded(this);
        }
        else
        {
            Debuger.Log("ImageObject " + url + ": " + error);
            if (_onError != null)
                _onError(this);
        }
        www.Dispose();
    }
}
