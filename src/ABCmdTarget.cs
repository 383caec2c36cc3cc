using System;
using System.Collections.Generic;
using System.Reflection;

public class ABCmdTarget
{
    private static Dictionary<string, _MessageMap> _msgmapTable = new Dictionary<string, _MessageMap>();

    public ABCmdTarget()
    {

    }

    // What is Message? how to recieve and handle?
    /// <summary>
    /// 用于一般的Message处理
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="data"></param>
    virtual public void processMsg(int msg, ref ABMessageData data)
    {

    }

    ~ABCmdTarget()
    {
        // Runs on the finalizer thread, so the pipeline cache removal happens whenever the object
        // is collected.
        CTMessagePipeline.RemoveCacheTableObject(this);
    }

    #region private

    public _MessageMap GetMessageMap(Type t)
    {
        if (_msgmapTable.ContainsKey(t.Name))
        {
            return _msgmapTable[t.Name];
        }
        else
        {
            _MessageMap mm = new _MessageMap();
            // A map created here is tagged with ABCmdTarget as its class type, whatever t is.
            mm._ClassType = typeof(ABCmdTarget);
            _msgmapTable[t.Name] = mm;
            return mm;
        }
    }

    /// <summary>
    /// T 表示父类，type是派生类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="type"></param>
    /// <param name="delMsgFun"></param>
    protected void MessageFun<T>(Type type, OnMsg delMsgFun)
        where T : ABCmdTarget
    {
        T _origin = this as T;
        //type:Derived class
        Type _basetype = type.BaseType;	//base class's name

        _MessageMap _pmsgmap;

        //message map table from derived class to base class
        if (typeof(T).Equals(typeof(ABCmdTarget)))
        {
            _pmsgmap = _origin.GetMessageMap(this.GetType());
        } // if you are not the base class ,this belong to Message intropection
        else
        {
            MessageClassAttribute ch = (MessageClassAttribute)(_basetype.GetCustomAttributes(false))[0];
            _pmsgmap = ch.MessageMap(_basetype);
        }

        MessageClassAttribute ar = (MessageClassAttribute)(type.GetCustomAttributes(false))[0];
        // Links the derived type's map under the chosen map, keyed by the derived type's short
        // name.
        _pmsgmap.SetParentMap(type.Name, ar.MessageMap(type));

        //handle methods of the derived class
        MethodInfo[] m = type.GetMethods();

        // Every public method carrying MessageFunAttribute gets the same delegate and this object
        // as handle.
        foreach (MethodInfo mi in m)
        {
            object[] obj = mi.GetCustomAttributes(false);
            foreach (object macro in obj)
            {
                if (macro is MessageFunAttribute)
                {
                    MessageFunAttribute me = macro as MessageFunAttribute;
                    me.InitMessageMap(delMsgFun, _pmsgmap, this);
                }
            }
        }

    }
	#endregion
	
    /// <summary>
    /// 应该在当前链表中发送命令
    /// </summary>
    /// <param name="target">要发送到ABCmdTarget</param>
    /// <param name="msg"></param>
    /// <param name="data"></param>
    public void sendMessage(object target, int msg, ref ABMessageData data)
    {
        CTMessagePipeline.sendMessage(target, msg, ref data);
    }
}
