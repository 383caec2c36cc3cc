/*
 * Provides an on-screen test panel for collisions between the cars at indices 0 and 7 of
 * CarManager. The left column gives both cars a velocity along their own forward direction, scaled
 * by the two numbers on the button. The right column places them at fixed spots and headings. The
 * cars are looked up again on every GUI event, and OnDrawGizmos draws nothing.
 */
using UnityEngine;

class CollisionGizmos : MonoBehaviour
{
    void OnGUI()
    {
        Car player1 = CarManager.Instance.GetCar(0);
        Car player2 = CarManager.Instance.GetCar(7);

        GUILayout.BeginArea(new Rect(10f, 20f, 100f, 200f));
        // Velocity is set, not added: each car's global forward vector is multiplied by the figure
        // on its side of the label, 15 for car 0 and 5 for car 7 here.
        if (GUILayout.Button("15 vs 5", new GUILayoutOption[] { GUILayout.Width(80f) }))
        {
            Vector3 vec1 = player1.vehicle.GetForwardGlobal() * 15f;
            Vector3 vec2 = player2.vehicle.GetForwardGlobal() * 5f;
            player1.SetVecGlobal(vec1);
            player2.SetVecGlobal(vec2);
        }
        if (GUILayout.Button("15 vs 15", new GUILayoutOption[] { GUILayout.Width(80f) }))
        {
            Vector3 vec1 = player1.vehicle.GetForwardGlobal() * 15f;
            Vector3 vec2 = player2.vehicle.GetForwardGlobal() * 15f;
            player1.SetVecGlobal(vec1);
            player2.SetVecGlobal(vec2);
        }
        if (GUILayout.Button("30 vs 4", new GUILayoutOption[] { GUILayout.Width(80f) }))
        {
            Vector3 vec1 = player1.vehicle.GetForwardGlobal() * 30f;
            Vector3 vec2 = player2.vehicle.GetForwardGlobal() * 4f;
            player1.SetVecGlobal(vec1);
            player2.SetVecGlobal(vec2);
        }
        if (GUILayout.Button("30 vs 30", new GUILayoutOption[] { GUILayout.Width(80f) }))
        {
            Vector3 vec1 = player1.vehicle.GetForwardGlobal() * 30f;
            Vector3 vec2 = player2.vehicle.GetForwardGlobal() * 30f;
            player1.SetVecGlobal(vec1);
            player2.SetVecGlobal(vec2);
        }
        GUILayout.EndArea();

        GUILayout.BeginArea(new Rect(200, 50, 300, 300));

        if (GUILayout.Button("Reset 1", new GUILayoutOption[] { GUILayout.Width(80f) }))
        {
            // Reset 1 only places the cars 2 units apart along z with the same 180-degree yaw; it
            // does not ground them or clear their velocity.
            player1.SetPosition(new Vector3(55, 16, 2.4f));
            player1.SetRotation(Quaternion.Euler(0, 180, 0));
            player2.SetPosition(new Vector3(55, 16, 4.4f));
            player2.SetRotation(Quaternion.Euler(0, 180, 0));
        }
        if (GUILayout.Button("Reset 2", new GUILayoutOption[] { GUILayout.Width(80f) }))
        {
            // The later resets ground each car after placing it, then set its heading, and zero
            // both velocities last so the pair starts at rest.
            player1.SetPosition(new Vector3(50, 16, 2.4f));
            player1.MoveToGround();
            // Yaws of 150 and 210 are mirrored about 180, a 60-degree difference, with the cars 3
            // units apart along x.
            player1.SetRotation(Quaternion.Euler(0, 150, 0));
     
            player2.SetPosition(new Vector3(53, 16, 2.4f));
            player2.MoveToGround();
            player2.SetRotation(Quaternion.Euler(0, 210, 0));

            player1.SetVecGlobal(Vector3.zero);
            player2.SetVecGlobal(Vector3.zero);
        }
        if (GUILayout.Button("Reset 3", new GUILayoutOption[] { GUILayout.Width(80f) }))
        {
            Vector3 pos1 = new Vector3(55f, 11f, -107.4f);
            player1.SetPosition(pos1);
            player1.MoveToGround();
            player1.SetRotation(Quaternion.Euler(0, 150f, 0));

            Vector3 pos2 = new Vector3(56f, 11f, -108.4f);
            player2.SetPosition(pos2);
            player2.MoveToGround();
            player2.SetRotation(Quaternion.Euler(0, 210f, 0));

            player1.SetVecGlobal(Vector3.zero);
            player2.SetVecGlobal(Vector3.zero);
        }
        if (GUILayout.Button("Reset 4", new GUILayoutOption[] { GUILayout.Width(80f) }))
        {
            Vector3 pos1 = new Vector3(-53.7f, 1f, 72.6f);
            Vector3 pos2 = new Vector3(-51f, 1f, 72.6f);

            player1.SetPosition(pos1);
            player1.MoveToGround();
            player1.SetRotation(Quaternion.Euler(0, 80, 0));

            player2.SetPosition(pos2);
            player2.MoveToGround();
            player2.SetRotation(Quaternion.Euler(0, 30, 0));

            player1.SetVecGlobal(Vector3.zero);
            player2.SetVecGlobal(Vector3.zero);
        }
        GUILayout.EndArea();
    }

    void OnDrawGizmos()
    {
    }

}
