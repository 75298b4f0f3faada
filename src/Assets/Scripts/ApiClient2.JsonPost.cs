/*
 * Two coroutines fetch JSON from HostUrl: one posts a string as the form field "jsonstring", the
 * other gets the file an endpoint code names. Each yields until the request ends, trims extra
 * bytes when a byte check passes, parses the text with JsonNode.Parse and passes it to the
 * callback. On a request error they only log, and the callback is not called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;
using UnityEngine.Networking;
using System;

public partial class ApiClient2 : MonoBehaviour
{
    IEnumerator PostJson(string FieldValue, string Path, PayloadHandler Callback)
    {
        WWWForm Form = new WWWForm();
        Form.AddField("jsonstring", FieldValue);
        // Passing a form makes WWW send a POST instead of a GET.
        var Request = new WWW(HostUrl + Path, Form);
        UnityEngine.Debug.Log(Request.url);
        yield return Request;
        if (Request.error != null)
        {
            UnityEngine.Debug.Log("HTTP Post:" + Request.error);
        }
        else if (Request.isDone == true)
        {
            UnityEngine.Debug.Log("HTTP Post isDone:" + Request.text);
            string responseText;
            if (HasUtf8Bom(Request.bytes))
            {
                // Skips the first three bytes, so a 10-byte body decodes bytes 3 to 9.
                responseText = Encoding.UTF8.GetString(Request.bytes, 3, Request.bytes.Length-3);
            }
            else
            {
                responseText = Request.text;   
            }
            if (Callback != null)
            {
                Callback.Invoke(JsonNode.Parse(responseText));
            }
        }
    }

    IEnumerator LoadFile(Code Index, PayloadHandler Callback)
    {
        string FileName = ApiEndpoints.Endpoints[Index];
        var Request = new WWW(HostUrl + FileName);
        UnityEngine.Debug.Log(Request.url);
        yield return Request;
        if (Request.error != null)
        {
            UnityEngine.Debug.Log("Message Box click YES." + Request.url + "LoadFile Error:" + Request.error);
        }
        else if (Request.isDone == true)
        {
            UnityEngine.Debug.Log("Message" + Request.text);
            string responseText;
            if (CheckFormatOne(Request.bytes))
            {
                // Drops four leading and three trailing bytes, so a 20-byte body decodes bytes 4
                // to 16.
                responseText = Encoding.UTF8.GetString(Request.bytes, 4, Request.bytes.Length - 7);
            }
            else
            {
                responseText = Request.text;
            }
            if (Callback != null)
            {
                Callback.Invoke(JsonNode.Parse(responseText));
            }
        }
    }
}
