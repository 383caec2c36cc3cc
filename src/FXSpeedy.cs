/*
 * Animates a ring of 30 radial streaks drawn through a MgrSprite, one sprite quad per streak. Init
 * creates the lines, adds their quads in list order and builds the mesh once while it is hidden.
 * EnableEffect toggles visibility. While enabled, Update gives a line a new random direction each
 * time its timer passes MAX_TIME, then rebuilds the mesh. A line's list index is also its sprite
 * index in MgrSprite, so lines are added once and never reordered.
 */
using System;
using System.Collections;
using UnityEngine;

public class FXSpeedy : MonoBehaviour
{
    /// <summary>
    /// Supplied by Init and used for every draw, so Init must run before Update or EnableEffect.
    /// </summary>
    protected MgrSprite _MgrSprite;
    bool _Enabled = false;
    /// <summary>
    /// LineFx entries, in the same order as their sprites in _MgrSprite.
    /// </summary>
    private ArrayList m_kLines = new ArrayList();
    protected float _pps = 30.0f;
    /// <summary>
    /// Seconds a line keeps its direction before a new one is drawn.
    /// </summary>
    private const float MAX_TIME = 0.05f;
    public FXSpeedy()
    {
    }

    /// <summary>
    /// One streak: a segment along pDir from fInRadius to fOutRadius around pCenter. iLineType 0
    /// takes any angle, 1 the 270 degree direction with ±7.5 degree jitter, and 2 a diagonal with
    /// ±2.5 degree jitter. fMainAng holds that base angle in degrees.
    /// </summary>
    public class LineFx
    {
        public float fAccumTime;
        public Vector2 pCenter = new Vector2(0f, 0f);
        public Vector2 pDir = new Vector2(0f, 1f);
        public float fInRadius;
        public float fOutRadius = 100f;
        public Vector3 head = new Vector3();
        public Vector3 tail = new Vector3();
        public int iLineType;
        public float fMainAng;
    }

    public void Init(MgrSprite mgs)
    {
        _MgrSprite = mgs;
        _Enabled = false;
        CreateLines(30);
        DrawLines();
        _MgrSprite.BuildMesh();
        _MgrSprite.SetEnable(_Enabled);
    }

    private void CreateLines(int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            LineFx fx = new LineFx();
            float ang = 0;
            int iType = 0;
            float fRate = UnityEngine.Random.value;
            // About a quarter of lines become type 0 with a uniform random angle, leaving fMainAng
            // at 0. The rest split evenly over five directions: four diagonals (type 2) and 270
            // degrees (type 1).
            if (fRate < 0.25f) //0.25 ¸ÅÂÊ
            {
                ang = UnityEngine.Random.value * Mathf.PI * 2f; //µÈ¸ÅÂÊ
            }
            else
            {
                float fType = UnityEngine.Random.value;
                iType = 2;
                if (fType < 0.2f)
                    ang = 225f;
                else if (fType < 0.4f)
                    ang = 135f;
                else if (fType < 0.6f)
                    ang = 45f;
                else if (fType < 0.8f)
                    ang = 315f;
                else
                {
                    ang = 270f;
                    iType = 1;
                }
                fx.fMainAng = ang;
                // The base angle is converted to radians before the jitter is added.
                ang *= Mathf.Deg2Rad;
                if (iType == 1)
                {
                    ang += Mathf.Deg2Rad * UnityEngine.Random.Range(-7.5f, 7.5f);
                }
                else
                {
                    ang += Mathf.Deg2Rad * UnityEngine.Random.Range(-2.5f, 2.5f);
                }
            }
            float x = (float)Math.Cos(ang);
            float y = (float)Math.Sin(ang);

            fx.fInRadius = 40f;
            fx.fOutRadius = 150f;
            fx.pDir.x = x;
            fx.pDir.y = y;
            // E.g. pDir (0,-1) with radii 40 and 150 gives head (0,-40) and tail (0,-150) around
            // the centre.
            fx.head = fx.pDir * fx.fInRadius + fx.pCenter;
            fx.tail = fx.pDir * fx.fOutRadius + fx.pCenter;
            fx.iLineType = iType;

            // A random start phase spreads the re-rolls, so lines do not all change in the same
            // frame.
            fx.fAccumTime = UnityEngine.Random.Range(0f, FXSpeedy.MAX_TIME);

            m_kLines.Add(fx);
        }
    }

    /// <summary>
    /// Ages each line. When its time exceeds MAX_TIME, the timer resets to 0, a new angle is drawn
    /// around the base angle, and the quad at the same index is moved with SetSprite. Colours are
    /// not touched, so those set in DrawLines remain.
    /// </summary>
    private void UpdateLines(float timeDelta)
    {
        int i = 0;
        foreach (LineFx fx in m_kLines)
        {
            // LineFx is a class, so changes through f update the entry held in the list.
            LineFx f = fx;
            f.fAccumTime += timeDelta;
            if (f.fAccumTime > FXSpeedy.MAX_TIME)
            {
                f.fAccumTime = 0f;
                float ang = 0f;
                if (f.iLineType == 0)
                {
                    ang = UnityEngine.Random.value * Mathf.PI * 2f; //µÈ¸ÅÂÊ
                }
                else if (f.iLineType == 1)
                {
                    ang = Mathf.Deg2Rad * (f.fMainAng + UnityEngine.Random.Range(-7.5f, 7.5f));
                }
                else if (f.iLineType == 2)
                {
                    ang = Mathf.Deg2Rad * (f.fMainAng + UnityEngine.Random.Range(-2.5f, 2.5f));
                }

                float x = (float)Math.Cos(ang);
                float y = (float)Math.Sin(ang);

                f.pDir.x = x;
                f.pDir.y = y;
                f.head = f.pDir * f.fInRadius + f.pCenter;
                f.tail = f.pDir * f.fOutRadius + f.pCenter;

                Vector3 head = f.head;
                Vector3 tail = f.tail;
                // Perpendicular to pDir in the screen plane. The quad spans inWidth either side at
                // the head and outWidth at the tail, so it widens outward.
                Vector3 offset = new Vector3(f.pDir.y, -f.pDir.x, 0f);
                float inWidth = 1f;
                float outWidth = 2f;
                if (f.iLineType == 0)
                {
                    inWidth = 0.5f;
                    outWidth = 1f;
                }
                else if (f.iLineType == 1)
                {
                    inWidth = 1f;
                    outWidth = 1.5f;
                }
                else if (f.iLineType == 2)
                {
                    inWidth = 1f;
                    outWidth = 2f;
                }
                // Corners are passed as lt, rt, rb, lb, the same order DrawLines uses.
                _MgrSprite.SetSprite(i, head + offset * inWidth, head - offset * inWidth, tail - offset * outWidth, tail + offset * outWidth);
            }
            ++i;
        }
    }

    /// <summary>
    /// Adds one quad per line with its type's colour and widths; type 2 lines are more opaque
    /// (0.95) than the others (0.55). It must run only once, because AddSprite appends and drops
    /// quads past capacity.
    /// </summary>
    private void DrawLines()
    {
        foreach (LineFx fx in m_kLines)
        {
            Vector3 head = fx.head;
            Vector3 tail = fx.tail;
            Vector3 offset = new Vector3(fx.pDir.y, -fx.pDir.x, 0f);
            float inWidth = 1f;
            float outWidth = 2f;
            Color clr = new Color();
            if (fx.iLineType == 0)
            {
                clr = new Color(1f, 1f, 1f, 0.55f);
                inWidth = 0.5f;
                outWidth = 1f;
            }
            else if (fx.iLineType == 1)
            {
                clr = new Color(1f, 1f, 1f, 0.55f);
                inWidth = 1f;
                outWidth = 1.5f;
            }
            else if (fx.iLineType == 2)
            {
                clr = new Color(1f, 1f, 1f, 0.95f);
                inWidth = 1f;
                outWidth = 2f;
            }
            _MgrSprite.AddSprite(head + offset * inWidth, head - offset * inWidth, tail - offset * outWidth, tail + offset * outWidth, clr);
        }
    }

    /// <summary>
    /// Forwards only real changes to MgrSprite, which clears its mesh when disabled.
    /// </summary>
    public void EnableEffect(bool bEnabled)
    {
        if (bEnabled == _Enabled)
            return;
        _Enabled = bEnabled;
        _MgrSprite.SetEnable(bEnabled);
    }

    private float GetVanishX()
    {
        float vx = 0.0f;
        
        return vx;
    }
	
	/// <summary>
	/// While disabled nothing animates, so lines keep their last directions. BuildMesh rebuilds
	/// only after SetSprite has marked it dirty.
	/// </summary>
	void Update()
	{
        float deltaTime = UnityEngine.Time.deltaTime;
        if ((m_kLines.Count > 0) && _Enabled)
        {
            UpdateLines(deltaTime);
            _MgrSprite.BuildMesh();
        }
	}

}
