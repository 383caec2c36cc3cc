using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 
/// Messenger
/// Define a messaging sytem that takes care of decoupling objects who doesn't have references to each other.
/// </summary>
public static class Messenger
{
    /// <summary>
    /// Use the event name as the key to retrieve the actual
    /// delegates stored in the hash table.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	
	/// <summary>
	/// Adds the listener.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="handler">Handler.</param>
	public static void AddListener(string eventType, Callback handler)
	{
		// Only add and remove take the lock. Invoke reads the table without it.
		lock(eventTable)
		{	
			// Add blank delegate if event Type not exsit
			if (!eventTable.ContainsKey(eventType))
			{
				eventTable.Add(eventType, null);
			}
			// Combine with a null entry returns the handler alone. Every entry must be a Callback,
			// or the cast throws.
			eventTable[eventType] = (Callback) Delegate.Combine((Callback) eventTable[eventType], handler);
		}
	}
	
	/// <summary>
	/// Removes the listener.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="handler">Handler.</param>
	public static void RemoveListener(string eventType, Callback handler)
	{
		lock(eventTable)
		{
			if (eventTable.ContainsKey(eventType))
			{
				eventTable[eventType] = (Callback) Delegate.Remove((Callback) eventTable[eventType], handler);
				
				// When the last handler is removed the key is dropped, so Invoke becomes a no-op
				// for that name.
				if (eventTable[eventType] == null)
				{
					eventTable.Remove(eventType);
				}
			}
		}
	}
	
	/// <summary>
	/// Invoke the specified eventType.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	public static void Invoke(string eventType)
	{
		Delegate d;
		// An unknown event name does nothing. Delegates are immutable, so listeners added or
		// removed during a call do not affect that call.
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback callback = (Callback)d;
			
			if (callback != null)
			{
				// If a handler throws, the remaining handlers are skipped and the exception
				// reaches the caller.
				callback();
			}
		}
	}
}

/// <summary>
/// Each type argument gets its own table, so one event name in Messenger&lt;int&gt; and
/// Messenger&lt;long&gt; are separate events.
/// </summary>
public static class Messenger<T>
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	
	
	public static void AddListener(string eventType, Callback<T> handler)
	{	
		// Add blank delegate if event Type not exsit
		lock(eventTable)
		{
			if (!eventTable.ContainsKey(eventType))
			{
				eventTable.Add(eventType, null);
			}
			eventTable[eventType] = (Callback<T>) Delegate.Combine((Callback<T>) eventTable[eventType], handler);
		}
	}
	
	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		lock(eventTable)
		{
			if (eventTable.ContainsKey(eventType))
			{
				eventTable[eventType] = (Callback<T>) Delegate.Remove((Callback<T>) eventTable[eventType], handler);
				
				if (eventTable[eventType] == null)
				{
					eventTable.Remove(eventType);
				}
			}
		}
	}

	/// <summary>
	/// Invoke the specified eventType.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	
	public static void Invoke(string eventType, T arg1)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback<T> callback = (Callback<T>)d;
			
			if (callback != null)
			{
				callback(arg1);
			}
		}
	}
	
}
public static class Messenger<T, U>
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	
	
	public static void AddListener(string eventType, Callback<T, U> handler)
	{	
		lock(eventTable)
		{	// Add blank delegate if event Type not exsit
			if (!eventTable.ContainsKey(eventType))
			{
				eventTable.Add(eventType, null);
			}
			eventTable[eventType] = (Callback<T,U>) Delegate.Combine((Callback<T,U>) eventTable[eventType], handler);
		}
	}
	
	public static void RemoveListener(string eventType, Callback<T,U> handler)
	{
		lock(eventTable)
		{
			if (eventTable.ContainsKey(eventType))
			{
				eventTable[eventType] = (Callback<T,U>) Delegate.Remove((Callback<T,U>) eventTable[eventType], handler);
				
				if (eventTable[eventType] == null)
				{
					eventTable.Remove(eventType);
				}
			}
		}
	}

	/// <summary>
	/// Invoke the specified eventType.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	public static void Invoke(string eventType, T arg1, U arg2)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback<T,U> callback = (Callback<T,U>)d;
			
			if (callback != null)
			{
				callback(arg1, arg2);
			}
		}
	}
}


public static class Messenger<T, U, V>
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	
	
	public static void AddListener(string eventType, Callback<T, U, V> handler)
	{	
		lock(eventTable)
		{	// Add blank delegate if event Type not exsit
			if (!eventTable.ContainsKey(eventType))
			{
				eventTable.Add(eventType, null);
			}
			eventTable[eventType] = (Callback<T,U,V>) Delegate.Combine((Callback<T,U,V>) eventTable[eventType], handler);
		}
	}
	
	public static void RemoveListener(string eventType, Callback<T,U,V> handler)
	{
		lock(eventTable)
		{
			if (eventTable.ContainsKey(eventType))
			{
				eventTable[eventType] = (Callback<T,U,V>) Delegate.Remove((Callback<T,U,V>) eventTable[eventType], handler);
				
				if (eventTable[eventType] == null)
				{
					eventTable.Remove(eventType);
				}
			}
		}
	}
	
	/// <summary>
	/// Invoke the specified eventType.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	public static void Invoke(string eventType, T arg1, U arg2, V arg3)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback<T,U,V> callback = (Callback<T,U,V>)d;
			
			if (callback != null)
			{
				callback(arg1, arg2, arg3);
			}
		}
	}
}
