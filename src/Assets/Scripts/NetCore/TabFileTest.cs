/*
 * Loads fixed .hts record files from StreamingAssets through a RecordFileParser coroutine, then
 * logs the record count and sample values from that shared parser once loading finishes. It also
 * builds a framed hex command string with a one-byte checksum.
 */
using UnityEngine;
using System;

public class TabFileTest : MonoBehaviour
{
	RecordFileParser recordParser = new RecordFileParser();

	public UnityEngine.UI.InputField rot1;
	public UnityEngine.UI.InputField speed1;
	public UnityEngine.UI.InputField rot2;
	public UnityEngine.UI.InputField speed2;

	public void RunBegin()
	{
		string uri = "file:///"+Application.streamingAssetsPath + "/action/初始化.hts";
        StartCoroutine(recordParser.LoadFile(uri, LoadOK));
	}
	
	public void RunAction()
	{
		string uri = "file:///"+Application.streamingAssetsPath + "/action/前进.hts";
        StartCoroutine(recordParser.LoadFile(uri, LoadOK));
	}
	
	public void RunRot()
	{
		UsbCom USBInterface = GameObject.Find("NetManager").GetComponent<UsbCom>();
	}

	private string BuildCommand(int id, int command, int length, byte[] data)
	{
		// data must hold at least two bytes; bytes 6 and 7 are still zero while the sum is taken.
		byte[] bytes = new byte[8];
		bytes[0] = (byte)id;
		bytes[1] = 1;
		bytes[2] = (byte)command;
		bytes[3] = (byte)length;
		bytes[4] = data[0];
		bytes[5] = data[1];
		int checksum = 0;
		foreach (byte b in bytes)
		{
			checksum += b;
		}
		// Keeps only the low byte of the sum, e.g. id 1, command 2, length 2, data {3,4} gives 13,
		// written "0D".
		bytes[6] = (byte)checksum;
		// BytesToHex ends with a space, so "ED" follows after a space.
		return "FA AF " + BytesToHex(bytes) + "ED";
	}

	private string BytesToHex(byte[] bytes)
	{
		string result = string.Empty;
		for (int i = 0; i < bytes.Length; i++)
		{
			result = result + bytes[i].ToString("X2") + " ";
		}
		return result;
	}

	void Start()
	{
	}
	
	void Update()
	{
	}

	/// <summary>
	/// Reads from the parser shared with RunBegin and RunAction, not from re_bytes.
	/// </summary>
	public void LoadOK(byte[] re_bytes)
	{
		Debug.Log(recordParser.GetRecords().Count);
		Debug.Log(recordParser.GetClampedValueAt8(0,0));
		Debug.Log(recordParser.GetValueAt28(0));
		UsbCom USBInterface = GameObject.Find("GameObject").GetComponent<UsbCom>();
		for (int i = 0;i < recordParser.GetRecords().Count;i++)
		{
			for(int j = 0; j <16; j++)
			{
			}
		}
	}

}
