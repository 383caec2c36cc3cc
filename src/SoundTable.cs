/// <summary>
/// Sound ids of the robber (Zwei), played through BaseMonsterBehaviour.PlaySound. They sit in the
/// ghost's range (204xx), the monster the robber is built on.
/// </summary>
public static class SoundTable
{
    public const int eZwei_Throw1 = 20402;
    public const int eZwei_Attack = 20403;
}
