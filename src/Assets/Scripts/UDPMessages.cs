using System;

// UDP 消息: 字节流头 (后面 ByteSize 个字节为字节流)
[Serializable]
public class ByteStreamHeader
{
    /// <summary>
    /// MsgID starts at the matching Token value, so a new instance carries its ID without further
    /// setup. ByteSize counts the raw bytes sent after this header.
    /// </summary>
    public int MsgID = (int)Token.ByteStream;
    public int ByteSize;
}

// UDP 消息: 数据
[Serializable]
public class DataMessage
{
    public int MsgID = (int)Token.Data;
    public string Data;
    public string Info;
}

// UDP 消息: 连接应答
[Serializable]
public class ConnectAckMessage
{
    public int MsgID = (int)Token.Connect;
}

// UDP 消息: 心跳应答
[Serializable]
public class HeartbeatMessage
{
    public int MsgID = (int)Token.Heartbeat;
}
