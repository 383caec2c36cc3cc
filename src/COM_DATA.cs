/*
 * Message payload with int, float, vector and object slots; clone copies all four into a new
 * instance, sharing the object reference.
 */
using UnityEngine;

/// <summary>
/// 为了减少垃圾的产生，请尽量在需要对象的时候new一个对象出来，不要造成浪费
/// </summary>
public class COM_DATA : ABMessageData
{
    public static COM_DATA EMPTY = new COM_DATA();
    public int iValue;
    public float fValue;
    public Vector3 vValue;
    public object data;

    public override ABMessageData clone()
    {
        COM_DATA cp = new COM_DATA();
        cp.iValue = this.iValue;
        cp.fValue = this.fValue;
        cp.vValue = this.vValue;
        cp.data = this.data;

        return cp;
    }
}
