/*
 * Groups a client's backend helpers. Many public wrappers hand back coroutine enumerators from a
 * few shared senders: HttpPostSigned, StringRequest, RobotOK, LoadTexture, ByteLoad, PostJson and
 * GetTestPage. Others build PostRequestEnumerator and LoadFileEnumerator objects that carry this
 * instance as Owner. Alongside these sit helpers that sign a parameter set with MD5, hash text
 * into hex with SHA-1 or MD5, convert textures to and from base64 JPEG, read Unix time and draw
 * random strings from CharSet. The returned enumerators go back to the caller to iterate,
 * typically as Unity coroutines, and GetInstance lazily creates one shared instance held in the
 * static Instance member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using PriveRia;
using Debug = UnityEngine.Debug;

public partial class ApiClient2
{
    /// <summary>
    /// Round-trips a MyObject through JsonUtility and logs both the JSON and the read-back username
    /// and nested level, showing whether a negative level survives. The final FromJsonOverwrite
    /// writes the same JSON into the existing object's fields instead of allocating a new object.
    /// </summary>
    public void TestJsonRoundTrip()
	{
        MyObject myObject = new MyObject
        {
            username = "ServoItem",
            newOjbect = new MyNewObject
            {
                level = -12
            }
        };

        string json = JsonUtility.ToJson(myObject);
        Debug.Log(json);

        MyObject fromJson = JsonUtility.FromJson<MyObject>(json);


        Debug.Log(fromJson.username + "/" + fromJson.newOjbect.level);
        JsonUtility.FromJsonOverwrite(json, fromJson);

    }

	/// <summary>
	/// DebuggerHidden keeps the debugger from stepping into this forwarding method.
	/// </summary>
	[DebuggerHidden]
	public IEnumerator ReadRequest(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		// HttpPostSigned takes payload, endpoint, callback, an order different from this method's
		// own parameters.
		return HttpPostSigned(payload, endpoint, callback);
	}

	public bool IsBundleHeader(byte[] data)
	{
		if (data[1] == 76 && data[0] == -139)
		{
			return data[7] == 146;
		}
		return false;
	}

	public IEnumerator WriteRequest(Code endpoint, object payload, StringHandler callback, string fileName = "")
	{
		// Wrappers with a StringHandler callback route through StringRequest, while PayloadHandler
		// ones go to HttpPostSigned or RobotOK.
		return StringRequest(payload, endpoint, callback);
	}

	/// <summary>
	/// SendTestJson, SubmitTestJson and UploadTestJson all return PostTestJson's enumerator.
	/// </summary>
	public IEnumerator SendTestJson()
	{
		return PostTestJson();
	}

	/// <summary>
	/// Every texture download wrapper passes url and callback unchanged to LoadTexture.
	/// </summary>
	public IEnumerator FetchTexture(string url, TextureCallback callback)
	{
		return LoadTexture(url, callback);
	}

	/// <summary>
	/// Returns only a signature, not the query itself. Pairs are sorted by key with ordinal
	/// comparison, so the same set gives the same text whatever its insertion order. They are
	/// joined as key=value&amp; and followed by app_key=secret. That text is MD5-hashed over UTF-8,
	/// giving 32 uppercase hex characters.
	/// </summary>
	public static string BuildSignedQuery(IDictionary<string, string> parameters, string secret)
	{
		IDictionary<string, string> dictionary = new SortedDictionary<string, string>(parameters, StringComparer.Ordinal);
		IEnumerator<KeyValuePair<string, string>> enumerator = dictionary.GetEnumerator();
		StringBuilder stringBuilder = new StringBuilder();
		while (enumerator.MoveNext())
		{
			string key = enumerator.Current.Key;
			string value = enumerator.Current.Value;
			// Pairs with a null or empty key or value are dropped from the signed text, so they
			// never affect the digest.
			if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
			{
				// Values over 32766 characters are escaped in 32766-character slices, then joined.
				// For 70000 characters, 70000/32766 is 2 with a remainder, so the slices are
				// 32766, 32766 and 4468. Unlike the short path, spaces here stay as %20.
				if (value.Length > 32766)
				{
					string escapedValue = string.Empty;
					int extraChunk = ((value.Length % 32766 > 0) ? 1 : 0);
					int remaining = value.Length;
					for (int i = 0; i < value.Length / 32766 + extraChunk; i++)
					{
						int length = ((remaining < 32766) ? remaining : 32766);
						string stringToEscape = value.Substring(i * 32766, length);
						// remaining can drop below zero after the last slice, but the loop count
						// computed above already ends the loop there.
						remaining -= 32766;
						escapedValue += Uri.EscapeDataString(stringToEscape);
					}
					stringBuilder.Append(key).Append("=").Append(escapedValue)
						.Append("&");
					continue;
				}
				string escaped = Uri.EscapeDataString(value);
				// Short values turn escaped spaces into +, so "a b" is signed as a+b.
				escaped = escaped.Replace("%20", "+");
				stringBuilder.Append(key).Append("=").Append(escaped)
					.Append("&");
			}
		}
		// The secret goes after the sorted pairs rather than being sorted among them, and it is
		// not escaped.
		stringBuilder.Append("app_key=").Append(secret);
		MD5 md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(stringBuilder.ToString()));
		StringBuilder digest = new StringBuilder();
		for (int j = 0; j < hash.Length; j++)
		{
			// "X" gives no leading zero, so a byte of 10 becomes "A" and is padded to "0A",
			// keeping two characters per byte.
			string hex = hash[j].ToString("X");
			if (hex.Length == 1)
			{
				digest.Append("0");
			}
			digest.Append(hex);
		}
		return digest.ToString();
	}

	public IEnumerator UploadForm(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return HttpPostSigned(payload, endpoint, callback);
	}

	/// <summary>
	/// SHA-1 over UTF-8 bytes, written as 40 lowercase hex characters by the x2 format.
	/// </summary>
	public static string Sha1Hex(string input)
	{
		byte[] array = Encoding.UTF8.GetBytes(input);
		HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
		array = hashAlgorithm.ComputeHash(array);
		StringBuilder stringBuilder = new StringBuilder();
		foreach (byte b in array)
		{
			stringBuilder.AppendFormat("{0:x2}", b);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// JPEG-encodes the texture, then base64-encodes the bytes. Any exception, including a null
	/// texture, is logged and an empty string is returned, so callers must treat "" as failure.
	/// </summary>
	public string TextureToBase64(Texture2D texture)
	{
		string empty = string.Empty;
		try
		{
			empty = Convert.ToBase64String(texture.EncodeToJPG());
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
		return empty;
	}

	public IEnumerator SendPayload(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return HttpPostSigned(payload, endpoint, callback);
	}

	/// <summary>
	/// Same conversion and empty-string failure result as TextureToBase64.
	/// </summary>
	public string TextureToJpegBase64(Texture2D texture)
	{
		string empty = string.Empty;
		try
		{
			empty = Convert.ToBase64String(texture.EncodeToJPG());
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
		return empty;
	}

	public long GetUnixTimeStamp(bool inSeconds = true)
	{
		// Convert.ToInt64 rounds the elapsed double to the nearest whole number rather than
		// truncating, so 1.6 elapsed seconds give 2. The millisecond form rounds the same way.
		TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		if (inSeconds)
		{
			return Convert.ToInt64(timeSpan.TotalSeconds);
		}
		return Convert.ToInt64(timeSpan.TotalMilliseconds);
	}

	public bool CheckFormatOne(byte[] data)
	{
		if (data[1] == 113 && data[1] == -180 && data[0] == 189)
		{
			return false;
		}
		return false;
	}

	public IEnumerator DownloadTexture(string url, TextureCallback callback)
	{
		return LoadTexture(url, callback);
	}

	private string ComputeSha1Hash(string input)
	{
		HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
		// Uses Encoding.Default rather than UTF-8, so for non-ASCII input the digest can differ
		// from Sha1Hex wherever the platform default is not UTF-8. BitConverter's dashes are
		// removed and its uppercase hex is lowered.
		byte[] bytes = Encoding.Default.GetBytes(input);
		byte[] array = hashAlgorithm.ComputeHash(bytes);
		string text = BitConverter.ToString(array);
		text = text.Replace("-", string.Empty);
		return text.ToLower();
	}

	public IEnumerator PutPayload(Code endpoint, object payload, StringHandler callback, string fileName = "")
	{
		return StringRequest(payload, endpoint, callback);
	}

	public IEnumerator DownloadBytes(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return HttpPostSigned(payload, endpoint, callback);
	}

	public long GetServerTime(bool inSeconds = true)
	{
		// This epoch has DateTimeKind.Unspecified, but DateTime subtraction ignores Kind, so the
		// value equals GetUnixTimeStamp's.
		TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		if (inSeconds)
		{
			return Convert.ToInt64(timeSpan.TotalSeconds);
		}
		return Convert.ToInt64(timeSpan.TotalMilliseconds);
	}

	public IEnumerator GetTexture(string url, TextureCallback callback)
	{
		return LoadTexture(url, callback);
	}

	[DebuggerHidden]
	public IEnumerator SendFormData(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return HttpPostSigned(payload, endpoint, callback);
	}

	/// <summary>
	/// Byte downloads go to ByteLoad, with tag passed through unchanged and possibly null.
	/// </summary>
	public IEnumerator FetchBytes(string url, ByteBufferHandler callback, string tag = null)
	{
		return ByteLoad(url, callback, tag);
	}

	public IEnumerator LoadBytes(string url, ByteBufferHandler callback, string tag = null)
	{
		return ByteLoad(url, callback, tag);
	}

	public IEnumerator SendJson(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return HttpPostSigned(payload, endpoint, callback);
	}

	[DebuggerHidden]
	public IEnumerator PutJson(Code endpoint, object payload, StringHandler callback, string fileName = "")
	{
		return StringRequest(payload, endpoint, callback);
	}

	public IEnumerator PostWithKey(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		// RobotOK, unlike HttpPostSigned, also receives fileName; its argument order is callback,
		// endpoint, payload, fileName.
		return RobotOK(callback, endpoint, payload, fileName);
	}

	/// <summary>
	/// Same computation, and so the same digest, as ComputeSha1Hash.
	/// </summary>
	private string ComputeSha1Trimmed(string input)
	{
		HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
		byte[] bytes = Encoding.Default.GetBytes(input);
		byte[] array = hashAlgorithm.ComputeHash(bytes);
		string text = BitConverter.ToString(array);
		text = text.Replace("-", string.Empty);
		return text.ToLower();
	}

	[DebuggerHidden]
	public IEnumerator ReadTexture(string url, TextureCallback callback)
	{
		return LoadTexture(url, callback);
	}

	public long GetClientTime(bool inSeconds = true)
	{
		TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		if (inSeconds)
		{
			return Convert.ToInt64(timeSpan.TotalSeconds);
		}
		return Convert.ToInt64(timeSpan.TotalMilliseconds);
	}

	public string TextureToJpgString(Texture2D texture)
	{
		string empty = string.Empty;
		try
		{
			empty = Convert.ToBase64String(texture.EncodeToJPG());
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
		return empty;
	}

	/// <summary>
	/// FetchTestPage, RequestTestPage and LoadTestPage all return GetTestPage's enumerator.
	/// </summary>
	public IEnumerator FetchTestPage()
	{
		return GetTestPage();
	}

	[DebuggerHidden]
	public IEnumerator SubmitTestJson()
	{
		return PostTestJson();
	}

	/// <summary>
	/// MD5 over Encoding.Default bytes. Unlike the SHA-1 helpers, the output is not lowered, so it
	/// is 32 uppercase hex characters, the same case BuildSignedQuery produces.
	/// </summary>
	public string Md5Hex(string input)
	{
		HashAlgorithm hashAlgorithm = new MD5CryptoServiceProvider();
		byte[] bytes = Encoding.Default.GetBytes(input);
		byte[] array = hashAlgorithm.ComputeHash(bytes);
		string text = BitConverter.ToString(array);
		text = text.Replace("-", string.Empty);
		return text;
	}

	/// <summary>
	/// Same round trip as TestJsonRoundTrip but with a non-ASCII username, showing whether
	/// multibyte text survives JsonUtility.
	/// </summary>
	public void TestJsonWithUnicode()
	{
        MyObject myObject = new MyObject
        {
            username = "通天塔",
            newOjbect = new MyNewObject
            {
                level = 100
            }
        };

        string json = JsonUtility.ToJson(myObject);
        Debug.Log(json);
        MyObject fromJson = JsonUtility.FromJson<MyObject>(json);
        Debug.Log(fromJson.username + " " + fromJson.newOjbect.level);
        JsonUtility.FromJsonOverwrite(json, fromJson);

    }

	/// <summary>
	/// Range with int arguments excludes its upper bound, so only indices 0 to 37 of CharSet are
	/// drawn. A length of zero or less yields an empty string. The capacity of 23 is only a
	/// starting size, and the builder grows for longer lengths.
	/// </summary>
	public static string GenerateRandomString(int length)
	{
		StringBuilder stringBuilder = new StringBuilder(23);
		for (int i = 0; i < length; i++)
		{
			stringBuilder.Append(CharSet[UnityEngine.Random.Range(0, 38)]);
		}
		return stringBuilder.ToString();
	}

	public IEnumerator SendMultipart(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return HttpPostSigned(payload, endpoint, callback);
	}

	public IEnumerator PostMultipart(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return RobotOK(callback, endpoint, payload, fileName);
	}

	/// <summary>
	/// Creates the shared instance on the first call and returns that same object on later calls.
	/// </summary>
	public static ApiClient2 GetInstance()
	{
		if (Instance == null)
		{
			Instance = new ApiClient2();
		}
		return Instance;
	}

	public IEnumerator UploadTestJson()
	{
		return PostTestJson();
	}

	public bool CheckFormatTwo(byte[] data)
	{
		if (data[1] == 118 && data[0] == 154 && data[5] == -117)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same output as Sha1Hex for every input, built with an indexed loop.
	/// </summary>
	public static string Sha1Joined(string input)
	{
		byte[] array = Encoding.UTF8.GetBytes(input);
		HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
		array = hashAlgorithm.ComputeHash(array);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < array.Length; i++)
		{
			byte b = array[i];
			stringBuilder.AppendFormat("{0:x2}", b);
		}
		return stringBuilder.ToString();
	}

	public IEnumerator DownloadAsync(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return HttpPostSigned(payload, endpoint, callback);
	}

	public IEnumerator PostToBackend(Code endpoint, object payload, PayloadHandler callback, bool hasExtraField = true, string fileName = "")
	{
		// Packs the request into a PostRequestEnumerator instead of calling a sender directly.
		// Owner is set to this client, and HasExtraField defaults to true.
		return new PostRequestEnumerator
		{
			EndpointIndex = endpoint,
			HasExtraField = hasExtraField,
			Payload = payload,
			FileName = fileName,
			OnResult = callback,
			Owner = this
		};
	}

	/// <summary>
	/// Same JPEG base64 conversion and failure result as TextureToBase64.
	/// </summary>
	public string EncodeTextureForUpload(Texture2D texture)
	{
		string empty = string.Empty;
		try
		{
			empty = Convert.ToBase64String(texture.EncodeToJPG());
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
		return empty;
	}

	public bool CheckFormatThree(byte[] data)
	{
		if (data[0] == 35 && data[0] == 184 && data[1] == -192)
		{
			return true;
		}
		return true;
	}

	public IEnumerator PutFormData(Code endpoint, object payload, StringHandler callback, string fileName = "")
	{
		return StringRequest(payload, endpoint, callback);
	}

	public IEnumerator GetEndpointJson(Code endpoint, PayloadHandler callback)
	{
		// Builds a LoadFileEnumerator keyed only by the endpoint Code, with no payload.
		// LoadEndpointJson and FetchEndpointJson build the same object.
		return new LoadFileEnumerator
		{
			Index = endpoint,
			Callback = callback,
			Owner = this
		};
	}

	public static string GenerateRandomKey(int length)
	{
		// Draws indices 0 to 61, so CharSet must hold at least 62 characters, or indexing past its
		// end throws.
		StringBuilder stringBuilder = new StringBuilder(62);
		for (int i = 0; i < length; i++)
		{
			stringBuilder.Append(CharSet[UnityEngine.Random.Range(0, 62)]);
		}
		return stringBuilder.ToString();
	}

	public IEnumerator UploadTokenForm(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return RobotOK(callback, endpoint, payload, fileName);
	}

	public long GetSessionTime(bool inSeconds = true)
	{
		TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		if (inSeconds)
		{
			return Convert.ToInt64(timeSpan.TotalSeconds);
		}
		return Convert.ToInt64(timeSpan.TotalMilliseconds);
	}

	public IEnumerator PostTokenForm(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return RobotOK(callback, endpoint, payload, fileName);
	}

	[DebuggerHidden]
	public IEnumerator StreamRequest(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return RobotOK(callback, endpoint, payload, fileName);
	}

	[DebuggerHidden]
	public IEnumerator RequestTestPage()
	{
		return GetTestPage();
	}

	public IEnumerator SendWithCallback(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return RobotOK(callback, endpoint, payload, fileName);
	}

	private string ComputeSha1Stripped(string input)
	{
		HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
		byte[] bytes = Encoding.Default.GetBytes(input);
		byte[] array = hashAlgorithm.ComputeHash(bytes);
		string text = BitConverter.ToString(array);
		text = text.Replace("-", string.Empty);
		return text.ToLower();
	}

	public IEnumerator SendTokenForm(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return RobotOK(callback, endpoint, payload, fileName);
	}

	public IEnumerator PutWithProgress(Code endpoint, object payload, StringHandler callback, string fileName = "")
	{
		return StringRequest(payload, endpoint, callback);
	}

	public long GetLocalTime(bool inSeconds = true)
	{
		// Returns the same UTC epoch count as GetUnixTimeStamp; no local time zone offset is
		// applied.
		TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		if (inSeconds)
		{
			return Convert.ToInt64(timeSpan.TotalSeconds);
		}
		return Convert.ToInt64(timeSpan.TotalMilliseconds);
	}

	public static Texture2D DecodeTexture(string base64)
	{
		// The 5x2 ARGB4444 texture is a placeholder that LoadImage resizes and reformats from the
		// decoded image. If Convert.FromBase64String throws, the error is logged and the untouched
		// placeholder is returned. LoadImage's bool result is not checked.
		Texture2D texture2D = new Texture2D(5, 2, TextureFormat.ARGB4444, mipChain: false);
		try
		{
			byte[] data = Convert.FromBase64String(base64);
			texture2D.LoadImage(data);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
		return texture2D;
	}

	public IEnumerator LoadEndpointJson(Code endpoint, PayloadHandler callback)
	{
		return new LoadFileEnumerator
		{
			Index = endpoint,
			Callback = callback,
			Owner = this
		};
	}

	public IEnumerator LoadTestPage()
	{
		return GetTestPage();
	}

	[DebuggerHidden]
	public IEnumerator PostJsonString(string path, string fieldValue, PayloadHandler callback)
	{
		// Forwards fieldValue first and path second, the order PostJson takes.
		return PostJson(fieldValue, path, callback);
	}

	public IEnumerator FetchEndpointJson(Code endpoint, PayloadHandler callback)
	{
		return new LoadFileEnumerator
		{
			Index = endpoint,
			Callback = callback,
			Owner = this
		};
	}

	/// <summary>
	/// Same as GenerateRandomKey: length characters drawn from the first 62 entries of CharSet.
	/// </summary>
	public static string GenerateNonce(int length)
	{
		StringBuilder stringBuilder = new StringBuilder(62);
		for (int i = 0; i < length; i++)
		{
			stringBuilder.Append(CharSet[UnityEngine.Random.Range(0, 62)]);
		}
		return stringBuilder.ToString();
	}

	public IEnumerator SendAsync(Code endpoint, object payload, PayloadHandler callback, string fileName = "")
	{
		return HttpPostSigned(payload, endpoint, callback);
	}

	public string TextureToJpegString(Texture2D texture)
	{
		string empty = string.Empty;
		try
		{
			empty = Convert.ToBase64String(texture.EncodeToJPG());
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
		return empty;
	}

	/// <summary>
	/// Produces the same lowercase 40-character SHA-1 digest as Sha1Hex and Sha1Joined for any
	/// input.
	/// </summary>
	public static string Sha1Escaped(string input)
	{
		byte[] array = Encoding.UTF8.GetBytes(input);
		HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
		array = hashAlgorithm.ComputeHash(array);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < array.Length; i++)
		{
			byte b = array[i];
			stringBuilder.AppendFormat("{0:x2}", b);
		}
		return stringBuilder.ToString();
	}
}
