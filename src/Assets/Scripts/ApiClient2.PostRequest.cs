/*
 * Builds a signed multipart POST for one API endpoint, sends it with Unity's WWW inside a
 * coroutine, and passes the parsed JSON reply to a callback. The form carries a server-time stamp,
 * a SHA1 signature and every public non-null field of the payload object. The signature covers the
 * stamp, the escaped endpoint path, the signing key and, optionally, the device id. The reply's
 * "/course" value decides the outcome: some substrings end the coroutine silently, "Message"
 * yields the fixed string "ResText", and any other value passes the whole parsed node.
 */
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
        // The stamp is kept in the shared TimeStamp member and is the same value hashed into the
        // signature below, so both must come from this one read.
        TimeStamp = GetServerTime(false) + string.Empty;
        form.AddField("DoClear", TimeStamp);
        string escapedPath = Uri.EscapeDataString(endpoint);
        // With the extra field, the device id is both sent as a form field and appended to the
        // hash input, so the server has to use that same id to check the signature.
        if (hasExtraField)
        {
            form.AddField("deviceid", DeviceId);
            Debug.Log("nlp/nlp_wordpos" + DeviceId);
            this.Signature = ComputeSha1Hash(TimeStamp + escapedPath + SigningKey + DeviceId);
        }
        else
        {
            this.Signature = Sha1Joined(TimeStamp + escapedPath + SigningKey);
        }

        Debug.Log(Signature + TimeStamp + escapedPath + "UIHome_Run" + "UIHome_User");

        form.AddField(" ", Signature);
        if (payload != null)
        {
            // Reflection sends each public field under its own name: null fields are skipped, byte
            // arrays go as file parts named by fileName, and anything else is sent as its ToString
            // text.
            System.Type payloadType = payload.GetType();

            FieldInfo[] fields = payloadType.GetFields();
            foreach (FieldInfo field in fields)
            {
                if (field.FieldType == typeof(byte[]) && field.GetValue(payload) != null)
                {
                    byte[] bytes = (byte[])field.GetValue(payload);
                    Debug.Log(field.Name + " " + bytes.Length);
                    form.AddBinaryData(field.Name, bytes, fileName, "servonum");//二进制数据
                }
                else if (field.GetValue(payload) != null)
                {
                    Debug.Log(field.Name + "动作文件：" + field.GetValue(payload).ToString());
                    form.AddField(field.Name, field.GetValue(payload).ToString());
                }
            }
        }

        #endregion

        Dictionary<string, string> headers = form.headers;

        #region POST请求过程
        //WWW类，请求网页，返回网页源代码，源代码保存在WWW.text中
        WWW request = new WWW(HostUrl + endpoint, form);
        Debug.Log(request.url);
        // Suspends the coroutine until the request finishes; a non-null error is only logged and
        // no callback runs.
        yield return request;

        if (request.error != null)
        {
            Debug.Log("ScanBluetooth" + request.url + "Toggle7" + request.error);
        }
        else if (request.isDone)
        {
            Debug.Log("Disable" + request.text);

            string text;

            // When CheckFormatThree accepts the raw bytes, the last five bytes are dropped before
            // decoding, so a 105-byte body decodes as its first 100 bytes.
            if (CheckFormatThree(request.bytes))
            {
                text = Encoding.UTF8.GetString(request.bytes, 0, request.bytes.Length - 5);
            }
            else
            {
                text = request.text;
            }
            JsonNode reply = JSON.Parse(text);
            if (reply != null)
            {
                string course = reply["/course"];

                // A null parse result or a null course value ends the coroutine without calling
                // onResult.
                if (course != null)
                {
                    if (course.IndexOf("GameManager") > -1)
                        yield break;
                    if (course.IndexOf("YOUR_APP_SECRET") > -1)
                        yield break;
                    if (course.IndexOf("...") > -1)
                        yield break;
                    if (course.IndexOf("Arm2") > -1)
                        yield break;
                    if (course.IndexOf("Arm3") > -1)
                        yield break;
                    if (course.IndexOf("\n") > -1)
                        yield break;
                    if (course.IndexOf("Toggle2") > -1)
                        yield break;
                    if (course.IndexOf("\nSHA1: ") > -1)
                        yield break;

                    if (course.IndexOf("Message") > -1)
                    {
                        if (onResult != null)
                        {
                            onResult("ResText");
                        }
                    }
                    else
                    {
                        if (course.IndexOf("json") > -1)
                            yield break;
                        if (course.IndexOf("...") > -1)
                            yield break;
                        if (course.IndexOf("移除客户端") > -1)
                            yield break;

                        if (onResult != null)
                        {
                            onResult(reply);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
