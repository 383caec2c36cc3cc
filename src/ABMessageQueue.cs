/*
 * Singleton store of delayed messages in three lists by priority. Each list is kept sorted by due
 * time, which is the send time plus the expire delay, in whole milliseconds of Time.time. insert
 * stamps the send time and places the message after every entry due at or before it. getMessage
 * returns at most one message per call: it checks high, then normal, then low, and pops a head
 * only once its due time has strictly passed.
 */
using System.Collections.Generic;

internal class ABMessageQueue
{
	private static ABMessageQueue instance;

	private List<ABMessage> mHighPriority = new List<ABMessage>();

	private List<ABMessage> mNormalPriority = new List<ABMessage>();

	private List<ABMessage> mLowPriority = new List<ABMessage>();

	~ABMessageQueue()
	{
		mHighPriority.Clear();
		mNormalPriority.Clear();
		mLowPriority.Clear();
	}

	public void insert(ref ABMessage msg, ABMessagePriority msgP)
	{
		// A priority value outside the three cases matches nothing, and the message is dropped.
		switch (msgP)
		{
		case ABMessagePriority.Priority_High:
			insert(ref msg, mHighPriority);
			break;
		case ABMessagePriority.Priority_Normal:
			insert(ref msg, mNormalPriority);
			break;
		case ABMessagePriority.Priority_Low:
			insert(ref msg, mLowPriority);
			break;
		}
	}

	public bool getMessage(ref ABMessage msg)
	{
		int tick = (int)(UnityEngine.Time.time * 1000f);
		// The || short-circuits. A lower list is read only when no higher list has a due head, and
		// a high list whose head is not yet due does not block the normal list.
		bool result = getMessage(ref msg, mHighPriority, tick) || getMessage(ref msg, mNormalPriority, tick) || getMessage(ref msg, mLowPriority, tick);
		return result;
	}

	public static ABMessageQueue getInstance()
	{
		if (instance == null)
		{
			instance = new ABMessageQueue();
		}
		return instance;
	}

	private void insert(ref ABMessage msg, List<ABMessage> msgQueue)
	{
		int now = (int)(1000f * UnityEngine.Time.time);
		if (msgQueue.Count > 0)
		{
			List<ABMessage>.Enumerator enumerator = msgQueue.GetEnumerator();
			// Example: at 5000 ms with mTimeExpired 200, expireTick is 5200. Entries due at 5200
			// or earlier stay ahead, so messages with equal due times keep arrival order.
			int expireTick = msg.mTimeExpired + now;
			int index = 0;
			while (enumerator.MoveNext())
			{
				ABMessage current = enumerator.Current;
				if (current.mTimeExpired + current.mTimeStampSent <= expireTick)
				{
					index++;
					continue;
				}
				break;
			}
			msg.mTimeStampSent = now;
			msgQueue.Insert(index, msg);
		}
		else
		{
			msg.mTimeStampSent = now;
			msgQueue.Add(msg);
		}
	}

	private bool getMessage(ref ABMessage msg, List<ABMessage> msgQueue, int tick)
	{
		if (msgQueue.Count > 0)
		{
			ABMessage first = msgQueue[0];
			// The comparison is strict, so a message posted with expire 0 at tick t is returned no
			// earlier than tick t+1.
			if (tick > first.mTimeExpired + first.mTimeStampSent)
			{
				msg = first;
				msgQueue.RemoveAt(0);
				return true;
			}
		}
		return false;
	}
}
