using System;using UnityEngine;namespace Misc{public struct SteeringArgument{public enum SteeringDirection{Forth = 0,Still = 1,Back = 2}public float Rate;public SteeringDirection Direction;public bool Braking;public SteeringArgument(float rate, SteeringDirection direction, bool braking){this.Rate = rate;this.Direction = direction;this.Braking = braking;}public static SteeringArgument Default{get{return new SteeringArgument(0, SteeringDirection.Still, false);}}public static SteeringArgument Forth{get{return new SteeringArgument(0, SteeringDirection.Forth, false);}}public static SteeringArgument Back{get{return new SteeringArgument(0, SteeringDirection.Back, false);}}// Just braking
/// <summary>
/// Brake and NoOutputForce differ only in the Braking flag, and NoOutputForce equals Default. Rate
/// stays 0 in every preset.
/// </summary>
public static SteeringArgument Brake{get{return new SteeringArgument(0, SteeringDirection.Still, true);}}public static SteeringArgument NoOutputForce{get {return new SteeringArgument(0, SteeringDirection.Still, false);}}}}
