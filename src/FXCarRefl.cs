/*
 * Scrolls and rotates a texture on the car body's material to fake a reflection. Each frame it
 * writes a _TexMatrix built from how far the car has turned since Reset and how far it has moved
 * in the ground plane. Init must be called with the body object before Update runs.
 */
using UnityEngine;

public class FXCarRefl : MonoBehaviour {

    private GameObject _CartBody;

    private Vector3 _Pos;
    private Vector3 _PosLast;

    // Tex
    private float _RotBorn;
    private Quaternion _texRot;
    private Quaternion _qBorn;

    #region -- Body Fun --
    private float GetRotation()
    {
        Vector3 forward = transform.forward;
        forward.y = 0;

        // Gives the yaw of the flattened forward vector against world +Z, in degrees from 0 to
        // 360. +X gives 90; −X also gives acos(0) = 90, which the x < 0 branch turns into 270.
        float dot = Vector3.Dot(forward.normalized, Vector3.forward);
        dot = Mathf.Clamp(dot, -1.0f, 1.0f);
        // 返回用弧度表示的dot值的反余弦值。Math.Acos返回夹角，他的取值范围为：[0, PI]。
        float rot = Mathf.Acos(dot);

        if (forward.x < 0)
        {
            rot = Mathf.PI * 2 - rot;
        }

        return rot * Mathf.Rad2Deg;
    }


    public void Reset()
    {
        _PosLast = transform.position;
        _Pos = Vector3.zero;

        _RotBorn = GetRotation();

        _texRot = Quaternion.identity;
        _qBorn = Quaternion.Euler(0, _RotBorn, 0);
    }

    public void Init(GameObject CarBody)
    {
        _CartBody = CarBody;
        this.Reset();
    }
    #endregion

    void Update()
    {
        float rot = _RotBorn - this.GetRotation();
        if (rot < 0)
        {
            rot += 360;
        }

        // 纹理旋转
        _texRot = Quaternion.Euler(0, 0, rot);

        // 车子速度 用于shader的 偏移值计算
        Vector3 vecDist = _PosLast - transform.position;
        _PosLast = transform.position;

        // Movement is rotated into the frame of the starting heading and z is moved into y, so
        // ground-plane travel becomes texture x and y; with the 0.05 scale, 20 units of travel
        // shift the texture by 1.
        Vector3 vecDistTex = Quaternion.Inverse(_qBorn) * vecDist;
        vecDistTex.y = vecDistTex.z;

        _Pos += vecDistTex;

        // 纹理偏移
        Matrix4x4 tm = Matrix4x4.TRS(new Vector3(_Pos.x * 0.05f, _Pos.y * 0.05f, 0), _texRot, Vector3.one);

        Matrix4x4 mm = Matrix4x4.identity;
        mm.m03 = -0.5f;
        mm.m13 = -0.5f;

        // 目的是 把纹理原点调整为中点，应用 偏移、旋转矩阵，然后回到原点调整 
        tm *= mm;
  
        _CartBody.GetComponent<Renderer>().material.SetMatrix("_TexMatrix", tm);

    }
}
