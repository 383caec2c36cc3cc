using UnityEngine;

/// <summary>
/// Sequential from 0, so inserting an entry shifts every later value.
/// </summary>
public enum ENMFORCETYPE
{
    EFT_NORMAL = 0, //瞬时力
    EFT_GRAVITY, //重力
    EFT_FRICTSLID, //滑动摩擦力
    EFT_FRICTROLL, //滚动摩擦力
    EFT_MAGNET, //磁场力
    EFT_DRIFT, //风力
    EFT_PULL, //弹簧力
    EFT_POSITION, //直接设置物体位置
    EFT_VELOCITY_CHANGE, //直接设置物体速度大小
    EFT_ONLYONE,

}
