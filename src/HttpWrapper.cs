/*
 * Sends GET or POST requests with the legacy WWW class. A coroutine on this component waits for
 * each request, then calls the callback with true when there is no error and false otherwise,
 * passing the WWW so callers can read its text or error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpWrapper : MonoBehaviour
{
    public delegate void OnComplete(bool status,WWW www);
    public void GET(string url, OnComplete callBack)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www, callBack));
    }

    public void POST(string url, WWWForm post, OnComplete callBack)
    {
        WWW www = new WWW(url, post);
        StartCoroutine(WaitForRequest(www, callBack));
    }

    IEnumerator WaitForRequest(WWW www, OnComplete callBack)
    {
        // If this component is destroyed or its GameObject deactivated first, the coroutine stops
        // and the callback never runs.
        yield return www;
        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);
            callBack(true,www);
        }
        else
        {
            callBack(false,www);
            Debug.Log("WWW Error: " + www.error);
        }
    }

}
