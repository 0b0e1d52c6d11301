/*
 * Asynchronous IPv4 TCP client built on SocketAsyncEventArgs. ConnetToServer starts a connect; a
 * successful connect creates the send and receive event args and the send queue, posts the first
 * receive and runs the success callback once. Received bytes go to the virtual OnRead, and the
 * receive is posted again until an error or a zero-byte read closes the socket. Outgoing data goes
 * through SendTo, which sends at once when idle and otherwise queues it for OnSendCallBack to send
 * next. syncRoot guards that send state because completions can run on other threads; subclasses
 * react through OnRead, OnConnectFail and OnConnectLost.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BaseSocket
{
    public delegate void ConnetSuccessDelegate();

    /// <summary>
    /// Only the initial capacity of _sendMsgList; the queue still grows past 20 entries.
    /// </summary>
    const ushort MAX_QUEUE = 20;

    protected const ushort PACKETMAX_SIZE = 1432;	//单个PACKET的大小。IP首部20字节，+ TCP首部20字节
    protected const ushort BUFFER_SIZE = 4096;		//缓冲区大小
    public ConnetSuccessDelegate _ConneSuccess;
    Socket _socket;             //客户端是使用Socket进行连接的，所以這里创建了一个Socket对象
    protected int _port;
    private SocketAsyncEventArgs _client_accept;//异步接受消息事件描述
    private SocketAsyncEventArgs _client_send;//异步发送消息事件描述
    Queue<_Msg> _sendMsgList;     //异步发送消息串(之前的消息没有发送的话，消息进入消息队列)

    /// <summary>
    /// True while a SendAsync is outstanding; it is read and written only with syncRoot held, from
    /// SendTo, BenSend and OnSendCallBack.
    /// </summary>
    bool _isSendIng;            //消息是否正在发送中；

    /// <summary>
    /// Bytes of an incomplete packet kept at the start of _buffer between reads; OnReadCallBack
    /// makes the next receive smaller by this amount.
    /// </summary>
    protected ushort _offsetBuf;		//包缓冲偏移量

    protected byte[] _buffer;			//服务器返回发送数据的缓冲

    protected string _host = string.Empty;
    public BaseSocket()
    {
        //使用AddressFamily.InterNetwork来标识这个socket是IP4的寻址方案、
        //socketType.Stream类型的流格式 、这个协议为TCP协议
        //构造这个对象，创建一个空的socket
        _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
    }

    /// <summary>
    /// 连接服务器方法
    /// </summary>
    /// <param name="host"></param>
    /// <param name="port"></param>
    public void ConnetToServer(string host, int port, ConnetSuccessDelegate ConneSuccess = null)
    {
        // IPAddress.Parse accepts only a literal address, so a host name throws and ends in the
        // catch, which calls OnConnectFail.
        try
        {
            _host = host;
            _port = port;
            this._ConneSuccess = ConneSuccess;

            SocketAsyncEventArgs sockArgs = new SocketAsyncEventArgs();
            //获取服务器的IPAddress类的实例
            var serverAddress = new IPEndPoint(IPAddress.Parse(host), port);
            sockArgs.RemoteEndPoint = serverAddress;
            sockArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnConnectCallBack);            //添加OnConnectCallBack为连接回调方法

            // ConnectAsync returns false when it finished synchronously, and then Completed is not
            // raised, so the callback is called directly; every Async call here follows the same
            // pattern.
            if (!_socket.ConnectAsync(sockArgs))
            {
                OnConnectCallBack(_socket, sockArgs);
            }
        }
        catch(Exception e)
        {
            Debug.Log("ConnectServer Fail: " + e.Message);
            OnConnectFail();
        }
    }

    protected void SendTo(byte[] buffer)
    {
        // _client_send is null until a connect succeeds, so anything sent before that is dropped,
        // as is anything sent once the socket is no longer connected.
        if (_client_send == null || !_socket.Connected)
            return;
        lock(syncRoot)
        {
            if (_isSendIng)
            {
                // While a send is in flight, a small buffer is appended to the last queued
                // message, so one SendAsync can carry several packets, each still led by its own
                // length header. Example: the last message holds 1000 bytes; a 400-byte buffer
                // gives 1400 < 1432 and is appended, while a 500-byte one starts a new message.
                if (_sendMsgList.Count > 0)
                {
                    _Msg _lastMsg = _sendMsgList.ElementAt(_sendMsgList.Count - 1);
                    //能插入
                    if (_lastMsg._len + buffer.Length < PACKETMAX_SIZE)
                    {
                        //匹配队列最后一条消息 
                        Array.Copy(buffer, 0, _lastMsg.buffer, _lastMsg._len, buffer.Length);
                        _lastMsg._len += buffer.Length;
                        return;
                    }
                }
                // A queued message copies the buffer into its own PACKETMAX_SIZE array, so the
                // caller may reuse its array; a buffer longer than PACKETMAX_SIZE makes Array.Copy
                // throw.
                _Msg msg = new _Msg();
                Array.Copy(buffer, 0, msg.buffer, 0, buffer.Length);
                msg._len = buffer.Length;
                _sendMsgList.Enqueue(msg);		//消息添加到消息队列		
            }
            else
            {
                // When idle, the caller's array is sent without a copy, so it must stay unchanged
                // until the send completes.
                BenSend(buffer, buffer.Length);
            }
        }
    }

    public void Close()
    {
        if (_socket.Connected)
        {
            try
            {
                _socket.Shutdown(SocketShutdown.Both);
            }
            catch
            {
                Debug.Log("SocketShutDown 异常");
            }
        }
        _socket.Close();
        if (_sendMsgList != null)
            _sendMsgList.Clear();
    }

    /// <summary>
    /// Starts one SendAsync of the first length bytes of buffer and is always called with syncRoot
    /// held. A synchronous completion calls OnSendCallBack on the same thread; that method locks
    /// syncRoot again, which Monitor allows, and may chain straight into the next queued message.
    /// </summary>
    void BenSend(byte[] buffer, int length)
    {
        if (!_socket.Connected)
        {
            _isSendIng = false;
            return;
        }
        _isSendIng = true;
        _client_send.SetBuffer(buffer, 0, length);
        if (!_socket.SendAsync(_client_send))
        {
            OnSendCallBack(_socket, _client_send);
        }
    }

    void OnConnectCallBack(object sender, SocketAsyncEventArgs socketAsEventArgs)	//连接回调方法
    {
        //连接成功
        if (socketAsEventArgs.SocketError == SocketError.Success)
        {
            // The connect args are not reused, so their handler is detached here.
            socketAsEventArgs.Completed -= new EventHandler<SocketAsyncEventArgs>(OnConnectCallBack);

            _client_send = new SocketAsyncEventArgs();
            _client_send.Completed += new EventHandler<SocketAsyncEventArgs>(OnSendCallBack);
            _sendMsgList = new Queue<_Msg>(MAX_QUEUE);

            _client_accept = new SocketAsyncEventArgs();
            _client_accept.SetBuffer(new byte[BUFFER_SIZE], 0, BUFFER_SIZE);
            _client_accept.Completed += new EventHandler<SocketAsyncEventArgs>(OnReadCallBack);

            // The first receive is posted before _ConneSuccess runs.
            if (!_socket.ReceiveAsync(_client_accept))
            {
                OnReadCallBack(_socket, _client_accept);
            }
            if (_ConneSuccess != null)
            {
                _ConneSuccess();
                // Cleared after the call, so the success callback fires once per ConnetToServer.
                _ConneSuccess = null;
            }
        }
        else
        {
            OnConnectFail();
        }
    }
    void OnReadCallBack(object sender, SocketAsyncEventArgs socketAsEventArgs)
    {

        // A zero BytesTransferred with Success means the peer closed the connection, and it takes
        // the else branch like an error.
        if (socketAsEventArgs.SocketError == SocketError.Success && socketAsEventArgs.BytesTransferred > 0)
        {
            try
            {
                OnRead(socketAsEventArgs.Buffer, socketAsEventArgs.BytesTransferred);
            }
            catch (Exception exce)
            {
                Debug.Log("Socket消息错误:" + exce.Message);
            }
            // Each new receive buffer is shortened by the bytes OnRead kept, so appending them
            // after that leftover never passes the 4096-byte _buffer. Example: 100 kept bytes give
            // a 3996-byte receive. Exceptions from OnRead are only logged, and receiving goes on.
            _client_accept.SetBuffer(new byte[BUFFER_SIZE - _offsetBuf], 0, BUFFER_SIZE - _offsetBuf);
            if (!_socket.ReceiveAsync(socketAsEventArgs))		//投递接受请求
            {
                OnReadCallBack(_socket, socketAsEventArgs);
            }
        }
        else
        {
            Close();
            // Close runs first; OnConnectLost is skipped only for OperationAborted and
            // Interrupted, so a zero-byte read, whose error is Success, still reports a lost
            // connection.
            if (socketAsEventArgs.SocketError != SocketError.OperationAborted && socketAsEventArgs.SocketError != SocketError.Interrupted)
            {
                OnConnectLost();
            }
        }
    }

    object syncRoot = new object();// 同步锁

    void OnSendCallBack(object sender, SocketAsyncEventArgs socketAsEventArgs)	//发送完成回调方法
    {
        // After each send, an empty queue marks the sender idle; otherwise the next message is
        // dequeued and its first _len bytes are sent.
        lock (syncRoot)
        {
            if (socketAsEventArgs.SocketError != SocketError.Success)
            {
                return;
            }
            if (_sendMsgList.Count == 0)
            {
                _isSendIng = false;
                return;
            }
            _Msg msg = _sendMsgList.Dequeue();
            byte[] b = msg.buffer;
            BenSend(b, msg._len);
        }

    }

    protected virtual void OnConnectFail()
    {

    }

    protected virtual void OnConnectLost()
    {

    }

    protected virtual void OnRead(byte[] buffer, int length)	//数据处理回调方法
    {

    }

    /// <summary>
    /// A fixed PACKETMAX_SIZE buffer filled up to _len bytes; one instance may hold several packed
    /// packets.
    /// </summary>
    class _Msg
    {
        public int _len = 0;
        public byte[] buffer = new byte[PACKETMAX_SIZE];
    }
}
