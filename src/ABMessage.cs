/*
 * Defines a message record and the base type for its payload. The full ABMessage constructor
 * stores the result of data.clone(), which is null in the base ABMessageData, so a queued message
 * keeps payload content only when a subclass overrides clone().
 */
using System;

#region Message

public struct ABMessage
{
    /// <summary>
    /// 消息内容
    /// </summary>
    public int mMessage;
    /// <summary>
    /// 发送的时间
    /// </summary>
    public Int32 mTimeStampSent;
    /// <summary>
    /// 如果时间小于0，立刻执行
    /// </summary>
    public Int32 mTimeExpired;
    /// <summary>
    /// 消息的数据
    /// </summary>
    public ABMessageData mData;
    /// <summary>
    /// 接收者
    /// </summary>
    public ABCmdTarget mReceiverInfo;

    /// <summary>
    /// Stores the data reference as given, unlike the four-argument constructor, which stores a
    /// clone.
    /// </summary>
    public ABMessage(ABMessageData data)
    {
        mMessage = 0;
        mTimeStampSent = 0;
        mTimeExpired = 0;
        mReceiverInfo = null;
        mData = data;
    }
    public ABMessage(ABCmdTarget target, int msg, ref ABMessageData data, int expire)
    {
        mMessage = msg;
        // Throws if data is null; with a plain ABMessageData this stores null.
        mData = data.clone();
        mReceiverInfo = target;
        mTimeExpired = expire;
        mTimeStampSent = 0;
    }
}
#endregion

#region 消息数据转递
public class ABMessageData
{
    public ABMessageData()
    {
    }

    public virtual ABMessageData clone()
    {
        return null;
    }

    ~ABMessageData()
    {
    }
}
#endregion
