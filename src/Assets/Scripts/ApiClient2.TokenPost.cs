/*
 * Sends a form to a server endpoint as a Unity coroutine and passes the parsed JSON reply to a
 * callback. The form carries the device token plus the public fields of the given object. The
 * reply is decoded, trimmed and parsed, and the callback runs only when the reply has a Message
 * entry.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using UnityEngine;

public partial class ApiClient2
{

    IEnumerator RobotOK(PayloadHandler context, Code pk, object name, string fileName)
    {
        WWWForm form = new WWWForm();
        form.AddField("token", DeviceId);
        if (name != null)
        {
            Type itemType = name.GetType();
            //得到类中所有的成员。
            FieldInfo[] finfo = itemType.GetFields();
            foreach (var it in finfo)
            {
                // Byte array fields are sent as file parts named after the field, all using
                // fileName. Other fields are sent as text and are skipped when null.
                if (it.FieldType == typeof(byte[]))
                {
                    byte[] byteshop = (byte[])it.GetValue(name);
                    UnityEngine.Debug.Log(it.Name + " Length:" + byteshop.Length);
                    form.AddBinaryData(it.Name, byteshop, fileName, "multipart/form-data");
                }
                else
                {
                    if (it.GetValue(name) != null)
                    {
                        form.AddField(it.Name, it.GetValue(name).ToString());
                    }
                }
            }
        }

        string pzPath = ApiEndpoints.Endpoints[pk];

        // The URL is HostUrl followed by the path looked up for pk.
        UnityEngine.WWW www = new UnityEngine.WWW(this.HostUrl + pzPath, form);
        UnityEngine.Debug.Log(pzPath);
        yield return www;

        if (www.error != null)
        {
            UnityEngine.Debug.Log("HTTP Post发生错误:" + www.error);
            yield break;
        }
        if (www.isDone)
        {
            UnityEngine.Debug.Log("HTTP Post完成了:" + www.text);
            string back;
            // When IsBundleHeader matches, the last 8 bytes are left out of the decoded text.
            if (IsBundleHeader(www.bytes))
            {
                back = Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length - 8);
            }
            else
            {
                back = www.text;

            }
            // Line breaks, spaces and NUL characters at either end are removed before parsing.
            back = back.Trim(new char[] { '\r', '\n', ' ' ,'\0'});
            JsonNode backmodel = JSON.Parse(back);
            if (backmodel != null)
            {
                string Message = backmodel["Message"];
                if (Message != null && context!=null)
                {
                    context(backmodel);
                }
            }
        }
    }
}
