/*
 * Singleton message hub. Network code queues received MsgPackets and internal connection events,
 * and update() later runs the handler bound to each command on whatever thread calls it. Packets
 * are queued under syncRoot because they arrive from socket completion threads. Each command keeps
 * at most one handler.
 */
using System.Collections.Generic;
using UnityEngine;
public class EventManager
{
    public delegate void EventDelegate(MsgPacket msg);
    public delegate void InsideEventDelegate();

    private EventManager()
    {
        _methodList = new Dictionary<ushort, EventDelegate>();
        _insidemethodList = new Dictionary<ushort, InsideEventDelegate>();
    }
    private static EventManager _self = null;
    public static EventManager Inst()
    {
        // Created on the first call to Inst.
        if (_self == null)
        {
            _self = new EventManager();
        }
        return _self;
    }
    /// <summary>
    /// 消息绑定事件
    /// </summary>
    Dictionary<ushort, EventDelegate> _methodList;

    Dictionary<ushort, InsideEventDelegate> _insidemethodList;

    /// <summary>
    /// 接收到的包消息列表
    /// </summary>
    Queue<MsgPacket> _MsgList = new Queue<MsgPacket>();
    object syncRoot = new object();
    public void Bind(PUBLIC_AGREEMENT cmd, EventDelegate method)
    {
        // The indexer assignment replaces any handler already bound to cmd.
        _methodList[(ushort)cmd] = method;
    }
    public void Bind(INSIDE_MSG_AGREEMENT cmd, InsideEventDelegate method)
    {
        _insidemethodList[(ushort)cmd] = method;
    }
    /// <summary>
    /// Only packet handlers can be removed; inside-event handlers stay bound.
    /// </summary>
    public void Remove(ushort cmd)
    {
        _methodList.Remove(cmd);
    }
    public void OnReadMsg(MsgPacket msg)
    {
        lock (syncRoot)
        {
            _MsgList.Enqueue(msg);
        }
    }

    /// <summary>
    /// 内部消息列表
    /// </summary>
    Queue<ushort> _insideMsgList = new Queue<ushort>();
    public void OnReadMsg(INSIDE_MSG_AGREEMENT cmd)
    {
        _insideMsgList.Enqueue((ushort)cmd);
    }

    public void update()
    {
        // Packets are drained before inside events, so packets queued by then are handled before a
        // queued connection-lost event.
        while (_MsgList.Count > 0)
        {
            MsgPacket msg;
            lock (syncRoot)
            {
                msg = _MsgList.Dequeue();
            }
            if (_methodList.ContainsKey(msg._cmd))
            {
                _methodList[msg._cmd](msg);
            }else{
                // A packet with no bound handler is logged and dropped; an inside event with no
                // handler is dropped silently below.
                Debug.Log(msg._cmd +" :为空指令********************************************************************");
            }
        }

        while (_insideMsgList.Count > 0)
        {
            ushort i = _insideMsgList.Dequeue();
            if (_insidemethodList.ContainsKey(i))
                _insidemethodList[i]();
        }
    }

    /// <summary>
    /// Clears pending messages but keeps all bindings.
    /// </summary>
    public void Destroy()
    {
        _insideMsgList.Clear();
        _MsgList.Clear();
    }

}
