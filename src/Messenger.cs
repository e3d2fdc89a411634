/*
 * Keeps one static table from event name to a chained Callback. AddListener appends a handler,
 * RemoveListener unchains it and drops the entry once the chain is empty, and Broadcast runs the
 * chain in the order the handlers were added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 消息回调
/// </summary>
public delegate void Callback();

/// <summary>
/// 消息中心
/// </summary>
public static class Messenger
{
    /// <summary>
    /// 事件表：事件名 → 监听者
    /// </summary>
    public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    /// <summary>
    /// 添加监听
    /// </summary>
    public static void AddListener(string eventType, Callback handler)
    {
        // An unknown name leaves d null, and null plus handler is just the handler.
        eventTable.TryGetValue(eventType, out Delegate d);
        eventTable[eventType] = (Callback)d + handler;
    }

    /// <summary>
    /// 移除监听，最后一个移除后事件也移除
    /// </summary>
    public static void RemoveListener(string eventType, Callback handler)
    {
        // An event with no entry throws here; removing a handler that is not chained leaves the
        // chain unchanged.
        Delegate d = (Callback)eventTable[eventType] - handler;
        if (d == null)
        {
            eventTable.Remove(eventType);
        }
        else
        {
            eventTable[eventType] = d;
        }
    }

    /// <summary>
    /// 广播：没有监听者时不做事
    /// </summary>
    public static void Broadcast(string eventType)
    {
        if (eventTable.TryGetValue(eventType, out Delegate d))
        {
            ((Callback)d)();
        }
    }

    /// <summary>
    /// 清空所有监听
    /// </summary>
    public static void Cleanup()
    {
        eventTable.Clear();
    }
}
