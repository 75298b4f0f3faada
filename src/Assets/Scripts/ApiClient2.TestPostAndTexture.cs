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
    IEnumerator GetTest()
    {
        var obj = new MyObject();
        obj.username = "天下无敌";
        var json = JsonUtility.ToJson(obj);
        WWWForm form = new WWWForm();

        form.AddField("jsonstring", json);  //要传递给后台格式为键值对的数据，键值对可以自定义
        WWW w = new WWW(HostUrl + "test1.php", form);
        Debug.Log(w.url);
        yield return w;
        if (w.isDone)
        {
            Debug.Log("GetTest:" + w.text);
        }
    }

    public static IEnumerator LoadTexture(string url, TextureCallback onLoaded)
    {
        WWW w = new WWW(url);
        yield return w;
        if (w.error != null)
        {
            if (onLoaded != null)
            {
                onLoaded(null);
            }
        }
        else if (w.isDone)
        {
            Texture2D t = w.texture;
            if (onLoaded != null)
            {
                onLoaded(t);
            }
        }
    }
}
