// Stand-in for the VertexAniSet vertex-animation component: moves no vertices.
using UnityEngine;

public class VertexAniSet : MonoBehaviour
{
    public void PlayAni(string name)
    {
    }
}
