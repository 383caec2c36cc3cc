using UnityEngine;

/// <summary>
/// How hard a car is pushed aside when two cars collide. Rows are the car's own momentum bucket,
/// columns the other car's (mass * speed / 10000, 12 for a car with maximum collider mass). Equal
/// momenta push each other a little (2); each bucket the other car has more adds 4, up to 50; the
/// car with more momentum is not pushed (0). CarCollisionDetection turns the offset into slide
/// time, speed loss and distance (0.3 * offset * bound radius).
/// </summary>
public static class CollisionTable
{
    private const int BUCKET_COUNT = 13;

    private static readonly float[,] s_Offsets = new float[BUCKET_COUNT, BUCKET_COUNT]
    {
        {  2f,  6f, 10f, 14f, 18f, 22f, 26f, 30f, 34f, 38f, 42f, 46f, 50f },
        {  0f,  2f,  6f, 10f, 14f, 18f, 22f, 26f, 30f, 34f, 38f, 42f, 46f },
        {  0f,  0f,  2f,  6f, 10f, 14f, 18f, 22f, 26f, 30f, 34f, 38f, 42f },
        {  0f,  0f,  0f,  2f,  6f, 10f, 14f, 18f, 22f, 26f, 30f, 34f, 38f },
        {  0f,  0f,  0f,  0f,  2f,  6f, 10f, 14f, 18f, 22f, 26f, 30f, 34f },
        {  0f,  0f,  0f,  0f,  0f,  2f,  6f, 10f, 14f, 18f, 22f, 26f, 30f },
        {  0f,  0f,  0f,  0f,  0f,  0f,  2f,  6f, 10f, 14f, 18f, 22f, 26f },
        {  0f,  0f,  0f,  0f,  0f,  0f,  0f,  2f,  6f, 10f, 14f, 18f, 22f },
        {  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  2f,  6f, 10f, 14f, 18f },
        {  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  2f,  6f, 10f, 14f },
        {  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  2f,  6f, 10f },
        {  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  2f,  6f },
        {  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  0f,  2f }
    };

    public static float GetCollisionOffset(int nMyForce, int nOtherForce)
    {
        nMyForce = Mathf.Clamp(nMyForce, 0, BUCKET_COUNT - 1);
        nOtherForce = Mathf.Clamp(nOtherForce, 0, BUCKET_COUNT - 1);
        return s_Offsets[nMyForce, nOtherForce];
    }
}
