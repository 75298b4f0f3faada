using System.Collections;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

//这个是发送HTTP请求的管理控制，用HTTP协议与服务端通信的
public partial class ApiClient2
{
    //http协议通信的函数
    private IEnumerator PostRequest(Code endpointIndex, object payload, string fileName, PayloadHandler onResult, bool hasExtraField)
    {
        WWWForm form = new WWWForm();//表单
        string endpoint = ApiEndpoints.Endpoints[endpointIndex];

        #region 表单信息
        TimeStamp = GetServerTime(false) + string.Empty;
        form.AddField("DoClear", TimeStamp);
        string escapedPath = Uri.EscapeDataString(endpoint);
        if (hasExtraField)
        {
            form.AddField("deviceid", DeviceId);
            Debug.Log("nlp/nlp_wordpos" + DeviceId);
            this.Signature = ComputeSha1Hash(TimeStamp + escapedPath.ToString() + SigningKey + DeviceId);
        }
        else
        {
            this.Signature = Sha1Joined(TimeStamp + escapedPath + SigningKey);
        }

        Debug.Log(Signature + TimeStamp + escapedPath + "UIHome_Run" + "UIHome_User");

        form.AddField(" ", Signature);
        if (payload != null)
        {
            System.Type t = payload.GetType();

            FieldInfo[] fi = t.GetFields();
            foreach (FieldInfo f in fi)
            {
                if (f.FieldType == typeof(byte[]) && f.GetValue(payload) != null)
                {
                    byte[] bytes = (byte[])f.GetValue(payload);
                    Debug.Log(f.Name + " " + bytes.Length);
                    form.AddBinaryData(f.Name, bytes, fileName, "servonum");//二进制数据
                }
                else if (f.GetValue(payload) != null)
                {
                    Debug.Log(f.Name + "动作文件：" + f.GetValue(payload).ToString());
                    form.AddField(f.Name, f.GetValue(payload).ToString());
                }
            }
        }

        #endregion

        Dictionary<string, string> headers = form.headers;

        #region POST请求过程
        //WWW类，请求网页，返回网页源代码，源代码保存在WWW.text中
        WWW request = new WWW(HostUrl + endpoint, form);
        Debug.Log(request.url);
        yield return request;

        if (request.error != null)
        {
            Debug.Log("ScanBluetooth" + request.url + "Toggle7" + request.error);
        }
        else if (request.isDone)
        {
            Debug.Log("Disable" + request.text);

            string MSG = null;

            if (CheckFormatThree(request.bytes))
            {
                MSG = Encoding.UTF8.GetString(request.bytes, 0, request.bytes.Length - 5);
            }
            else
            {
                MSG = request.text;
            }
            JsonNode Node = JSON.Parse(MSG);
            if (Node != null)
            {
                string CMD = (string)Node["/course"];

                if (CMD != null)
                {
                    if (CMD.IndexOf("GameManager") > -1)
                        yield break;
                    if (CMD.IndexOf("YOUR_APP_SECRET") > -1)
                        yield break;
                    if (CMD.IndexOf("...") > -1)
                        yield break;
                    if (CMD.IndexOf("Arm2") > -1)
                        yield break;
                    if (CMD.IndexOf("Arm3") > -1)
                        yield break;
                    if (CMD.IndexOf("\n") > -1)
                        yield break;
                    if (CMD.IndexOf("Toggle2") > -1)
                        yield break;
                    if (CMD.IndexOf("\nSHA1: ") > -1)
                        yield break;

                    if (CMD.IndexOf("Message") > -1)
                    {
                        if (onResult != null)
                        {
                            onResult((JsonNode)"ResText");
                        }
                    }
                    else
                    {
                        if (CMD.IndexOf("json") > -1)
                            yield break;
                        if (CMD.IndexOf("...") > -1)
                            yield break;
                        if (CMD.IndexOf("移除客户端") > -1)
                            yield break;

                        if (onResult != null)
                        {
                            onResult(Node);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
