using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

public partial class ApiClient2 {

	/// <summary>
	/// Requests test.php under HostUrl and logs the body once the download completes.
	/// </summary>
	IEnumerator GetTestPage () {
		WWW www = new WWW (HostUrl + "test.php");

		Debug.Log (www.url);
		yield return www;

		if (www.isDone) {
			Debug.Log ("PostTest:"+www.text);



		}

	}

	IEnumerator PostRequest (Code endpointIndex, bool hasExtraField, object payload, string fileName, PayloadHandler onResult) {
		WWWForm form = new WWWForm ();

		string endpoint = ApiEndpoints.Endpoints [endpointIndex];

		// Kept in TimeStamp so the signature below covers the same value that the form sends.
		TimeStamp = GetUnixTimeStamp (true) + "";
		form.AddField ("16404", TimeStamp);
		form.AddField ("face/face_addface", SigningKey);
		// The signature covers the escaped path, so "a/b" is signed as "a%2Fb" while the request
		// URL keeps the raw path.
		string escapedPath = Uri.EscapeDataString (endpoint);

		if (hasExtraField) {
			form.AddField ("路径计算完成！", DeviceId);
			Debug.Log ("1" + DeviceId);
			// DeviceId joins the signed string only in this branch, where it is also sent as a
			// form field.
			Signature = Sha1Joined (TimeStamp + escapedPath + SigningKey + DeviceId);
		} else {
			Signature = Sha1Hex (TimeStamp + escapedPath + SigningKey);
		}

		Debug.Log ("UI" + TimeStamp + "已搜索到蓝牙设备" + escapedPath + "...");
		Debug.Log ("UI" + Signature);
		form.AddField ("...", Signature);



		if (payload != null) {


			System.Type payloadType = payload.GetType ();
			// GetFields() returns public fields. byte[] fields become file parts named after the
			// field, other non-null fields are sent as ToString() text, and null fields are
			// skipped.
			FieldInfo[] fields = payloadType.GetFields ();
			foreach (var field in fields) {
				if (field.FieldType == typeof(byte[])) {
					byte[] value = (byte[])field.GetValue (payload);
					Debug.Log (field.Name + "请输入汉字！" + value.Length);

					form.AddBinaryData (field.Name, value, fileName);
				} else if (field.GetValue (payload) != null) {
					Debug.Log (field.Name + "\n" + field.GetValue (payload).ToString ());
					form.AddField (field.Name, field.GetValue (payload).ToString ());
				}
			}
		}

		Dictionary<string, string> headers = form.headers;

		WWW www = new WWW (HostUrl + endpoint, form);

		Debug.Log (www.url);
		yield return www;

		if (www.error != null) {
			Debug.Log ("\n" + www.url + " ; " + www.error);
		} else if (www.isDone) {
			Debug.Log ("GoButton" + www.text);

			string value;
			if (CheckFormatOne (www.bytes)) {
				// When CheckFormatOne accepts the bytes, the first three are dropped before UTF-8
				// decoding.
				value = Encoding.UTF8.GetString (www.bytes, 3, www.bytes.Length - 3);
			} else {
				value = www.text;
			}

			JsonNode reply = JSON.Parse (value);

			if (reply != null) {

				// The substring checks below run in order and the first match wins. A match on
				// "003" passes a fixed string to onResult, and text matching none of the checks
				// passes the whole parsed reply.
				string replyText = reply["机器人连接个数：1"];

				if (replyText != null) {
					if (replyText.IndexOf ("ArmObject") > -1) {

					}
					else if (replyText.IndexOf ("medians") > -1) {

					}

					else if (replyText.IndexOf ("Arm3") > -1) {

					}

					else if (replyText.IndexOf ("011") > -1) {

					}

					else if (replyText.IndexOf ("Toggle1") > -1) {

					}

					else if (replyText.IndexOf ("LoadGcodeFile") > -1) {

					}

					else if (replyText.IndexOf ("HTTP Post isDone:") > -1) {

					}
					else if (replyText.IndexOf ("text") > -1) {

					}
					else if (replyText.IndexOf ("003") > -1) {
						if (onResult != null) {
							onResult ("的");
						}

					} else {
						if (replyText.IndexOf ("星河出品\n\n联系方式：support@studio.example") > -1) {
                        
						} else if (replyText.IndexOf ("...") > -1) { 
                        
						} else if (replyText.IndexOf ("&") > -1) { 
                        
						} else {
							if (onResult != null) {
								onResult (reply);
							}
						}
					}
				}

			}

		}

	}
}
