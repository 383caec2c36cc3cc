/*
 * Base MonoBehaviour for components that handle messages. MessageFun registers the methods marked
 * with MessageFunAttribute into per-type message maps. sendMessage hands dispatch to
 * CTMessagePipeline, which caches the matched entries for each object. GetMessageMap keeps one map
 * per type name in a static table that all instances share. The finalizer removes this object's
 * cached entries from the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class ABCmdBehaviour : UnityEngine.MonoBehaviour
{
	private static Dictionary<string, _MessageMap> _msgmapTable = new Dictionary<string, _MessageMap>();

	~ABCmdBehaviour()
	{
		CTMessagePipeline.RemoveCacheTableObject(this);
	}

	protected void MessageFun<T>(Type type, OnMsg delMsgFun) where T : ABCmdBehaviour
	{
		T t = this as T;
		Type baseType = type.BaseType;
		_MessageMap msgMap;
		// When T is ABCmdBehaviour itself, the map comes from the static table keyed by the
		// runtime type's name. Otherwise it comes from the MessageClassAttribute on type's base
		// type, which must be the first custom attribute there or the cast throws.
		if (typeof(T).Equals(typeof(ABCmdBehaviour)))
		{
			msgMap = t.GetMessageMap(base.GetType());
		}
		else
		{
			MessageClassAttribute messageClassAttribute = (MessageClassAttribute)baseType.GetCustomAttributes(false)[0];
			msgMap = messageClassAttribute.MessageMap(baseType);
		}
		MessageClassAttribute messageClassAttribute2 = (MessageClassAttribute)type.GetCustomAttributes(false)[0];
		// type's own map is attached under type.Name as a parent of msgMap, so the pipeline can
		// reach it later through _ParentMap.
		msgMap.SetParentMap(type.Name, messageClassAttribute2.MessageMap(type));
		MethodInfo[] methods = type.GetMethods();
		foreach (MethodInfo methodInfo in methods)
		{
			// Only methods declared directly on type are registered; inherited methods are
			// skipped, so each level of the hierarchy registers its own handlers.
			if (!methodInfo.DeclaringType.Equals(type))
			{
				continue;
			}
			object[] array = methodInfo.GetCustomAttributes(false);
			foreach (object obj in array)
			{
				if (obj is MessageFunAttribute)
				{
					MessageFunAttribute messageFunAttribute = obj as MessageFunAttribute;
					messageFunAttribute.InitMessageMap(delMsgFun, msgMap, this);
				}
			}
		}
	}

	public _MessageMap GetMessageMap(Type t)
	{
		// The table is keyed by the short type name, not the full name.
		if (_msgmapTable.ContainsKey(t.Name))
		{
			return _msgmapTable[t.Name];
		}
		_MessageMap messageMap = new _MessageMap();
		messageMap._ClassType = typeof(ABCmdBehaviour);
		_msgmapTable[t.Name] = messageMap;
		return messageMap;
	}

	public void sendMessage(object target, int msg, ref ABMessageData data)
	{
		CTMessagePipeline.sendMessage(target, msg, ref data);
	}

	public virtual void processMsg(int msg, ref ABMessageData data)
	{
	}
}
