// UDP 消息ID: 1 数据, 4 连接, 5 心跳, 6 字节流
public enum Token
{
    /// <summary>
    /// Member order sets the numeric message IDs: Data is 1, Connect 4, Heartbeat 5, ByteStream 6.
    /// Reordering members changes the IDs.
    /// </summary>
    Token0, Data, Token2, Token3, Connect, Heartbeat, ByteStream, Token7, Token8, Token9,
}
