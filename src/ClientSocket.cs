/*
 * Adds the game's packet framing to BaseSocket, with one Rc4 instance per direction. SendMsg fills
 * the 6-byte header that MsgPacket reserves, runs _sendRc4.Process over everything after the
 * length field and sends the result. OnRead rebuilds packets from the byte stream, runs
 * _readRc4.Process over each, checks ENCODE and queues each packet as a MsgPacket on EventManager.
 * A failed or lost connection becomes an inside message and sets bActive to false, so later sends
 * report the loss instead.
 */
using System;

public class ClientSocket : BaseSocket
{
    public const ushort IPHLEN				= 2;
    public const ushort ICMDLEN				= 4;
    public const ushort ENCODE              = 54321;

    //这两类RC4是为了通讯的双向性
    public Rc4 _readRc4;
    public Rc4 _sendRc4;
    public bool bActive = true;

    public ClientSocket()
    {
        bActive = true;
        _buffer = new byte[BUFFER_SIZE];
        _readRc4 = new Rc4(Rc4._keys);
        _sendRc4 = new Rc4(Rc4._keys);
        EventManager.Inst().Bind(INSIDE_MSG_AGREEMENT.SERVER_CONNET_LOST, OnConnectLostMSG);
    }

    public void SendMsg(MsgPacket msg)
    {
        if (!bActive)
        {
            OnConnectLostMSG();
            return;
        }
        // The header is three ushorts written through UpdateData: the length of everything after
        // the length field, then ENCODE, then cmd. Example: 10 payload bytes give size 16, so len
        // is 14.
        ushort len = (ushort)(msg.GetSize() - IPHLEN);
        msg.UpdateData(BitConverter.GetBytes(len), 0, IPHLEN);
        msg.UpdateData(BitConverter.GetBytes(ENCODE), 2, IPHLEN);
        msg.UpdateData(BitConverter.GetBytes(msg._cmd), 4, IPHLEN);
        byte[] b = msg.getBytes();
        _sendRc4.Process(b, len, IPHLEN);
        SendTo(b);
    }

    protected override void OnRead(byte[] buffer, int length)	//数据处理回调方法
    {
        if (length > 0)
        {
            // buflen counts the kept bytes plus the new ones; for example, 10 kept bytes and a
            // 90-byte read give 100, with the kept bytes already at the front of _buffer.
            ushort buflen = (ushort)(length + _offsetBuf);
            //buf中未曾解析的读数据地址偏移。
            ushort pos = 0;
            Array.Copy(buffer, 0, _buffer, _offsetBuf, length);
            //因为tcp是保证数据时按序到达的，但可能会有多个完整包以及截尾、截头的包
            while (pos + IPHLEN < buflen)
            {
                //返回了包的数据大小，主要的包大小
                ushort msglen = ReadUShort(_buffer, pos);

                //packet head错误， 小于4，大于1430，可能数据错误
                if (msglen < ICMDLEN || msglen > (PACKETMAX_SIZE - IPHLEN))
                {
                    // A length outside 4..1430 means the stream is out of step; pos = buflen drops
                    // all buffered bytes and leaves _offsetBuf at 0.
                    pos = buflen;
                    break;
                }
                //包不完整，等待后续数据
                if (pos + IPHLEN + msglen > buflen)
                {
                    //还原包头字节顺序
                    Array.Reverse(_buffer, pos, IPHLEN);
                    // ReadUShort had swapped the length bytes in place, and the swap above
                    // restores them so the next pass reads the same length; the tail is moved to
                    // the front below.
                    break;
                }
                pos += IPHLEN;

                // Process gets msglen bytes starting just after the length field, the same range
                // SendMsg passes to _sendRc4.
                _readRc4.Process(_buffer, msglen, pos);
                ushort encode = ReadUShort(_buffer, pos);
                pos += IPHLEN;
                ushort cmd = ReadUShort(_buffer, pos);
                pos += IPHLEN;

                //校验码错误
                if (encode != ENCODE)
                {
                    // A wrong ENCODE also drops everything buffered.
                    pos = buflen;
                    break;
                }
                MsgPacket msg = new MsgPacket();
                // The payload is msglen minus the 4 bytes of ENCODE and cmd. It is appended after
                // the packet's reserved 6-byte header, and Reset points reading at it.
                msg.CopyByte(_buffer, pos, msglen - ICMDLEN);
                msg._cmd = cmd;
                msg.Reset();
                // Queued only; the bound handler runs when EventManager.update is called.
                EventManager.Inst().OnReadMsg(msg);
                pos = (ushort)(pos + msglen - ICMDLEN);
            }
            if (buflen != pos)
            {
                // Moves the unparsed tail to the front so the next read appends after it, for
                // example 10 leftover bytes at positions 90..99 move to 0..9.
                Array.Copy(_buffer, pos, _buffer, 0, buflen - pos);
            }
            _offsetBuf = (ushort)(buflen - pos);
        }
    }

    protected override void OnConnectLost()
    {
        EventManager.Inst().OnReadMsg(INSIDE_MSG_AGREEMENT.SERVER_CONNET_LOST);
        bActive = false;
    }

    protected override void OnConnectFail()
    {
        EventManager.Inst().OnReadMsg(INSIDE_MSG_AGREEMENT.CONNET_SERVER_FAIL);
        bActive = false;
    }

    void OnConnectLostMSG()
    {
        if (GameGlobal.login != null)
        {
            GameGlobal.login.OnConnectLost();
        }
        bActive = false;
    }


    /// <summary>
    /// Swaps the two bytes in place to read a big-endian value, so the buffer is changed.
    /// </summary>
    ushort ReadUShort(byte[] buffer, int index)
    {
        Array.Reverse(buffer, index, 2);
        return BitConverter.ToUInt16(buffer, index);
    }
    /// <summary>
    /// Notifies at once through OnConnectLostMSG rather than through the queued inside message.
    /// </summary>
    public void ShutNetdown()
    {
        Close();
        OnConnectLostMSG();
    }
}
