using UnityEngine;

/// <summary>
/// NONE is -1, so MISSILE is 0 and COUNT is 25, the number of real prop types. All values are
/// implicit, so inserting a member renumbers everything after it.
/// </summary>
public enum ePropType
{
    NONE = -1,
    MISSILE,
    BANANA,                 //单个香蕉
    BANANA_THREE,           //三根香蕉
    TORTOISE,
    TORTOISE_RED,           //单个红龟壳
    TORTOISE_RED_THREE,     //三根红龟壳
    TORTOISE_GREEN,         //单个绿龟壳
    TORTOISE_GREEN_THREE,   //三根绿龟壳
    MUSHROOM_ONE,           //一个蘑菇
    MUSHROOM_TWO,           //两个蘑菇
    MUSHROOM_THREE,         //三个蘑菇
    MUSHROOM_GOLDERN,       //金蘑菇
    LUCKY_STAR,             //无敌星
    TORTOISE_BLUE,          //蓝龟壳
    BOMB,                   //随机产生三个道具的盒子（没有蓝龟壳）
    BOMB_EFFECT,            //炸弹特效
    LIGHTNING,              //雷电
    CHEAT_BOX,              //神秘盒子
    CUTTLE_FISH,            //乌贼
    MUSHROOM_BIG,           //巨型蘑菇
    QUAKE,                  //地刺车（地震）
    THUNDER_CLOUD,          //沉默云（一道乌云使玩家短时间不能使用道具）
    BLUE_TORTOISE_BOMB_EFFECT,  // 蓝龟壳爆炸效果
    BOX,                      //宝箱子（随机道具池）loot
    SPHERE,                      //战车主武器（随机道具池）
    COUNT
};
