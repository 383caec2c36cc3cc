/*
 * Routes protobuf messages to handlers keyed by the simple name of the message type. RegistHandler
 * takes that type from the handler's second parameter and merges the handler into a multicast
 * chain under that name. ProcessMsg looks up the chain by the message's runtime type name and
 * invokes each delegate with the peer id and the message.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace CyvoRio
{
	public class NetHandlerRegistry
	{
		private Dictionary<string, Delegate> protoFuncs = new Dictionary<string,Delegate>();
		private static NetHandlerRegistry instance = null;
		static public NetHandlerRegistry Instance
		{
			get
			{
				if(instance == null) 
				{
					instance = new NetHandlerRegistry();
				}
				return instance;
			}
		}
		
		public void RegistHandler<T>(Handler<T> handler) 
		{
			Type t = ((System.Delegate)handler).Method.GetParameters()[1].ParameterType;
			
			if (protoFuncs.ContainsKey(t.Name))
			{
				// Removing before combining keeps the same handler from appearing twice in a chain
				// when it is registered again.
				protoFuncs[t.Name] = Delegate.Remove(protoFuncs[t.Name], (System.Delegate)handler);
				protoFuncs[t.Name] = Delegate.Combine(protoFuncs[t.Name], (System.Delegate)handler);
			}
			else
			{
				protoFuncs.Add(t.Name, (System.Delegate)handler);
			}
		}
		
		public void UnregistHandler<T>(Handler<T> handler)
		{
			Type t = ((System.Delegate)handler).Method.GetParameters()[1].ParameterType;
			
			if (protoFuncs.ContainsKey(t.Name))
			{
				// Removing the last delegate leaves null stored under the key, which FindHandler
				// returns and ProcessMsg treats as no handler.
				protoFuncs[t.Name] = Delegate.Remove(protoFuncs[t.Name], (System.Delegate)handler);
			}
		}
		
		public Delegate FindHandler(string msgName) 
		{
			if(protoFuncs.ContainsKey(msgName)) 
				return protoFuncs[msgName];
			return null;
		}
		
		public void ProcessMsg(string peerId, IMessageLite msg) 
		{
			Type t = msg.GetType();
			Delegate callFunc = NetHandlerRegistry.Instance.FindHandler(t.Name);
			if(callFunc == null) return;
			
			Delegate[] delegates = callFunc.GetInvocationList();
			if (delegates == null || delegates.Length < 1)
			{
				return;
			}
			foreach (Delegate d in delegates)
			{
				d.DynamicInvoke(peerId, msg); 	
			}
		}
	}
}
