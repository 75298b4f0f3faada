/*
 * Two nested enumerators run HTTP requests as coroutines. LoadFileEnumerator joins the owner's
 * HostUrl with the endpoint path looked up by Index and yields the WWW request. On the next step
 * it logs any error, or, once the download is done, parses the body as JSON and passes it to
 * Callback. PostRequestEnumerator holds the state for a POST request and routes its interface
 * members to CurrentResponse, Reset and Dispose.
 */
using System.Text;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
public partial class ApiClient2
{
	private sealed partial class LoadFileEnumerator : IEnumerator, IDisposable, IEnumerator<object>
	{
		internal Code Index;
		internal string FileName;
		internal WWW Request;
		internal PayloadHandler Callback;
		internal ApiClient2 Owner;
		internal object Current;
		internal bool Disposing;
		/// <summary>
		/// 0 means not started, 1 means the request has been yielded, and -1 means finished.
		/// </summary>
		internal int State;
		[DebuggerHidden]
		public void Dispose()
		{
			Disposing = true;
			State = -1;
		}
		[DebuggerHidden]
		public void Reset()
		{
			throw new NotSupportedException();
		}
		public bool MoveNext()
		{
			int num = State;
			// Setting State to -1 first means an unknown state, or an exception thrown later in
			// the step, leaves the enumerator finished.
			State = -1;
			switch (num)
			{
			case 0:
				FileName = ApiEndpoints.Endpoints[Index];
				Request = new WWW(string.Concat(Owner.HostUrl, FileName));
				Debug.Log(Request.url);
				Current = Request;
				// If Dispose ran, State stays -1, so the response is never handled.
				if (!Disposing)
				{
					State = 1;
				}
				return true;
			case 1:
				// On error the Callback is skipped entirely.
				if (Request.error != null)
				{
					Debug.Log("HTTP Get: " + Request.url + " ; " + Request.error);
				}
				else if (Request.isDone)
				{
					Debug.Log("HTTP Get isDone:" + Request.text);
					string str;
					if (Owner.HasUtf8Bom(Request.bytes))
					{
						// Skips the three BOM bytes, so a 10-byte body decodes bytes 3 through 9.
						str = Encoding.UTF8.GetString(Request.bytes, 3, Request.bytes.Length - 3);
					}
					else
					{
						str = Request.text;
					}
					if (Callback != null)
					{
						Callback(JsonNode.Parse(str));
					}
				}
				State = -1;
				break;
			}
			return false;
		}
		[DebuggerHidden]
		public LoadFileEnumerator()
		{
		}
		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return Current;
			}
		}
		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return Current;
			}
		}
	}
	///<summary>Fields, state and interface list of the hand-written state machine whose MoveNext is in ApiClient2.SignedBackendPost.cs.</summary>
	private sealed partial class PostRequestEnumerator : IEnumerator, IDisposable, IEnumerator<object>
	{
		internal Code EndpointIndex;
		internal bool HasExtraField;
		internal object Payload;
		internal string FileName;
		internal PayloadHandler OnResult;
		internal ApiClient2 Owner;
		internal int State;
		internal WWWForm Form;
		internal string Endpoint;
		internal string EscapedPath;
		internal Dictionary<string, string> Headers;
		internal WWW Request;
		internal object Current;
		internal bool Disposed;
		/// <summary>
		/// Both getters ignore the Current field and return CurrentResponse() instead.
		/// </summary>
		object IEnumerator.Current { get { return CurrentResponse(); } }
		object IEnumerator<object>.Current { get { return CurrentResponse(); } }
		void IEnumerator.Reset() { Reset(); }
		void IDisposable.Dispose() { Dispose(); }
	}
}
