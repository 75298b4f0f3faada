/*
 * Plain data record for one socket peer: endpoint, last activity time, connection flag.
 */
using System;
using System.Net;

// 套接口连接状态
public class ConnectionInfo
{
    public System.Net.EndPoint RemoteEndPoint;                                                // 对端节点
    public System.DateTime LastActivity;
    public bool IsConnected;
}
