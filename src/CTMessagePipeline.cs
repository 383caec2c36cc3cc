/*
 * Static entry point for message delivery. postMessage and postMessageEx queue a message in the
 * ABMessageQueue singleton. UpdateMessage pulls at most one due message per call and calls
 * processMsg on its receiver. sendMessage delivers at once: on the first call for an object it
 * walks the map chain from the attributed type, calls each entry whose handle is that object and
 * caches those entries in cacheTable. Later calls read the cache, and RemoveCacheTableObject drops
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CTMessagePipeline
{
	private static Hashtable cacheTable = new Hashtable();

	public static void postMessage(ABCmdTarget target, int msg, ABMessagePriority ePriority, ref ABMessageData data)
	{
		if (target != null)
		{
			ABMessageQueue messageQueue = ABMessageQueue.getInstance();
			// An expire of 0 makes the message due on the first tick after posting.
			ABMessage message = new ABMessage(target, msg, ref data, 0);
			messageQueue.insert(ref message, ePriority);
		}
	}

	public static void postMessageEx(ABCmdTarget target, int msg, ABMessagePriority ePriority, ref ABMessageData data, int expire)
	{
		if (target != null)
		{
			ABMessageQueue messageQueue = ABMessageQueue.getInstance();
			ABMessage message = new ABMessage(target, msg, ref data, expire);
			messageQueue.insert(ref message, ePriority);
		}
	}

	public static void RemoveCacheTableObject(object target)
	{
		if (cacheTable.ContainsKey(target))
		{
			cacheTable.Remove(target);
		}
	}

	public static void sendMessage(object target, int msg, ref ABMessageData data)
	{
		// The cached list is fixed at the first delivery, so handlers registered later for this
		// object are not seen until its cache entry is removed.
		if (cacheTable.ContainsKey(target))
		{
			List<_MessageEntry> list = cacheTable[target] as List<_MessageEntry>;
			foreach (_MessageEntry item in list)
			{
				item.delegateMsgFun(msg, ref data);
			}
		}
		else
		{
			Type type = target.GetType();
			// Climbs to the first type carrying any custom attribute and returns silently if none
			// exists. That first attribute is then cast to MessageClassAttribute.
			while (type.GetCustomAttributes(false) == null || type.GetCustomAttributes(false).Length <= 0)
			{
				type = type.BaseType;
				if (type == null)
				{
					return;
				}
			}
			MessageClassAttribute messageClassAttribute = (MessageClassAttribute)type.GetCustomAttributes(false)[0];
			if (target != null)
			{
				_MessageMap messageMap = messageClassAttribute.MessageMap(type);
				// The walk starts at the parent map registered for type and follows _basemap links
				// until null.
				messageMap = messageMap._ParentMap(type);
				List<_MessageEntry> entries = new List<_MessageEntry>();
				do
				{
					if (messageMap._messages != null)
					{
						foreach (_MessageEntry message in messageMap._messages)
						{
							if (message.handle.Equals(target))
							{
								message.delegateMsgFun(msg, ref data);
								entries.Add(message);
							}
						}
					}
					messageMap = (_MessageMap)messageMap._basemap;
				}
				while (messageMap != null);
				// Objects with no matching entries are not cached, so each call for them scans the
				// maps again.
				if (entries.Count > 0)
				{
					cacheTable.Add(target, entries);
				}
			}
		}
	}

	public static void UpdateMessage()
	{
		ABMessageQueue messageQueue = ABMessageQueue.getInstance();
		// This message is only a placeholder; getMessage overwrites it when a due message exists.
		ABMessage msg = new ABMessage((ABMessageData)null);
		if (messageQueue.getMessage(ref msg) && msg.mReceiverInfo != null)
		{
			msg.mReceiverInfo.processMsg(msg.mMessage, ref msg.mData);
		}
	}
}
