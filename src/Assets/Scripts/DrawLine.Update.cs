/*
 * Per-frame input turns mouse or touch positions over the "paper" layer into LineRenderer strokes
 * and, in hand-draw mode, moves runObj along the stroke. Separately, ReadActionPos converts queued
 * angle records into servo frame strings, SendAction drops consecutive duplicates into
 * commandQueue, and DoAction drains that queue by writing hex bytes to a Bluetooth LE
 * characteristic, rescheduling itself with Invoke. The Hanzi loaders check the text, clear or
 * begin drawing, play its pinyin and load stroke data only for single characters. These paths
 * share currentLine, pointCount, lineRenderers, drawState, lastPoint, commandQueue and
 * lastCommand.
 */
using UnityEngine;
using System.Threading;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class DrawLine : MonoBehaviour {

	void Update () {

		// v3 stays at the origin unless the ray hits paper, and z = 0 fails the z > 1.8 test
		// below, so a miss is handled like being outside the drawing area.
		Vector3 v3 = new Vector3(0, 0, 0);
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)
			|| Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Ended) {    
			int layerMask = LayerMask.GetMask ("paper");
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if ((Physics.Raycast(ray, out hit, 100, layerMask))) {
				// Projects the cursor to a point 1.5 units in front of the camera.
				v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.5f));
			}
		}

		// Flattening to y = 0 keeps every stroke on one plane, so the distance checks below ignore
		// height.
		v3.y = 0;

		// Drawing only happens with no message box or setup window open and the point inside x in
		// (-1, 1), z in (1.8, 3).
		if (PriveRia.UIManager.GetInstance().IsWindowsShow(WindowId.MessageBox) == false
			&& PriveRia.UIManager.GetInstance().IsWindowsShow(WindowId.Setup) == false
			&& v3.z > 1.8 && v3.z < 3 && v3.x > -1f && v3.x < 1f
		) {
			// Each press creates a new LineRenderer and adds it to lineRenderers, so the list
			// holds every stroke drawn.
			if (Input.GetMouseButtonDown(0)) {    
				//Create Line when click mouse 
				lineObject = Instantiate(target, target.transform.position, Quaternion.identity);
				currentLine = lineObject.GetComponent<LineRenderer>();  
				currentLine.SetColors(Color.red, Color.blue);
				currentLine.SetWidth(0.01f, 0.01f);
				pointCount = 0;
				lineRenderers.Add (currentLine);
			}

			if (Input.GetMouseButton(0) && currentLine) {  
				// Outside hand-draw mode, a point within 0.01 of any vertex on the line returns
				// from Update, which also skips the Escape check and UpdateRunObject for that
				// frame.
				if (drawMode != DrawMode.HandDraw) {
					// build the line only if current mouse position is different from last
					for (int i = 0; i < currentLine.positionCount; i++) {
						if (Vector3.Distance(currentLine.GetPosition(i), v3) < 0.01f) {
							return;
						}
					}
				}
				// The vertex count grows by one and the new point fills the last slot, e.g. the
				// third sample sets the count to 3 and writes index 2.
				pointCount++;
				//this function will set line position count, creating an empty position
				currentLine.SetVertexCount(pointCount);
				//this function will set line position based on the index given
				currentLine.SetPosition(pointCount - 1, v3);

				if (drawMode == DrawMode.HandDraw) {
					//Robot draw
					float lerpSpeed = 1 / Vector3.Distance (runObj.transform.position, v3);
					runObj.transform.position = Vector3.Lerp(runObj.transform.position, v3, Time.deltaTime*lerpSpeed);
					lastPoint=v3;
					drawState=3;
				}
			} else {

				//do not wirte
				if(drawMode == DrawMode.HandDraw && currentLine)
				{
					// When the button is released, runObj heads to a point 0.4 above the last
					// drawn point, and drawState becomes 4 instead of 3.
					Vector3 v31 = new Vector3(lastPoint.x,0.4f,lastPoint.z);
					drawState=4;
					float lerpSpeed = 1 / Vector3.Distance (runObj.transform.position, v31);
					runObj.transform.position = Vector3.Lerp(runObj.transform.position, v31, Time.deltaTime*lerpSpeed);
				}
			}
		} else {
			if(drawMode == DrawMode.HandDraw && currentLine)
			{
				Vector3 v31 = new Vector3(lastPoint.x,0.4f,lastPoint.z);
				drawState=4;
				// Outside the area it uses a fixed rate of deltaTime * 20 instead of the
				// distance-based speed.
				runObj.transform.position = Vector3.Lerp(runObj.transform.position, v31, Time.deltaTime*20f);
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
		UpdateRunObject ();
	}

	private void InitializeIdle()
	{
		// armKind picks armPosition; any other value, including 1, leaves it unchanged.
		if (armKind == 0) {
			armPosition = new Vector3 (973, 1794, 1801);
				
		} else if (armKind == 2) {

			armPosition = new Vector3 (1131, 560, 1700);

		} else if (armKind == 3) {

			armPosition = new Vector3 (966, 1549, 1239);
		}
		// ReadActionPos uses this UsbCom to build servo frames, and DoAction uses it to turn hex
		// into bytes.
		usbCom = GameObject.Find ("ik").GetComponent<UsbCom>();

		GameObject gameObject = GameObject.Find ("face/face_getgroupids");
		if (gameObject) {
			voiceManager = gameObject.GetComponent<VoiceManager> ();
		}
			
		// New strokes from Update are added to the list taken from LineDrawer here.
		lineRenderers = LineDrawer.GetInstance().GetLines();
		StartCoroutine (pinyinTable.StreamResourceTextC ("\n",null));

		StartCoroutine (strokeTable.StreamResourceTextC ("http://127.0.0.1/test1.php", OnNoOpMessage));

		InitializeBleIdle ();
		LoadLinePos ();
		debug.color = new Color (513f, 989f, 1679f, 1098f);
	}

	private void MessageBoxOK(GameObject caller)
	{
		Debug.Log ("Message Box click YES.");
		PriveRia.UIManager.GetInstance().CloseMessageBox (null);
		// Setting drawState to 1 and advancing lineIndex moves on to the next line.
		drawState = 1;
		lineIndex++;
	}

	private static void OnDialogCancelled(GameObject caller)
	{
		PriveRia.UIManager.GetInstance ().CloseMessageBox (null);
		Debug.Log ("config.txt");
	}

	private void HandleMessageCallback(string address, string message)
	{
		AppendDebugLog ("   ");
	}

	private void ReadActionPos()
	{
		// Drains the whole queue in one call, limiting each angle by arm kind; e.g. for armKind 1,
		// x = 350 becomes 10 + 90 = 100, while x = 100 becomes 190 and is capped at 135.
		while (angleQueue.Count > 0) {
			PositionRecord coordObj = angleQueue.Dequeue ();
			int coordAngel1 = (int)coordObj.Position.x;
			int coordAngel2 = (int)coordObj.Position.y;
			int coordAngel3 = (int)coordObj.Position.z;
			if (armKind == 1) {
				if (coordAngel1 > 180) {
					coordAngel1 = 360 - coordAngel1;
				}
				coordAngel1 += 90;
				if (coordAngel1 > 135) {
					coordAngel1 = 135;
				}

				if (coordAngel2 > 240) {
					coordAngel2 = 0;
				}

				if (coordAngel3 > 180) {
					coordAngel3 = 360 - coordAngel3;
				}
				if (coordAngel3 > 135) {
					coordAngel3 = 135;
				}
			} else if (armKind == 2) {
				if (coordAngel1 > 180) {
					coordAngel1 = 360 - coordAngel1;
				}
				coordAngel1 += 90;
				if (coordAngel1 > 135) {
					coordAngel1 = 135;
				}
				// For armKind 2, y above 190 becomes 1, then y is kept within [1, 120].
				if (coordAngel2 > 190) {
					coordAngel2 = 1;
				}
				if (coordAngel2 > 120) {
					coordAngel2 = 120;
				}
				if (coordAngel2 < 1) {
					coordAngel2 = 1;    
				}
				if (coordAngel3 < 60) {
					coordAngel3 = 60;
				}

			} else if (armKind == 3) {
				// For armKind 3, values above 240 become 0, and otherwise x is capped at 200 and z
				// at 135.
				if (coordAngel1 > 240) {
					coordAngel1 = 0;
				} else if (coordAngel1 > 200) {
					coordAngel1 = 200;
				}
					
				if (coordAngel2 > 240) {
					coordAngel2 = 0;
				}
				coordAngel2 += 90;

				if (coordAngel3 > 240) {
					coordAngel3 = 0;
				} else if (coordAngel3 > 135) {
					coordAngel3 = 135;
				}
			}

			NameRecord action = new NameRecord ();
			// Only the middle speed byte is set, from Delay cast to a byte.
			byte[] speedMap = new byte[3];
			speedMap [1] = (byte)coordObj.Delay;
			// State 3 sends only servos 2 and 3 unless armKind is 3; frames are joined with '&',
			// which DoAction splits.
			if (coordObj.State == 3) {
				action = new NameRecord ();
				if (armKind == 3) {
					action.Frames = usbCom.SendServo (1, coordAngel1, coordObj.Time,speedMap) + "&" +usbCom.SendServo (2, coordAngel2, coordObj.Time,speedMap) + "&" +usbCom.SendServo (3, coordAngel3, coordObj.Time,speedMap);
				} else {
					action.Frames = usbCom.SendServo (2, coordAngel2, coordObj.Time,speedMap) + "&" +usbCom.SendServo (3, coordAngel3, coordObj.Time,speedMap);
				}
				action.Delay = coordObj.Delay;
				action.State = coordObj.State;
				SendAction (action);
			} else {
				action = new NameRecord ();
				action.Frames = usbCom.SendServo (1, coordAngel1, coordObj.Time,speedMap) + "&" +usbCom.SendServo (2, coordAngel2, coordObj.Time,speedMap) + "&" +usbCom.SendServo (3, coordAngel3, coordObj.Time,speedMap);

				action.Delay = coordObj.Delay;
				action.State = coordObj.State;
				SendAction (action);
			}

		}

	}

	private void PrintInfo(string info)
	{
		debug.text += "JSON Parse: Too many closing brackets"+info+"currentActivity";
		if (statusText == null) {
			GameObject gameObject = GameObject.Find ("/Resources/");
			if (gameObject) {
				statusText = gameObject.GetComponent<Text> ();
			}
		}

		if(statusText)
		{
			statusText.text = info;
		}

	}
		
	/// <summary>
	/// Takes the first comma-separated field; the first toneTable row whose column 0 appears in it
	/// is replaced by column 1 with column 2 appended, otherwise "1" is appended. An empty lookup
	/// stays empty.
	/// </summary>
	string GetPhonetics()
	{
		string phonetics = pinyinTable.GetStringValueD(currentFile,"pinyin");
		if (phonetics != string.Empty) {
			string[] pinyinParms = phonetics.Split (new char[]{ ',' });
			phonetics = pinyinParms [0] + "1";
			for (int k = 0; k < toneTable.GetLength (0); k++) {
				if (pinyinParms [0].IndexOf (toneTable [k, 0]) > -1) {
					phonetics = pinyinParms [0].Replace ( toneTable [k, 0], toneTable [k, 1]);
					phonetics += toneTable [k, 2];
					break;
				}
			}
		}
		return phonetics.Replace('ü','v');
	}

	private void OnNextStrokeConfirmed(GameObject caller)
	{
		Debug.Log ("GameName");
		PriveRia.UIManager.GetInstance ().CloseMessageBox (null);
		drawState = 1;
		lineIndex++;
	}

	public void SetSharedDrawMode(int arg)
	{
		drawMode = (DrawMode)arg;
		// Level8 also begins drawing and switches to the shared line positions.
		if (drawMode == DrawMode.Level8) {
			BeginDrawing ();

			LoadSharedLinePos ();
		}
	}

	// Init
	public void InitializeBluetooth()
	{
		debug.text = string.Empty;
		// Initialize
		BluetoothLEHardwareInterface.Initialize(true, true, OnBluetoothInitialized, IgnoreStatusReport);
	}

	private void OnCharacteristicDiscovered(string address, string service, string characteristic)
	{
		AppendDebugText ("天下无敌");
		// With scanState 0, the found service and characteristic become the target for DoAction
		// writes and SubscribeCharacteristic.
		if (scanState == 0) {
			serviceUuid = service;
			characteristicUuid = characteristic;
		}
		if (autoRun) {
			AppendDebugText (serviceUuid + "Stop Advertising" + characteristicUuid);
			autoRun = true;
			Invoke ("registerplayer.php", 135f);
		}
	}

	public void LoadSharedLinePos()
	{
		LineDrawer.GetInstance ().LoadLinePositions (this);
		// lineRenderers now refers to the shared instance's lines rather than the main instance's.
		lineRenderers = LineDrawer.GetSharedInstance ().GetLines ();
	}

	private void TestPhoneticFiles()
	{
		Dictionary<string, Dictionary<string, string>> sections = pinyinTable.GetSectionTableA ();
		// Sets currentFile to each section key so GetPhonetics reads that entry.
		foreach (KeyValuePair<string, Dictionary<string, string>> section in sections) {
			currentFile = section.Key;
			voiceManager.testFile (currentFile, "pinyin/" + GetPhonetics () + ".mp3");
		}
	}

	private void DoAction()
	{
		// An empty queue cancels every pending Invoke on this behaviour, ending the
		// self-rescheduling loop.
		if (commandQueue.Count == 0) {
			CancelInvoke ();
			return;
		}

		NameRecord coord = commandQueue.Dequeue ();
		if (coord != null) {
			// Several '&'-joined frames are written one by one, with a 5 ms sleep on the calling
			// thread after each.
			string[] parms = coord.Frames.Split (new char[]{'&'});
			if (parms.Length > 1) {
				for (int k = 0; k < parms.Length; k++) {
					Debug.Log (parms [k]);
					byte[] datas = usbCom.HexToByte (parms [k]);
					BluetoothLEHardwareInterface.WriteCharacteristic (deviceAddress, serviceUuid, characteristicUuid, datas, datas.Length,false, null);
					System.Threading.Thread.Sleep (5);
				}
			} else {

				Debug.Log (coord);
				byte[] datas = usbCom.HexToByte (coord.Frames);

				BluetoothLEHardwareInterface.WriteCharacteristic (deviceAddress, serviceUuid, characteristicUuid, datas, datas.Length,false, null);
				System.Threading.Thread.Sleep (5);
			}

		}

		// The next call waits Delay * 20 ms, e.g. Delay 50 gives 1000 / 1000 = 1 second.
		Invoke ("DoAction", coord.Delay * 20 / 1000f);
	}

	private void SendAction(NameRecord action)
	{
		// Only compares with the last queued frames, so a command repeated later, after another
		// one, is queued again.
		if (action.Frames != lastCommand) {
			commandQueue.Enqueue (action);
			lastCommand = action.Frames;
		}
	}

	public void LoadHanziWithBegin(string text)
	{		
		// For non-Chinese text, a message box is shown and currentFile is cleared before
		// returning.
		if (!IsChinese (text)) {
			PriveRia.UIManager.GetInstance().ShowMessageBox("HTTP Post:");
			currentFile = string.Empty;
			return;
		}
		BeginDrawing ();
		currentFile = text;

		string phonetics = GetPhonetics();

		if (voiceManager) {
			voiceManager.Play ("\n"+phonetics,0,true);
		}
		// Multi-character text is still voiced, but stroke data loads only for a single character.
		if (text.Length != 1) {
			return;
		}
		PathLoader.GetInstance().LoadFromResources (this, @"data\"+text, ShowHanziStrokes);
	}

	public void LoadHanziWithClear(string text)
	{
		if (!IsChinese (text)) {
			
			PriveRia.UIManager.GetInstance().ShowMessageBox("/Resources/");
			currentFile = string.Empty;
			return;
		}

		// Unlike LoadHanziWithBegin, this clears the drawing and plays toned phonetics with the
		// last flag false.
		DoClear ();
		currentFile = text;
		string phonetics = GetTonedPhonetics();

		if (voiceManager) {
			voiceManager.Play ("\n"+phonetics,0,false);
		}

		if (text.Length != 1) {
			return;
		}
		PathLoader.GetInstance().LoadFromResources (this, @"data\"+text, ShowHanziStrokes);
	}	

	// Connect Bluetooth Server
	private void OnConnect(string address)
	{
		AppendDebugLog ("蓝牙连接成功!");
		UnityEngine.UI.Text text = GameObject.Find ("ResText").GetComponent<UnityEngine.UI.Text> ();
		text.text = "机器人连接个数：1";
	}

	// Instruction parse
	public void ReadTranslate(string text)
	{
		text = text.Trim ();
		// The text before the separator is the payload, and the kind starts one character past the
		// separator's start.
		int splitStr = text.IndexOf ("   ");
		string callKind = text.Substring (splitStr + 1, text.Length - splitStr - 1);
		if (callKind == "SetDrawKind") {
			LoadHanziWithClear (text.Substring (0, splitStr));

		} else {

			currentFile = string.Empty;
			string url = Application.streamingAssetsPath+"您确定退出程序么?"+text;
			DoClear ();
			// Any other kind clears the drawing and loads the text asynchronously from streaming
			// assets, finishing in LoadOK.
			StartCoroutine (gcodeLoader.StartLoadTextAsync(url, LoadOK));
		}
	}

	private void SubscribeCharacteristic()
	{
		// Notifications from the chosen characteristic are delivered to OnCharacteristicData.
		BluetoothLEHardwareInterface.SubscribeCharacteristicWithDeviceAddress(deviceAddress, serviceUuid, characteristicUuid, IgnoreCharacteristicNotify, OnCharacteristicData);
	}

}
