/*
 * Projects a flat shadow quad under the object onto ground colliders each frame and hands it to
 * EffectManager.fxMgrShadow for drawing. Init must run first to set the raycast layer mask, the
 * atlas rectangle and the quad half-extents. Update casts one ray from 10 units above the object
 * to find the ground under its centre, then casts four rays from the quad corners. If all four
 * land, it submits those hits; otherwise it retries with half-size corners and pushes the hits
 * back out to the full corner radius. Alpha fades from 0.85 to 0 as height above the ground rises
 * to 4 units.
 */
using UnityEngine;

public class FXShadow : MonoBehaviour
{
    /// <summary>
    /// Bit mask built from a single collision layer index, so the rays hit only that layer.
    /// </summary>
    private int _Layer;
    /// <summary>
    /// Atlas rectangle passed through to AddShadow; it is left at its default if Init gets a type
    /// other than the two handled.
    /// </summary>
    private Vector4 _uvShadow;
    /// <summary>
    /// Half-extent of the quad along the forward axis; the next field is the sideways half-extent.
    /// </summary>
    private float _fwdScale = 1f;
    private float _sidScale = 1f;
    private bool _bWorldSpace = true;

    /// <summary>
    /// Casts straight down for up to 10000 units against _Layer. On a miss ptHit is Vector3.zero
    /// and the result is false, so callers must test the return value.
    /// </summary>
    private bool GetProjected(Vector3 pt, out Vector3 ptHit)
    {
        RaycastHit hit;
        bool hasHit = Physics.Raycast(pt, -Vector3.up, out hit, 10000f, _Layer);
        if (hasHit)
        {
            ptHit = hit.point;
            return true;
        }
        ptHit = Vector3.zero;
        return false;
    }

    public void Init(EnmCollisionLayer Layer, FXShadowType st, float fwdScale, float sidScale, bool bWorldSpace)
	{
        // The layer enum value is used as a bit index, e.g. value 8 gives mask 256.
        _Layer = 1 << (int)Layer;
        _fwdScale = fwdScale;
        _sidScale = sidScale;
        _bWorldSpace = bWorldSpace;
		if (FXShadowType.kSTDot == st)
		{
			_uvShadow = new Vector4(16.0f, 16.0f, 176.0f, 176.0f);
		} else if (FXShadowType.kSTSquare == st)
		{
			_uvShadow = new Vector4(192.0f, 0.0f, 192.0f, 192.0f);
		}
	}
	
	void Update()
	{
        if (!gameObject.active)
            return;

        MeshRenderer mr = GetComponent<MeshRenderer>();
        // A disabled renderer suppresses the shadow, but a missing renderer does not.
        if (null != mr && !mr.enabled)
            return;

        Transform t = gameObject.transform;
        Vector3 v = EffectManager.sceneCamera.transform.position - t.position;
        float squarDis = v.sqrMagnitude;
        // Skips objects more than 40 units from the scene camera (40 squared is 1600), comparing
        // squared lengths to avoid a square root.
        if (squarDis > 1600)
        {
            return;
        }

        // Rays start 10 units above the pivot so ground slightly above the pivot is still found.
        Vector3 pt0 = t.position + Vector3.up * 10;
        Vector3 ptCen = pt0;
        Vector3 ptHitCen = ptCen;
        // With no ground under the centre, no shadow is drawn this frame.
        if (!GetProjected(ptCen, out ptHitCen))
        {
            return;
        }

        Vector3 pt1 = Vector3.zero;
        Vector3 pt2 = Vector3.zero;
        Vector3 pt3 = Vector3.zero;
        Vector3 pt4 = Vector3.zero;
        Vector3 ptHit1 = pt1;
        Vector3 ptHit2 = pt2;
        Vector3 ptHit3 = pt3;
        Vector3 ptHit4 = pt4;

        Vector3 fwd = Vector3.forward;
        Vector3 side = Vector3.right;

        // World-space mode keeps the quad aligned to world axes; otherwise it turns with the
        // object's forward and right.
        if (!_bWorldSpace)
        {
            fwd = t.forward;
            side = t.right;
        }

        // Corners go round the quad in order: +fwd+side, +fwd-side, -fwd-side, -fwd+side. Each ray
        // runs only if the previous one hit, so bOk is true only when all four land.
        pt1 = pt0 + fwd * _fwdScale + side * _sidScale;
        bool bOk = GetProjected(pt1, out ptHit1);
        if (bOk)
        {
            pt2 = pt0 + fwd * _fwdScale - side * _sidScale;
            bOk = GetProjected(pt2, out ptHit2);
            if (bOk)
            {
                pt3 = pt0 - fwd * _fwdScale - side * _sidScale;
                bOk = GetProjected(pt3, out ptHit3);
                if (bOk)
                {
                    pt4 = pt0 - fwd * _fwdScale + side * _sidScale;
                    bOk = GetProjected(pt4, out ptHit4);
                }
            }
        }
        if (bOk)
        {
            float alphaFactor = 0f;
            // Height of the pivot above the centre hit. E.g. 2 units gives factor 0.5 and alpha
            // Lerp(0.85, 0, 0.5) = 0.425; 4 units or more gives alpha 0, and nothing is drawn.
            float height = t.position.y - ptHitCen.y;
            if (height > 0f)
            {
                alphaFactor = height / 4f;
                if (alphaFactor > 1f)
                    alphaFactor = 1f;
            }
            float alpha = Mathf.Lerp(0.85f, 0.0f, alphaFactor);
            if (alpha > 0f)
            {
                // Lifts the quad 0.02 units so it is not drawn in the same plane as the surface it
                // was projected onto.
                Vector3 offset = Vector3.up * 0.02f; //Ôö¼Ó2Àå·ÀÖ¹Ñ¡Ôñ
                EffectManager.fxMgrShadow.AddShadow(ptHit1 + offset, ptHit2 + offset, ptHit3 + offset, ptHit4 + offset, _uvShadow, new Color(1f, 1f, 1f, alpha));
            }
            return;
        }

        // Fallback when a full-size corner misses, such as near an edge: corners at half the
        // extents lie closer to the centre and are more likely to hit.
        float fwdScaleSec = _fwdScale * 0.5f;
        float sidScaleSec = _sidScale * 0.5f;

        pt1 = pt0 + fwd * fwdScaleSec + side * sidScaleSec;
        bOk = GetProjected(pt1, out ptHit1);
        if (bOk)
        {
            pt2 = pt0 + fwd * fwdScaleSec - side * sidScaleSec;
            bOk = GetProjected(pt2, out ptHit2);
            if (bOk)
            {
                pt3 = pt0 - fwd * fwdScaleSec - side * sidScaleSec;
                bOk = GetProjected(pt3, out ptHit3);
                if (bOk)
                {
                    pt4 = pt0 - fwd * fwdScaleSec + side * sidScaleSec;
                    bOk = GetProjected(pt4, out ptHit4);
                }
            }
        }
        // If the half-size corners also miss, no shadow is drawn this frame.
        if (bOk)
        {
            // Each half-size hit is pushed out from the centre hit to the full corner distance;
            // e.g. scales 1 and 1 give a radius of about 1.414. The direction still comes from the
            // hit, so a slope's tilt is kept.
            float radius = Mathf.Sqrt(_fwdScale * _fwdScale + _sidScale * _sidScale);
            ptHit1 = ptHitCen + (ptHit1 - ptHitCen).normalized * radius;
            ptHit2 = ptHitCen + (ptHit2 - ptHitCen).normalized * radius;
            ptHit3 = ptHitCen + (ptHit3 - ptHitCen).normalized * radius;
            ptHit4 = ptHitCen + (ptHit4 - ptHitCen).normalized * radius;

            float alphaFactor = 0f;
            float height = t.position.y - ptHitCen.y;
            if (height > 0f)
            {
                alphaFactor = height / 4f;
                if (alphaFactor > 1f)
                    alphaFactor = 1f;
            }
            float alpha = Mathf.Lerp(0.85f, 0.0f, alphaFactor);
            if (alpha > 0f)
            {
                Vector3 offset = Vector3.up * 0.02f; //Ôö¼Ó2Àå·ÀÖ¹Ñ¡Ôñ
                EffectManager.fxMgrShadow.AddShadow(ptHit1 + offset, ptHit2 + offset, ptHit3 + offset, ptHit4 + offset, _uvShadow, new Color(1f, 1f, 1f, alpha));
            }
            return;
        }
    }
}
