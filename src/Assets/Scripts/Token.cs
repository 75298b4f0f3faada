// UDP 消息ID: 1 数据, 4 连接, 5 心跳, 6 字节流
public enum Token
{
    Token0, Token1, Token2, Token3, Token4, Token5, Token6, Token7, Token8, Token9,
}
