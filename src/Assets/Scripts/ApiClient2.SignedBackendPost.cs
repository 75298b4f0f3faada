/*
 * A hand-written iterator sends a signed multipart POST to a backend endpoint and reports the
 * parsed JSON reply through the OnResult callback. MoveNext has two steps: step 0 builds a WWWForm
 * with a timestamp and a SHA-1 signature, copies the public fields of Payload into it, starts the
 * WWW request and yields it as Current. Step 1 runs when the caller resumes and passes either
 * "error" or the parsed node to OnResult. The timestamp and signature are written onto Owner, so
 * that shared state holds the values of the most recent request.
 */
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

public partial class ApiClient2
{
    private sealed partial class PostRequestEnumerator
    {
        /// <summary>
        /// Returns true only once, after starting the request, so a coroutine runner waits on
        /// Current; it returns false when finished or when State is already -1.
        /// </summary>
        public bool MoveNext()
        {
            int state = State;
            // Clearing State before the switch means an exception or an unknown state leaves the
            // enumerator finished.
            State = -1;
            switch (state)
            {
                case 0:
                    Form = new WWWForm();
                    Endpoint = ApiEndpoints.Endpoints[EndpointIndex];
                    // The same timestamp string is both sent as a field and hashed below, so the
                    // server can rebuild the signature from the form.
                    Owner.TimeStamp = Owner.GetUnixTimeStamp(true) + "";
                    Form.AddField("timeStamp", Owner.TimeStamp);
                    // The hash uses the escaped path, so "a/b" is hashed as "a%2Fb", while the
                    // request URL below uses the raw Endpoint.
                    EscapedPath = Uri.EscapeDataString(Endpoint);

                    if (HasExtraField)
                    {
                        Form.AddField("usertoken", Owner.DeviceId);
                        Debug.Log("usertoken: ***");
                        // The concatenation order must match what the server recomputes; the
                        // device id joins the hash only when it is also sent as usertoken.
                        Owner.Signature = Owner.ComputeSha1Hash(Owner.TimeStamp + EscapedPath + Owner.SigningKey + Owner.DeviceId);
                    }
                    else
                    {
                        Owner.Signature = Owner.ComputeSha1Hash(Owner.TimeStamp + EscapedPath + Owner.SigningKey);
                    }

                    Debug.Log("timestamp:" + Owner.TimeStamp + "\nappkey:" + Owner.SigningKey + "\nSHA1: " + EscapedPath + " ; " + Owner.Signature);
                    Form.AddField("signature", Owner.Signature);

                    // GetFields returns only public fields; fields whose value is null are
                    // skipped, byte arrays become binary parts and everything else is sent as its
                    // ToString text.
                    if (Payload != null)
                    {
                        //获取Payload类型
                        Type payloadType = Payload.GetType();
                        //根据Payload类型，获取其所有变量
                        FieldInfo[] fields = payloadType.GetFields();
                        //循环变量数组
                        foreach (FieldInfo field in fields)
                        {
                            //如果变量类型为byte[],则为文件
                            if (field.FieldType == typeof(byte[]) && field.GetValue(Payload) != null)
                            {
                                byte[] fileBytes = (byte[])field.GetValue(Payload);
                                Debug.Log(field.Name + " Length:" + fileBytes.Length);
                                // Every byte[] field is sent with the same FileName.
                                Form.AddBinaryData(field.Name, fileBytes, FileName, "multipart/form-data");
                            }
                            //如果变量非byte[]
                            else
                            {
                                if (field.GetValue(Payload) != null)
                                {
                                    Debug.Log(field.Name + ";" + field.GetValue(Payload).ToString());
                                    Form.AddField(field.Name, field.GetValue(Payload).ToString());
                                }
                            }
                        }
                    }

                    // Captures the form's headers, such as its content type, for callers to read.
                    Headers = Form.headers;

                    // Creating a WWW with a form starts the POST at once.
                    Request = new WWW(Owner.HostUrl + Endpoint, Form);
                    Debug.Log(Request.url);
                    Current = Request;
                    // If Dispose ran first, State stays -1 and the next MoveNext returns false
                    // without reading the response.
                    if (!Disposed)
                    {
                        State = 1;
                    }
                    return true;

                case 1:
                    // When there is no error and the request is not done, no callback fires and
                    // the enumerator still finishes.
                    if (Request.error != null)
                    {
                        Debug.Log("HTTP Post Error:" + Request.url + " ; " + Request.error);
                        if (OnResult != null)
                        {
                            OnResult("error");
                        }
                    }
                    else if (Request.isDone)
                    {
                        Debug.Log("HTTP Post isDone:" + Request.text);
                        string responseText;
                        // A three-byte UTF-8 byte order mark is stripped so the parser sees the
                        // JSON text from its first character.
                        if (Owner.HasUtf8Bom(Request.bytes))
                        {
                            responseText = Encoding.UTF8.GetString(Request.bytes, 3, Request.bytes.Length - 3);
                        }
                        else
                        {
                            responseText = Request.text;
                        }

                        // When parsing yields null or the reply has no Message, OnResult is not
                        // called at all.
                        JsonNode result = JSON.Parse(responseText);
                        if (result != null)
                        {
                            string source = result["Message"];
                            if (source != null)
                            {
                                // Matching is by substring, so any Message containing "001"
                                // through "012" anywhere, including "1001", reports "error".
                                if (source.IndexOf("001") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("002") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("003") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("004") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("005") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("006") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("007") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("008") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("009") > -1)
                                {
                                    if (OnResult != null)
                                    {
                                        OnResult("error");
                                    }
                                }
                                else if (source.IndexOf("010") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("011") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else if (source.IndexOf("012") > -1)
                                {
                                    if (OnResult != null) OnResult("error");
                                }
                                else
                                {
                                    //任意业务操作
                                    if (OnResult != null)
                                    {
                                        // Any other Message passes the whole parsed node, so the
                                        // callback receives either the string "error" or a
                                        // JsonNode.
                                        OnResult(result);
                                    }
                                }
                            }
                        }
                    }
                    // Both outcomes end here and MoveNext returns false.
                    State = -1;
                    break;
            }
            return false;
        }

        public void Reset()
        {
            // The enumerator is single-use; its form and request are built only in step 0.
            throw new NotSupportedException();
        }

        private object CurrentResponse()
        {
            // After step 0 this is the WWW request the runner waits on.
            return Current;
        }

        public void Dispose()
        {
            // Ends enumeration, and prevents a pending first step from moving on to reading the
            // response.
            Disposed = true;
            State = -1;
        }
    }
}
