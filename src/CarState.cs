/// <summary>
/// Bits of Car.CarState set by the car's state machine. They are the bits of CarLogicState for
/// the same states, so both enums can test one value; DEAD_P takes the free bit 2. NORMAL is no
/// bit at all: a normal car has none of the others, so "CarState == ACCLERATE" can hold while
/// the NormalState runs.
/// </summary>
public enum CarState : uint
{
    NORMAL = 0,
    DEAD_P = 1 << 2,
    ROTATE = 1 << 3,        // CarLogicState.CarRotate
    UPBOUND = 1 << 4,       // CarLogicState.CarBound
    MISSILE = 1 << 5,       // CarLogicState.CarBecomeMissile
    ACCLERATE = 1 << 10,    // CarLogicState.CarAccelerate
    LEFTBUNLOCK = 1 << 12,  // CarLogicState.CarLeftBound
    DEAD = 1 << 15,         // CarLogicState.CarDeath
    BACKFLIP = 1 << 16,     // CarLogicState.CarBackFlip
}
