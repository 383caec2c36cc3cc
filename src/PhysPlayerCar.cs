using UnityEngine;

public interface CollisionCallback
{
    void OnHitFence(Collider colfrom, Collider colto);
    bool OnHitAnotherCar(btVehicleBase other, VehicleCollisionSide eSide);
}

/// <summary>
/// Sequential values, not bit flags like CarLogicState, so they are not combined.
/// </summary>
public enum CameraState
{
    CamNormal,
    CamBoosting,
    CamHitByMissile,
    CamShielded,          //Item 神盾
    CamHitByBanana,
    CamHitByTortoise,
    CamBecomeMissile,	//Item 火箭头
    CamInvincible,
    CamScaleBig,
    CamThunderCloud,	//Item 乌云
    CamHitWall,         //车子碰墙
    CamStatic,
    CamAni,				//剧情动画相机
    CamBound,	        //车子颠簸
    /// <summary>
    /// Same name as a CarLogicState flag but a different value, so do not cast between them.
    /// </summary>
    CarBigBound,        //车子大颠簸
    CarLeftRightBound,  //车左右颠簸
    CarDeath,           //车子死亡
    CamAccelerate,      //车子加速
    CamCarBounce      //车受到第三种状态的影响
}
