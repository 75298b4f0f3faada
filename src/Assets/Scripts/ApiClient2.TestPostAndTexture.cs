/*
 * Two coroutines. One posts a serialized object as a form field to a test script under HostUrl and
 * logs the reply. The other downloads an image from a URL and passes the texture, or null on
 * error, to a callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Networking;


using UnityEngine.SceneManagement;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using PriveRia;
using System.Runtime.CompilerServices;

public partial class ApiClient2
{
    IEnumerator PostTestJson()
    {
        var obj = new MyObject();
        obj.username = "天下无敌";
        var json = JsonUtility.ToJson(obj);
        WWWForm form = new WWWForm();

        form.AddField("jsonstring", json);  //要传递给后台格式为键值对的数据，键值对可以自定义
        WWW request = new WWW(HostUrl + "test1.php", form);
        Debug.Log(request.url);
        // Execution pauses here until the download finishes.
        yield return request;
        if (request.isDone)
        {
            Debug.Log("GetTest:" + request.text);
        }
    }

    public static IEnumerator LoadTexture(string url, TextureCallback onLoaded)
    {
        WWW request = new WWW(url);
        yield return request;
        // Callers must accept null, because any download error reports null instead of a texture.
        if (request.error != null)
        {
            // A null callback is allowed; the texture is then discarded.
            if (onLoaded != null)
            {
                onLoaded(null);
            }
        }
        else if (request.isDone)
        {
            Texture2D texture = request.texture;
            if (onLoaded != null)
            {
                onLoaded(texture);
            }
        }
    }
}
