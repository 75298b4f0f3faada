/*
 * Records speech from the default microphone, sends it as base64 16-bit PCM to a recognition
 * endpoint, and acts on the recognized text, either by telling the ArmObject to load a file named
 * after one character or by playing a "notfind" prompt. DoBtn or StartRecord opens a 10-second, 16
 * kHz microphone clip. StopRecord ends it and PostRecording uploads the clip, and the reply
 * reaches OnRecognitionResult and then WordCom. Each playback path (RecvPostMessage, CreateAudio,
 * PlayMusic) sets ISSPEECH, so that Update restarts recording once chatSource stops. The flags
 * IsRecording, ISSPEECH and IsAnalyzing, plus lastPos, carry the state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;


using System.IO;


public class voice : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one other scripts reach.
	/// </summary>
	public static voice _instance;
	private const int bktpoint = 4096;
	private bool IsRecording = false;
	private bool ISSPEECH = false;
	private IntPtr loginHandle;
    public AudioSource audioSource;
    public AudioSource chatSource;
	/// <summary>
	/// Sample index in the microphone clip up to which Float2Byte has already read; it is reset to
	/// 0 whenever a new clip starts.
	/// </summary>
	private int lastPos = 0;
	private bool mute = false;
	private bool ISPLAY=false;
	/// <summary>
	/// Set by ReStartRecord so that the next Float2Byte call re-reads about 4000 earlier samples.
	/// </summary>
	private bool ISSIDPLAY=false;
	public Text voiceText;
	public Text chatText;
    public Text btnText;
	private float fold=0;
	private float atfold=0;
	public float volume = 0;
	
	/// <summary>
	/// Seconds shown in the "analyzing" countdown; StopRecord sets it to 30 and Update lowers it
	/// once per second down to 0.
	/// </summary>
	private int maxtime = 10;
    private int SAMPLING_RATE = 16000;
	/// <summary>
	/// Only assigned here, so Update always takes the full-volume branch and the auto-restart check
	/// always sees it as true.
	/// </summary>
	private bool MUST = true;
	
	/// <summary>
	/// Starts at 0.1 so the first countdown tick fires about 0.9 s after analysis begins rather
	/// than a full second.
	/// </summary>
	private float showtime = 0.1f;
	
	private bool IsAnalyzing=false;
	private PendingRequest pendingRequest = default(PendingRequest);

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;

		string[] names = Microphone.devices;
		foreach (string n in Microphone.devices) {
			Debug.Log ("Microphone Name: " + n);
		}

		// With no capture device, mute makes every record entry point return at once.
		if (names.Length == 0) {
			Debug.LogError("Microphone.devices is null");
			mute=true;
			return;
		}


		mute = false;
		
		GameObject debugObject=GameObject.Find("UIHome_Debug");
		if(debugObject)
		{
			voiceText=debugObject.GetComponent<Text>();
			
		}
	}

	public void OnDestroy()
	{
	}
	
    void Update()
    {
		if(MUST)
		{
			audioSource.volume=1;
			chatSource.volume=1;
		}else
		{
			fold=audioSource.volume;
			audioSource.volume=0;
			
			atfold=chatSource.volume;
			chatSource.volume=0;
		}
		// A finished reply playback (ISSPEECH set, chatSource idle) while not recording hands
		// control back to the microphone.
		if (!IsRecording && !chatSource.isPlaying&&ISSPEECH&&MUST) {//播放完成
            StartRecord();
		} 
		if(IsAnalyzing)
		{
			// Accumulates frame time and refreshes the label once per elapsed second; for example,
			// maxtime 30 shows 30, then 29, and so on, stopping at 0.
			showtime += Time.deltaTime;
            if (showtime >= 1)
            {
                showtime = 0;
                voiceText.text = "正在分析语音，请稍后！"+maxtime;
                if (maxtime > 0) maxtime--;
			}
		}
    }
	
	public IEnumerator PlayMusic(string text)
	{

		Debug.Log(text);
		
		chatSource.volume=0.5f;
		chatSource.Play();
		yield return new WaitForSeconds(10.0f);
		chatSource.Stop();
		
		// Setting ISSPEECH after the ten-second wait lets Update restart recording on the next
		// frame.
		ISSPEECH=true;
		chatSource.volume=1;
	}

    //听声音的完成说话
    public void TestTTS()
    {
		
		PlayTTS(chatText.text);
    }

    //文字获取回调
    private void RecvPostMessage(string ret)
    {
        // A ret of 0 means data.speech holds base64 little-endian 16-bit mono PCM, which is turned
        // into a 16 kHz clip.
        PriveRia.TTSObject reply = JsonUtility.FromJson<PriveRia.TTSObject>(ret);
        int code = reply.ret;
        if (code == 0)
        {

            string speech = reply.data.speech;

            byte[] bytes = Convert.FromBase64String(speech);

            float[] tempSamples = bytesToFloat(bytes);

            int SampleRate = 16000;
            AudioClip newclip = AudioClip.Create("clip2", tempSamples.Length, 1, SampleRate, false);

            chatSource.clip = newclip;
            chatSource.clip.SetData(tempSamples, 0);
            chatSource.Play();
            // Marks playback as pending, so that Update starts recording again when this clip
            // ends.
            ISSPEECH = true;

        }
        else
        {
            print("合成失败！");
        }
    }



    /// <summary>
    /// Copies a struct's unmanaged layout into a byte array; the finally block frees the native
    /// buffer even if marshalling throws.
    /// </summary>
    private static byte[] getBytes(System.Object str) {  
			int size = Marshal.SizeOf(str);  
			IntPtr buffer = Marshal.AllocHGlobal(size);  
		try  
		{  
			Marshal.StructureToPtr(str, buffer, false);  
			byte[] bytes = new byte[size];  
			Marshal.Copy(buffer, bytes, 0, size);  
			return bytes; 
		}  
		finally  
		{  
			Marshal.FreeHGlobal(buffer);  
		}
	}

	//wav文件头
	private static WavHeader CreateWavHeader(int fileLength)
	{
		WavHeader header = new WavHeader();
		header.ChunkId = 1179011410;        // "RIFF"
		// RIFF size excludes the 8-byte RIFF id and size fields; data size excludes the whole
		// 44-byte header, so a 32044-byte file gives ChunkSize 32036 and SubChunk2Size 32000.
		header.ChunkSize = fileLength - 8;
		header.Format = 1163280727;         // "WAVE"
		header.SubChunk1Id = 544501094;     // "fmt "
		header.SubChunk1Size = 16;
		header.AudioFormat = 1;
		header.NumChannels = 1;
		header.SampleRate = 16000;
		// Byte rate is sample rate times block align: 16000 × 2 = 32000.
		header.ByteRate = 32000;
		header.BlockAlign = 2;
		header.BitsPerSample = 16;
		header.SubChunk2Id = 1635017060;    // "data"
		header.SubChunk2Size = fileLength - 44;
		return header;
	}
	
	public void testchat (string setStr)
	{
		voiceText.text = setStr;
		// Non-empty text stops the repeating ListenTick and flags speech; empty text re-arms
		// listening instead.
		if (setStr.Length > 0)
		{
			volume=1;
			
			CancelInvoke();
			
			showVoice(setStr);
		}else
		{
			ReStartRecord();
		}
		
	}
	
	/*
	 * 说话
	 */
	public void PlayTTS(string dataStr)
	{
        // Reuses the request type as an envelope: the text to speak travels in ImageBase64 and the
        // reply goes to RecvPostMessage.
        FaceRecognitionRequest httpRequestStruct = new FaceRecognitionRequest();
        httpRequestStruct.Mode = "6";
        httpRequestStruct.GroupId = "1";
		httpRequestStruct.FaceToken="0";
		httpRequestStruct.ImageType ="100" ;
		httpRequestStruct.ImageBase64=dataStr;
		httpRequestStruct.MaxFaceNum="0";
		httpRequestStruct.Options="58";
        StartCoroutine(ApiClient2.GetInstance().PutJson(Code.Code26, httpRequestStruct, RecvPostMessage, string.Empty));
	}
	
	//识别结果回调
	private void OnRecognitionResult(string content)
	{
		// An empty reply plays the "notfind" prompt and returns before IsAnalyzing is cleared, so
		// the countdown keeps running.
		if (content == string.Empty)
		{
			GameObject gameManager = GameObject.Find("GameManager");
			if (gameManager)
			{
				VoiceManager voiceManager = gameManager.GetComponent<VoiceManager>();
				voiceManager.Play("notfind", 0, false);
			}
			return;
		}
		IsAnalyzing=false;
		JsonNode jsoninfo = JSON.Parse(content);
        if (jsoninfo["ret"].AsInt == 0)
		{
			string ret = jsoninfo["data"]["text"];
			print(ret);
			
			voiceText.text = ret;
			
			WordCom(ret);
						
		}
		else
		{
			print("请再说一遍！");
			GameObject gameManager = GameObject.Find("GameManager");
			if (gameManager)
			{
				VoiceManager voiceManager = gameManager.GetComponent<VoiceManager>();
				voiceManager.Play("notfind", 0, false);
			}
		}
	}
	
	
	
	private bool PostRecording(bool flag = true)
	{
        if (!IsRecording)
        {
            Debug.Log("没有开始录音！");
            return false;
        }
        // flag true sends the whole clip through getClip; false sends only samples recorded since
        // lastPos through Float2Byte.
        byte[] bytesData = flag ? getClip() : Float2Byte();
        
        if (bytesData == null || bytesData.Length < 1)
        {
            Debug.Log("无数据！");
            return false;
        }
        FaceAddRequest postObject = new FaceAddRequest();
        postObject.GroupId = "1";
        postObject.ImageData = "16000";
        // The audio is sent as base64 in PersonId, with the 16000 sample rate as text in
        // ImageData.
        postObject.PersonId = Convert.ToBase64String(bytesData);
        StartCoroutine(ApiClient2.GetInstance().PutJson(Code.Code25, postObject, OnRecognitionResult, string.Empty));
        return true;
        
	}
	
    private bool checkRecord(bool flag)
    {
        if (!IsRecording)
        {
            Debug.Log("没有开始录音！");
            return false;
        }
		// If the non-looping clip has already run out, recording restarts and the check reports
		// failure.
		if (!Microphone.IsRecording(null))
		{
            Debug.Log("已经停止！");
            StartRecord();
			return false;
		}
        byte[] bytesData = flag ? getRAW() : Float2Byte();

        if (bytesData == null || bytesData.Length < 1)
        {
            Debug.Log("无数据！");
            return false;
        }
        return true;
    }

    //得到音频bag
    public byte[] getClip()
    {
        if (audioSource.clip == null)
        {
            Debug.Log("clip is null!");
            return null;
        }
        // The clip is mono, so samples equals the frame count, for example 160000 for the
        // 10-second, 16 kHz clip.
        float[] data = new float[audioSource.clip.samples];
        bool needspeak = true;
        audioSource.clip.GetData(data, 0);
        short[] shortdata = new short[data.Length];
        byte[] bytesData = new byte[data.Length * 2];
        int rescaleFactor = 32767; 
        int p = 0;
        for (int i = 0; i < data.Length; i++)
        {
            shortdata[i] = (short)(data[i] * rescaleFactor);
            // Samples are dropped until the first positive one; from then on every sample is
            // packed little-endian. The array keeps its full length, so for each skipped sample a
            // zero pair is left at the end.
            if (needspeak && shortdata[i] > 0)
            {
                byte[] byteArr = BitConverter.GetBytes(shortdata[i]);
                byteArr.CopyTo(bytesData, p * 2);
                p++;
                needspeak = false;
            }
            else if (!needspeak)
            {
                byte[] byteArr = BitConverter.GetBytes(shortdata[i]);
                byteArr.CopyTo(bytesData, p * 2);
                p++;
            }
        }
        return bytesData;
    }

	//读取上次位置之后录到的声音
	public byte[] Float2Byte()
	{
		if (audioSource.clip == null)
		{
			Debug.Log("clip is null!");
			return null;
		}
		int pos = Microphone.GetPosition(null);
		if (ISSIDPLAY)
		{
			if (lastPos > 4100)
			{
				lastPos -= 4000;
			}
			ISSIDPLAY = false;
		}
		// Example with the 160000-sample clip: lastPos 1000 and pos 5000 give count 4000, so 3999
		// samples are read from 1000 and lastPos becomes 5000.
		int count = pos - lastPos;
		// Caps the read so that it never counts past the samples left after pos in the clip.
		if (count > audioSource.clip.samples - pos)
		{
			count = audioSource.clip.samples - pos;
		}
		float[] tailData = null;
		// When pos is not ahead of lastPos, the reader takes the tail from lastPos to just before
		// the clip end, then reads from 0 up to pos, with count raised to at least 2 so that the
		// array length stays positive.
		if (count < 1)
		{
			count = audioSource.clip.samples - lastPos;
			tailData = new float[count - 1];
			audioSource.clip.GetData(tailData, lastPos);
			lastPos = 0;
			count = pos;
			if (count < 2)
			{
				count = 2;
			}
		}
		float[] data = new float[count - 1];
		audioSource.clip.GetData(data, lastPos);
		lastPos = pos;

		// The tail samples fill the output first, and offset places the newer samples right after
		// them.
		bool hasTail = tailData != null && tailData.Length > 0;
		int length = hasTail ? tailData.Length + data.Length : data.Length;
		short[] intData = new short[length];
		byte[] bytesData = new byte[length * 2];
		int rescaleFactor = 32767;
		int offset = 0;
		int gain = 1;
		if (hasTail)
		{
			for (int i = 0; i < tailData.Length; i++)
			{
				tailData[i] = Mathf.Clamp(tailData[i] * gain, -1f, 1f);
				intData[i] = (short)(tailData[i] * rescaleFactor);
				BitConverter.GetBytes(intData[i]).CopyTo(bytesData, i * 2);
				offset = i + 1;
			}
		}
		for (int i = 0; i < data.Length; i++)
		{
			// volume ends up as the last positive sample value in the new data; tail samples don't
			// change it.
			if (data[i] > 0f)
			{
				volume = data[i];
			}
			data[i] = Mathf.Clamp(data[i] * gain, -1f, 1f);
			intData[i] = (short)(data[i] * rescaleFactor);
			BitConverter.GetBytes(intData[i]).CopyTo(bytesData, (offset + i) * 2);
		}
		return bytesData;
	}

	private byte[] FloatToBytes(float[] samples)
	{
		short[] intData = new short[samples.Length];
		byte[] bytesData = new byte[intData.Length * 2];
		for (int i = 0; i < samples.Length; i++)
		{
			intData[i] = (short)(samples[i] * 32767f);
		}
		System.Buffer.BlockCopy(intData, 0, bytesData, 0, bytesData.Length);
		return bytesData;
	}
	
	//将数据解析给float给声波
	private float[] bytesToFloat(byte[] source)
	{
		//把两个byte变成一个short(wave文件每个声音数据用两个byte来保存)
		short[] temp = new short[source.Length / 2];
		float[] temp2 = new float[temp.Length];
		for (int i= 0; i < temp.Length; i++) {
			// Rebuilds each little-endian 16-bit sample and scales it into [-1, 1); bytes
			// 0x00,0x80 give -32768 and then -1.0. An odd trailing byte is ignored.
			temp[i] = (short)((source[2 * i + 1]<<8)| source[2*i]);
			temp2 [i] = temp[i]/32768f;
		}
		return temp2;
	}

	public void DoBtn()
	{
		if (!IsRecording)
		{
			StartRecord();
		}
		else
		{
			StopRecord();
		}
	}
	
	private void ActionManage(JsonNode reply)
	{
		string content = reply["data"]["answer"];
		
		Debug.Log("RecvPostMsgOK:"+content);
		chatText.text = content;
		
		// A non-empty answer is padded with spaces before being spoken; a missing or empty one
		// falls back to a fixed retry prompt.
		if(content!=null&&content.Length>0)
		{
			CreateAudio(content+"   ");
			ISPLAY=false;
		}else
		{
			CreateAudio("我没听懂，请再说一遍！  ");
		}
	}
	
	//合成api
	public void WordCom(string parameter)
	{
		if(parameter==null)
		{
			print("没有识别出信息");
			GameObject gameManager = GameObject.Find("GameManager");
			if (gameManager)
			{
				VoiceManager voiceManager = gameManager.GetComponent<VoiceManager>();
				voiceManager.Play("notfind", 0, false);
			}
		}
		else
		{
			// IndexOf > 0 treats a match at index 0 as absent. For text shaped "X的Y…怎么写", the
			// single character Y after the first 的 (or 地) is sent to ArmObject as LoadGcodeFile
			// with "Y.json".
			if(parameter!=string.Empty&&parameter.IndexOf("怎么写")>0)
			{
				if(parameter.IndexOf("的")>0){
					string sentence=parameter.Substring(parameter.IndexOf("的")+1,1);
					print(sentence);
					
					GameObject.Find("ArmObject").SendMessage("LoadGcodeFile",sentence+".json");
				}else if(parameter.IndexOf("地")>0){
					string sentence=parameter.Substring(parameter.IndexOf("地")+1,1);
					print(sentence);
					GameObject.Find("ArmObject").SendMessage("LoadGcodeFile",sentence+".json");
				}else
				{
					GameObject gameManager = GameObject.Find("GameManager");
					if (gameManager)
					{
						VoiceManager voiceManager = gameManager.GetComponent<VoiceManager>();
						voiceManager.Play("notfind", 0, false);
					}
				}
					
			}
			else
			{
				print("没有识别出信息");
				GameObject gameManager = GameObject.Find("GameManager");
				if (gameManager)
				{
					VoiceManager voiceManager = gameManager.GetComponent<VoiceManager>();
					voiceManager.Play("notfind", 0, false);
				}
			}
		}
		
	}
	
	public void showVoice(string msg)
	{
		ISSPEECH=true;
    }

    //供java调用的开始
    public void ReStartRecord()
    {
        if (mute)
            return;
        // Rearms ListenTick and flags without opening a new microphone clip; the existing clip
        // keeps filling.
        CancelInvoke();
        IsRecording = true;
        ISSPEECH = false;
        ISSIDPLAY = true;
        voiceText.text = "开始听语音！";
        btnText.text = "结束语音识别";
        volume = 0;
        InvokeRepeating("ListenTick", 0.1f, 10);
    }

    //供java掉的停止
    public void StopRecord()
    {
        if (mute)
            return;
        CancelInvoke();
		// The microphone is ended before the clip is read, so PostRecording sees the final
		// samples.
		if (Microphone.IsRecording(null)) {
			Microphone.End(null);
		}
        PostRecording(true);
        IsRecording = false;
        maxtime = 30;
        // Starts the Update countdown, which OnRecognitionResult stops once a non-empty reply
        // arrives.
        IsAnalyzing = true;
        btnText.text = "开始语音识别";
        voiceText.text = "正在分析语音，请稍后！";
    }

    //开始
    public void StartRecord()
    {
		if (mute)
			return;
		CancelInvoke();
		if (Microphone.IsRecording(null))
		{
			Microphone.End(null);
		}
        lastPos = 0;
        IsRecording = true;
        ISSPEECH = false;

        // A non-looping clip of 10 s × 16000 = 160000 samples; capture stops at its end.
        audioSource.clip = Microphone.Start(null, false, 10, SAMPLING_RATE);
        StartCoroutine(WaitForMicrophone());
        IEnumerator WaitForMicrophone()
        {
            // Waits until the device reports a write position before updating the UI and starting
            // ListenTick every 10 s.
            while (!(Microphone.GetPosition(null) > 0)) { yield return null; }
            voiceText.text = "开始听语音！";
            volume = 0;
            btnText.text = "结束语音识别";
            InvokeRepeating("ListenTick", 0.1f, 10);//开始听语音、结束语言识别
        }
    }

    //开始听语音、结束语言识别
    private void ListenTick()
    {
        if (!MUST)
            return;
    }
	
	public byte[] getRAW()
	{
        int seconds=1;
        // Reads just the first second, which is SAMPLING_RATE × channels floats from offset 0, and
        // converts it to little-endian 16-bit PCM.
        float[] data = new float[SAMPLING_RATE * seconds * audioSource.clip.channels];
        audioSource.clip.GetData(data, 0);
        short[] intData = new short[data.Length];
        for (int i = 0; i < data.Length; ++i)
        {
            intData[i] = (short)(data[i] *32767);
        }
        byte[] bytesData = new byte[intData.Length * 2];
        System.Buffer.BlockCopy(intData, 0, bytesData, 0, bytesData.Length);
        return bytesData;
    }

	public void CreateAudio(string content)
	{
		chatText.text = content;
			MemoryStream ms = new MemoryStream();
			// The stream holds only these 44 zero bytes, so the clip played is 22 silent samples
			// at 16 kHz. ISSPEECH then lets Update resume recording almost at once.
			ms.Write(new byte[44], 0, 44);
			if (ms.Length > 0)
			{
				ms.Position = 0;
				byte[] data1 = new byte[ms.Length];
				ms.Read(data1, 0, (int)ms.Length);
				float[] tempSamples = bytesToFloat(data1);

				int SampleRate = 16000;
				AudioClip newclip = AudioClip.Create("clip2", tempSamples.Length, 1, SampleRate, false);

				chatSource.clip = newclip;
				chatSource.clip.SetData(tempSamples, 0);
				chatSource.Play();
				ISSPEECH=true;
				ms.Close();
			}
			else
			{
				ISSPEECH=true;
			}

			Debug.Log("语音合成结束");
	}
	
	static public bool init_appId(string args)
	{
		return true;
	}

	public void Send(string text)
	{
	}
	
	public static Queue<string> resultQueue = new Queue<string> ();

	private struct PendingRequest
	{
		public int RequestId;
		public int Type;
		public int State;
		public string Content;
	}

	/// <summary>
	/// The fields add up to 44 bytes in RIFF header order, which getBytes needs to produce a
	/// standard header.
	/// </summary>
	private struct WavHeader
	{
		public int ChunkId;
		public int ChunkSize;
		public int Format;
		public int SubChunk1Id;
		public int SubChunk1Size;
		public short AudioFormat;
		public ushort NumChannels;
		public int SampleRate;
		public int ByteRate;
		public ushort BlockAlign;
		public ushort BitsPerSample;
		public int SubChunk2Id;
		public int SubChunk2Size;
	}
}
