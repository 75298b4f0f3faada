/*
 * Runs a UDP server inside a Unity scene: it binds port 7759 on all interfaces, listens on a
 * background thread, and on a second thread broadcasts a short ASCII beacon to
 * broadcastAddress:udpPort every two seconds. Incoming JSON datagrams go to HandleMessage, which
 * switches on MsgID: Connect registers the sender and replies with an ack, Heartbeat refreshes the
 * sender's timestamp and echoes a heartbeat, and a ByteStream header makes the next reads fill
 * recvByte. Update, on the main thread, drains recvQueue, shows the client count and drops silent
 * clients. userHashtable is shared across threads and guarded by locking on itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System;
using System.Collections.Generic;
using System.Text;

public class UDPServer : MonoBehaviour
{
	public int udpPort = 9062;
	public string broadcastAddress = "255.255.255.255";
	/// <summary>
	/// Holds text datagrams; ListenClient decodes only the first recv bytes of it.
	/// </summary>
	private byte[] buf_data = new byte[1024];
	private byte[] buf_send = new byte[1024];
	//用哈希表存储客户端的IP和用户名  这样就可以知道一个唯一值:=IP+用户名了吧  嗯。。。
	Hashtable userHashtable = new Hashtable();
	/// <summary>
	/// Update drains it one string per frame through RecvMsg.
	/// </summary>
	public Queue<string> recvQueue = new Queue<string>();//收到的消息队列 json格式

    string _sJson = string.Empty;


    string recvStr;   
    string sendStr;

	#region private members 	
	private Socket server;
	private EndPoint Remote;
	private	EndPoint RemoteEP;
	//监听往返Unity的数据
	private	IPEndPoint serverpoint;
	private	int recv;
	Thread listenThread;

     /// <summary>
     /// Set by a ByteStream header on the listener thread; while true, the next receive reads
     /// byteSize raw bytes into recvByte instead of a text datagram.
     /// </summary>
     public bool isByte = false;
     public int byteSize = -1;

     public byte[] recvByte;

    private Text txtTips;

    /// <summary>
    /// Static, so every instance shares one beacon socket and endpoint.
    /// </summary>
    private static Socket broadcast_socket;
    private static IPEndPoint BroadcastIP;
    private static byte[] broadcastBytes;
    Thread broadcastThread;
    #endregion

    #region Global Function

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start(){

        // Start requires a GameObject named ResText with a Text component, because Update writes
        // to txtTips every frame.
        txtTips = GameObject.Find("ResText").GetComponent<Text>();
        InitServer();

    }

    // Update is called once per frame
    void Update()
	{
		RecvMsg ();
        txtTips.text = " 连接个数：" + userHashtable.Count;
        //比较最后收到心跳的时间 1分钟为没收到心跳
        try
        {
            // The lock keeps the listener thread from adding or replacing entries while this loop
            // enumerates the table.
            lock (userHashtable)
            if (userHashtable.Count > 0)
            {
                foreach (DictionaryEntry user in userHashtable)
                {
                    ConnectionInfo tempClient = (ConnectionInfo)user.Value;

                    TimeSpan ts = DateTime.Now - tempClient.LastActivity;
                    // Only entries that have sent a heartbeat have IsConnected set, so a client
                    // that sent Connect but never a heartbeat is not timed out here.
                    if (ts.TotalSeconds >= 60 && tempClient.IsConnected)
                    {
                        //超过时间 踢下线吧  能收到下线消息更好 
                        userHashtable.Remove(user.Key);
                        Debug.Log("移除客户端" + user.Key + "____" + ts.Seconds);
                        // Removing an entry invalidates the Hashtable enumerator, so the loop
                        // stops after one removal; further stale clients are removed on later
                        // frames, one per frame.
                        break;
                    }
                }
            }

        }
        catch (ThreadAbortException) { }
        catch (System.Exception ex)
        {
            MonoBehaviour.print(ex.ToString());
        }
    }

	void OnApplicationQuit()
	{
		SocketQuit();
	}

    #region 初始化
    public void InitServer()
    {
        InitSocket(7759);
        InitBroadcastIP();
    }

    public void InitSocket(int serverPort)
    {
		// The null check keeps a second call from binding the port again; SocketQuit nulls server
		// so CheckListenThread can rebuild it.
		if (server == null) {
			buf_data = new byte[1024];
			buf_send = new byte[1024];
            //服务端IP地址和端口
			serverpoint = new IPEndPoint (IPAddress.Any, serverPort);
			server = new Socket (AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            //绑定端口和Ip  
			server.Bind (serverpoint);

            //客户端端口和地址  新建一个端点 用于下面发送数据报里标识发送对象
			Remote = new IPEndPoint (IPAddress.Any, 0);
			// Any exception ends the listener silently, which leaves listenThread not alive for
			// CheckListenThread to notice.
			listenThread = new Thread (() => { try { ListenClient (); } catch (Exception) { } });
			listenThread.IsBackground = true;
			listenThread.Start ();

            MonoBehaviour.print("UDPServer 创建成功 " + serverpoint.ToString());
            // CheckListenThread first runs after 1 second and then every 30 seconds until
            // CancelInvoke in SocketQuit.
            InvokeRepeating("CheckListenThread", 1, 30);            
		}
    }

    public void InitBroadcastIP()
    {
        broadcast_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

        // Throws if broadcastAddress is not a valid IP literal.
        BroadcastIP = new IPEndPoint(IPAddress.Parse(broadcastAddress), udpPort);
        //要发送的字符串转化为字节数组
        broadcastBytes = System.Text.Encoding.ASCII.GetBytes("111");

        //设置套接字的选项 允许广播
        broadcast_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);

        broadcastThread = new Thread(() => { try { BroadcastLoop(); } catch (Exception) { } });
        broadcastThread.IsBackground = true;
        broadcastThread.Start();
        MonoBehaviour.print(string.Concat("开始广播IP", BroadcastIP.Address, " ; ", udpPort));
    }
    #endregion

    #region 网络心跳

    private void CheckListenThread()
    {
        // A dead listener tears down both sockets and threads and rebuilds them, including the
        // beacon.
        if (!listenThread.IsAlive)
        {//线程如果关闭了的话  重设连接
            Debug.LogWarning("UDP线程已经关闭");
            SocketQuit();
            InitServer();
        }
        else
        {
            Debug.LogWarning("UDP线程正在运行");
        }
    }

    private void BroadcastLoop()
    {
        while (true)
        {
            // Interrupt from SocketQuit wakes the sleep with an exception, which the lambda in
            // InitBroadcastIP swallows, ending the loop.
            broadcast_socket.SendTo(broadcastBytes, BroadcastIP);
            Thread.Sleep(2000);
        }
    }
    #endregion

    #region Recv
    private void ListenClient()
    {
        while (true)
        {
            // Polls every 100 ms instead of blocking in ReceiveFrom, so the loop stays responsive
            // to Interrupt.
            if (server.Available == 0)
            {
                recvStr = string.Empty;
                recv = 0;
                Thread.Sleep(100);
                continue;
            }
            try
            {
                recv = 0;
                if (isByte)
                {
                    int count = 0;
                    // Example with byteSize 1200: chunk is 512, reads fill offsets 0 and 512, then
                    // 1024 + 512 >= 1200 shrinks chunk to 176 and the third read ends the loop at
                    // 1200, assuming each read returns a full chunk.
                    int chunk = Math.Min(512, byteSize);
                    recvByte = new byte[byteSize];
                    int offset = 0;
                    while (offset < byteSize)
                    {
                        count = server.ReceiveFrom(recvByte, offset, chunk, SocketFlags.None, ref Remote);
                        offset += count;
                        if (offset + chunk >= byteSize)
                        {
                            chunk = byteSize - offset;
                        }
                    }
                    // recv stays 0 on this path, so the raw bytes are not passed to HandleMessage
                    // below.
                    isByte = false;
                }
                else
                {
                    recv = server.ReceiveFrom(buf_data, ref Remote);
                }
            }
            catch (ThreadAbortException)
            {

            }
            catch (System.Exception ex)
            {
                MonoBehaviour.print(ex.ToString());
            }
            if (recv > 0)
            {
                recvStr = System.Text.Encoding.UTF8.GetString(buf_data, 0, recv);
                HandleMessage(recvStr);
                recv = 0;
            }
        }
    }

    private void HandleMessage(string msg)
    {
        msg = msg.Trim();
        // Anything shorter than two characters or not starting with '{' is ignored before JSON
        // parsing.
        if (msg.Length < 2)
        {
            return;
        }
        if (msg[0] != '{')
        {
            return;
        }
        Debug.Log("开始处理的 " + msg);
        JsonNode node = JSON.Parse(msg);
        switch ((Token)node["MsgID"].AsInt)
        {
            case Token.ByteStream:
                ByteStreamHeader header = new ByteStreamHeader();
                JsonUtility.FromJsonOverwrite(msg, header);
                // Only records the expected length; ListenClient reads the bytes on its next pass.
                isByte = true;
                byteSize = header.ByteSize;
                break;
            case Token.Token8:
                break;
            case Token.Token9:
                break;
            case Token.Data:
                DataMessage data = new DataMessage();
                JsonUtility.FromJsonOverwrite(msg, data);
                Debug.Log(string.Concat(new object[] { recvStr, "服务器收到的 ", data.MsgID, " ; ", data.Data, " ; ", data.Info }));
                break;
            case Token.Connect:
                Debug.Log("新连接接入 " + Remote);
                // Endpoints are the table keys, so a repeated Connect from the same address and
                // port is ignored and gets no second ack.
                lock (userHashtable)
                if (!userHashtable.Contains(Remote))
                {
                    ConnectionInfo newClient = new ConnectionInfo();
                    newClient.RemoteEndPoint = Remote;
                    // Marked not connected until its first heartbeat, which keeps it out of the
                    // timeout check in Update.
                    newClient.IsConnected = false;
                    userHashtable.Add(Remote, newClient);
                    ConnectAckMessage ack = new ConnectAckMessage();
                    SendMessage(ack, Remote);
                }
                break;
            case Token.Heartbeat:
                // A fresh entry replaces any existing one, so a heartbeat also registers a client
                // that never sent Connect.
                ConnectionInfo client = new ConnectionInfo();
                client.LastActivity = DateTime.Now;
                client.IsConnected = true;
                client.RemoteEndPoint = Remote;
                lock (userHashtable)
                userHashtable[Remote] = client;
                HeartbeatMessage heartbeat = new HeartbeatMessage();
                SendMessage(heartbeat, client.RemoteEndPoint);
                break;
        }
    }

    #region 接收消息
    public string Recv()
    {
        if (recvQueue.Count > 0)
        {
            return recvQueue.Dequeue();
        }
        return null;
    }
    #endregion

    public void RecvMsg()
    {
        string recvStr = Recv();
        if (recvStr != null)
        {
            Debug.Log(recvStr);
            // Several JSON messages separated by spaces are handled one by one; a single message
            // with spaces inside it would be split apart too.
            string[] strArr = recvStr.Split(new char[]{' '});
            if (strArr.Length > 1)
            {
                for (int i = 0; i < strArr.Length; i++)
                {
                    HandleMessage(strArr[i]);
                }
            }
            else
            {
                HandleMessage(recvStr);
            }
        }
    }
    #endregion

    #region Send
    public void SendMessageAll(object sendObject)
    {
        string sendString = JsonUtility.ToJson(sendObject);
        Broadcast(sendString);
    }

    public void Broadcast(string sendStr)
    {
        // Sends to every registered endpoint, including ones that have not yet sent a heartbeat.
        lock (userHashtable)
        foreach (DictionaryEntry user in userHashtable)
        {
            ConnectionInfo tempClient = (ConnectionInfo)user.Value;
            SendString(sendStr, tempClient.RemoteEndPoint);
        }

    }

    public void SendMessage(object sendObject, EndPoint point)
    {
        string sendString = JsonUtility.ToJson(sendObject);
        SendString(sendString, point);
    }

    //发送数据
    private void SendString(string sendStr, EndPoint point)
    {
        lock (userHashtable)
        try
        {
            // Replaces buf_send with a new array sized to the message, so its initial 1024 bytes
            // are not a length limit.
            buf_send = System.Text.Encoding.UTF8.GetBytes(sendStr);
            server.SendTo(buf_send, buf_send.Length, SocketFlags.None, point);
        }
        catch (ThreadAbortException)
        {

        }
        catch (System.Exception ex)
        {
            MonoBehaviour.print(ex.ToString());
        }
    }
    #endregion

    #region off
    private void SocketQuit()
	{
		//关闭就摧毁所有线程和链接
		if (listenThread != null)
		{
			// Interrupt only takes effect when the thread sleeps or blocks, so it stops at its
			// next Thread.Sleep.
			listenThread.Interrupt();
			listenThread = null;
		}
		if (broadcastThread != null)
		{
			broadcastThread.Interrupt();
			broadcastThread = null;
		}
        if (server != null)
        {
            server.Close();
            server = null;

        }
        if (broadcast_socket != null)
        {
            broadcast_socket.Close();
            broadcast_socket = null;
        }
        // Cancels the repeating CheckListenThread; InitSocket registers it again on restart.
        CancelInvoke();
        lock (userHashtable)
        userHashtable.Clear();
        Debug.LogWarning("UDPServer断开连接");
    }
    #endregion

    #endregion

    #region Get LocalIp
    public static string GetIPAddress()
    {
        // Falls back to resolving the host name through DNS when Unity reports no address,
        // returning the first address listed, which may be any family.
        string strHostName = Network.player.ipAddress;
        if (strHostName == null || strHostName == string.Empty)
        {
            try
            {
                string hostName = Dns.GetHostName();
                if (hostName != null)
                {
                    IPAddress[] ipEntry = Dns.GetHostAddresses(hostName);
                    if (ipEntry.Length > 0)
                    {
                        strHostName = ipEntry[0].ToString();
                    }
                }
                else
                {
                    strHostName = string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                strHostName = string.Empty;
                Debug.LogError(ex.Message);
            }
        }
        return strHostName;
    }
    #endregion

    #region  截屏拔图 texture2d 2 base64
    public string Base64Texture2DTOString(Texture2D texture)
    {
        string Base64;
        try
        {
            // Returns an empty string if encoding fails, for example on a texture that is not
            // readable.
            Base64 = Convert.ToBase64String(texture.EncodeToJPG());
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            Base64 = string.Empty;
        }
        return Base64;
    }
    #endregion

    #region Bae64Toimage
    public Texture2D Base64StringToTexture2D(string base64)
    {
        // The 4x4 size is only a placeholder; LoadImage resizes the texture to the decoded image,
        // and on bad input the 4x4 texture is returned.
        Texture2D mTexture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        try
        {
            byte[] mBase64 = Convert.FromBase64String(base64);
            mTexture.LoadImage(mBase64);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
        return mTexture;
    }
    #endregion
}
