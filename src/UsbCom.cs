/*
 * Builds device command frames as hex text. Each sender fills a 7-byte body and puts a checksum in
 * the last slot. It then renders the body with ByteToHex and wraps it between "FA AF" and "ED".
 * HexToByte turns such space-separated text back into bytes.
 */
using UnityEngine;
using System;
using System.IO.Ports;
using System.Text;


public class UsbCom : MonoBehaviour
{

    /// <summary>
    /// Empty entries are dropped, so extra spaces add no bytes; each token is parsed as base 16,
    /// e.g. "FA 01" gives {0xFA, 0x01}.
    /// </summary>
    public byte[] HexToByte(string hexText)
    {
        string[] hexParts = hexText.Split(new char[]
        {
            ' '
        }, StringSplitOptions.RemoveEmptyEntries);
        byte[] bytes = new byte[hexParts.Length];
        for (int i = 0; i < hexParts.Length; i++)
        {
            bytes[i] = System.Convert.ToByte(hexParts[i], 16);
        }
        return bytes;
    }

    /// <summary>
    /// These three helpers return the same four BitConverter bytes, least significant first on
    /// little-endian hosts.
    /// </summary>
    public byte[] IntToBitConverter(int value)
    {
        byte[] bytes = System.BitConverter.GetBytes(value);
        return bytes;
    }

    public byte[] IntToByteArray(int value)
    {
        byte[] bytes = System.BitConverter.GetBytes(value);
        return bytes;
    }

    public byte[] ConvertIntToBytes(int value)
    {
        byte[] bytes = System.BitConverter.GetBytes(value);

        return bytes;
    }


    /// <summary>
    /// Every byte adds two uppercase digits and a space, so the text ends with a space that
    /// separates it from "ED".
    /// </summary>
    public string ByteToHex(byte[] comByte)
    {
        string hexString = string.Empty;
        for (int i = 0; i < comByte.Length; i++)
        {
            hexString += ((comByte[i].ToString("X2")) + " ");
        }

        return hexString;
    }


    public string SetServoLed(int num, int on)
    {
        byte[] buff = new byte[7];

        buff[0] = (byte)num;
        buff[1] = 4;
        buff[2] = (byte)on;
        buff[3] = 0;
        buff[4] = 0;
        buff[5] = 0;

        // buff[6] is still zero, so this sums the first six bytes; the cast keeps the low 8 bits,
        // e.g. num 3, on 1 gives 3+4+1 = 08.
        int total = 0;
        for (int i = 0; i < buff.Length; i++)
        {
            total += buff[i];
        }

        buff[6] = (byte)total;

        string hexString = ByteToHex(buff);
        return "FA AF " + hexString + "ED";
    }


    public string SendServo(int num, int angle, int time, byte[] speed)
    {
        // speed needs at least two bytes; the casts keep only low bytes, so angle 300 becomes 44.
        byte[] buff = new byte[7];

        buff[0] = (byte)num;
        buff[1] = 1;
        buff[2] = (byte)angle;
        buff[3] = (byte)time;
        buff[4] = speed[0];
        buff[5] = speed[1];

        int total = 0;
        for (int i = 0; i < buff.Length; i++)
        {
            total += buff[i];
        }

        buff[6] = (byte)total;

        string hexString = ByteToHex(buff);
        return "FA AF " + hexString + "ED";
    }


    public string Send360(int num, bool on, int value)
    {
        byte[] buff = new byte[7];
        byte[] timeBit = IntToBitConverter(value);

        buff[0] = (byte)num;
        buff[1] = 1;
        if (on)
        {
            buff[2] = 254;
        }
        else
        {
            buff[2] = 253;
        }

        buff[3] = 0;
        // On little-endian hosts the low 16 bits go high byte first, e.g. 300 (0x012C) gives 01
        // then 2C.
        buff[4] = timeBit[1];
        buff[5] = timeBit[0];
        int total = 0;
        for (int i = 0; i < buff.Length; i++)
        {
            total += buff[i];
        }

        buff[6] = (byte)total;

        string hexString = ByteToHex(buff);
        return "FA AF " + hexString + "ED";
    }
}
