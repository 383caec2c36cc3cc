using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class _MessageMap
{
    public Type _ClassType;
    public List<_MessageEntry> _messages;
    public object _basemap; //base class map
    private Dictionary<string, object> _parentmap; //parent class map or virtual class map

    public _MessageMap()
    {

    }
    public void SetParentMap(string _typename, object map)
    {
        if (null == _parentmap)
            _parentmap = new Dictionary<string, object>();

        // The first map registered under a name is kept; later ones are ignored.
        if (!_parentmap.ContainsKey(_typename)) //only exists once
        {
            _parentmap[_typename] = map;
        }
    }

    // from the current derived class traverse to the class type type
    public _MessageMap _ParentMap(Type type)
    {
        return TraverseParent(this, type);
    }

    /// <summary>
    /// Depth-first search through parent maps by type name; returns null when no map in the tree
    /// has that type.
    /// </summary>
    private _MessageMap TraverseParent(_MessageMap e, Type type)
    {
        if (e._ClassType.Equals(type))
            return e;
        else
        {
            if (null != e._parentmap)
            {
                if (e._parentmap.ContainsKey(type.Name))
                {
                    return e._parentmap[type.Name] as _MessageMap;
                }
                else
                {
                    foreach (KeyValuePair<string, object> pair in e._parentmap)
                    {
                        _MessageMap ch = TraverseParent(pair.Value as _MessageMap, type);
                        if (ch != null)
                        {
                            return ch;
                        }
                    }
                }
            }
        }
        return null;
    }
}

#region Attributes

/// <summary>
/// Message Map declarations for instances processing messages.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class MessageClassAttribute : Attribute
{
    /// <summary>
    /// Keyed by the short type name, so two types with the same name in different namespaces share
    /// one map.
    /// </summary>
    private static Dictionary<string, _MessageMap> _msgmapTable = new Dictionary<string, _MessageMap>();

    /// <summary>
    /// attribute of derived Class
    /// single pattern
    /// </summary>
    /// <param name="t">derived class type</param>
    public MessageClassAttribute(Type t)
    {
        // Only the first attribute construction for a name creates the map; later ones reuse it.
        if (!_msgmapTable.ContainsKey(t.Name))
        {
            _MessageMap mm = new _MessageMap();
            mm._ClassType = t;
            _msgmapTable[t.Name] = mm;
        }
    }

    public _MessageMap MessageMap(Type t)
    {
        if (_msgmapTable.ContainsKey(t.Name))
        {
            return _msgmapTable[t.Name];
        }
        else
        {
            return null;
        }
    }
}

[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
public class MessageFunAttribute : Attribute
{
    public OnMsg delegateMsgFun; //Message function delegates

    public _MessageMap _Derivedmsgmap;
    private Type type;

    /// <summary>
    /// Message Fun declarations for instances processing messages wrapped fun.
    /// _DerivedClass is the object of Derived Class
    /// </summary>
	
    public MessageFunAttribute(Type _DerivedClass)
    {
        // Requires the type's first custom attribute to be MessageClassAttribute; otherwise the
        // cast throws.
        MessageClassAttribute ch = (MessageClassAttribute)(_DerivedClass.GetCustomAttributes(false))[0];
        _Derivedmsgmap = ch.MessageMap(_DerivedClass);  //create the derivedClass's Messagemap
        type = _DerivedClass;
    }

    /// <summary>
    /// delegateMsgFun is a function instance
    /// </summary>
    /// <param name="delMsgFun"></param>
    public void InitMessageMap(OnMsg delegateMsgFun, object _base, object _handle)
    {
        _MessageEntry me;
        me = new _MessageEntry();
        // Every entry gets message id 0.
        me._MsgID = 0; //the ID is 0

        me.delegateMsgFun = delegateMsgFun;  //NO send Msg
        me.handle = _handle;

        // Each call overwrites the base map and class type, so the last registration wins.
        _Derivedmsgmap._basemap = _base;
        _Derivedmsgmap._ClassType = type; //default is Object.mark sure that Object is always in the hierarchy at first


        if (null == _Derivedmsgmap._messages)
            _Derivedmsgmap._messages = new List<_MessageEntry>();

        _Derivedmsgmap._messages.Add(me);
    }
}
#endregion
