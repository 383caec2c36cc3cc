/*
 * Drives an avatar preview scene: an orbit camera around a fixed point and an IMGUI panel with a
 * toggle and a select button per body part. Update handles scroll zoom and left-drag orbit, then
 * copies the toggle states that OnGUI wrote into prevStates. Only one part's list can be open at a
 * time, and curSel tracks which one.
 */
using UnityEngine;

public class AvatarPreviewScene : MonoBehaviour
{
    private Camera mainCamera;
    private Vector3 cameraTarget = new Vector3(0, 0.5f, 0);
    private Vector3 prevMousePos;
    private Vector3 curMousePos;
    /// <summary>
    /// Accumulated vertical orbit in degrees, held inside (-89.5, 89.5) so the camera never passes
    /// over the top or bottom of the target.
    /// </summary>
    private float totalVerRot;

    private bool[] prevStates = { false, false, false, false };
    private bool[] curStates = { false, false, false, false };
    private string[] partDesps = { "头部", "身体", "胸前", "脚部" };

    private int[] defaultIDs = { 0, 15001, 0, 21001 };

    private bool[] isSelecting = { false, false, false, false };
    /// <summary>
    /// Index of the open part, or -1 when none is open.
    /// </summary>
    private int curSel = -1;

    void Start()
    {
        CarManager.Instance.DestroyCar();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        mainCamera.transform.LookAt(cameraTarget);
    }

    void Update()
    {
        UpdateCamera();
        UpdateAvatar();
    }

    private void UpdateCamera()
    {
        // camera zoom
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        mainCamera.transform.Translate(0, 0, scroll, Space.Self);
        float distance = Vector3.Distance(mainCamera.transform.position, cameraTarget);
        // A zoom step is undone rather than clamped: from 3.9 away, a step that would reach 4.1 is
        // reversed and the camera stays at 3.9.
        if (distance < 1.0f || distance > 4.0f)
        {
            mainCamera.transform.Translate(0, 0, -scroll, Space.Self);
        }

        // camera rotate
        if (Input.GetMouseButtonDown(0))
        {
            // Seeding the position on the press frame makes the first drag delta zero, so the view
            // does not jump.
            curMousePos = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            prevMousePos = curMousePos;
            curMousePos = Input.mousePosition;

            float horRot = (curMousePos.x - prevMousePos.x) * 0.5f;
            float verRot = (curMousePos.y - prevMousePos.y) * 0.5f;

            // avoid rotating over 90 degree
            totalVerRot += verRot;
            mainCamera.transform.RotateAround(cameraTarget, new Vector3(0, 1, 0), horRot);
            // At 89 degrees, a 1-degree drag gives 90, so that rotation is skipped and the total
            // is set back to 89.
            if (totalVerRot > -89.5f && totalVerRot < 89.5f)
            {
                mainCamera.transform.RotateAround(cameraTarget, -mainCamera.transform.right, verRot);
            }
            else
            {
                totalVerRot -= verRot;
            }
            mainCamera.transform.LookAt(cameraTarget);
        }
    }

    private void UpdateAvatar()
    {
        for (int i = 0; i < curStates.GetLength(0); ++i)
        {
            if (curStates[i] != prevStates[i])
            {
                prevStates[i] = curStates[i];
            }
        }
    }

    void OnGUI()
    {
        int originX = 20;
        int originY = 100;
        int width1 = 50;
        int height = 20;
        int width2 = 100;
        int height2 = 200;

        if (GUI.Button(new Rect(860, 100, 80, 40), "返回大厅"))
        {
        }

        for (int i = 0; i < curStates.GetLength(0); ++i)
        {
            // Rows are 20 pixels apart starting at y=100: toggles sit at x=20, select buttons at
            // x=70 and the list at x=120.
            curStates[i] = GUI.Toggle(new Rect(originX, originY + height * i, width1, height), curStates[i], partDesps[i]);
        }

        for (int i = 0; i < curStates.GetLength(0); ++i)
        {
            if (GUI.Button(new Rect(originX + width1, originY + height * i, width1, height), "选择"))
            {
                // With part 1 open, clicking part 2 opens it, closes 1 and sets curSel to 2;
                // clicking 2 again closes it and curSel becomes -1.
                isSelecting[i] = !isSelecting[i];
                if (curSel >= 0 && curSel != i)
                    isSelecting[curSel] = false;
                curSel = isSelecting[i] ? i : -1;
            }
        }

        if (curSel >= 0 && curSel < curStates.GetLength(0))
        {
            GUI.BeginScrollView(new Rect(originX + width1 * 2, originY + height * curSel, width2, height2), Vector2.zero,
                                new Rect(originX + width1 * 2, originY + height * curSel, width2, height2));
            string[] testStringGrid = new string[]{"aaa1", "aaa2", "aaa3", "aaa4"};
            GUI.SelectionGrid(new Rect(originX + width1 * 2, originY + height * curSel, width1, height * 4), 0, testStringGrid, 1);
            GUI.EndScrollView();
        }
        
    }
}
