// Stand-in for the VertexAniSet vertex-animation component: moves no vertices; keeps the name of the animation it was last asked to play.
using UnityEngine;

public class VertexAniSet : MonoBehaviour
{
    private string m_PlayingAni;

    public string playingAni
    {
        get { return m_PlayingAni; }
    }

    public void PlayAni(string name)
    {
        m_PlayingAni = name;
    }
}
