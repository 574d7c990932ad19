/*
 * Draws a shop window with a scrollable two-column grid of textures and drives its scrolling from
 * touches on the part of the screen to the right of touchzone. getTouch handles drag, tap
 * selection and a short inertial glide after release. AfficheBoutique must run during OnGUI, where
 * it opens the window that DoWindow fills. scrollPosition is shared by the touch code and the GUI
 * scroll view, so either one can move the list.
 */
using UnityEngine;

[System.Serializable]
public class BoutiqueObject
{
    private int selected = -1;
    private float scrollVelocity;
    private float timeTouchPhaseEnded;
    private float previousDelta;
    public string title = string.Empty;
    public int num = default(int);
    private float touchzone;
    public int selectionGridInt = default(int);
    public Texture2D[] selectionStrings = default(Texture2D[]);
    public Vector2 scrollPosition = Vector2.zero;
    public int numRows = 20;
    private float inertiaDuration = 0.5f;
    public Vector2 rowSize;
    public Vector2 windowMargin;
    public Vector2 listMargin;
    private Rect windowRect = default(Rect);

    public BoutiqueObject(float touchzone, Texture2D tir2, Texture2D tir3, Texture2D tir4, Texture2D tir5, Texture2D tir6)
    {
        windowMargin.x = 575;
        windowMargin.y = 20;
        rowSize.x = 300;
        rowSize.y = 50;
        listMargin.x = 5;
        listMargin.y = 20;
        this.touchzone = touchzone;
        // The grid always holds tir2, tir3 and tir5. tir4 and tir6 are added when not null, giving
        // 3, 4 or 5 entries; for example, with only tir6 set, the order is tir2, tir3, tir5, tir6.
        if (tir4 != null)
        {
            if (tir6 != null)
            {
                selectionStrings = new Texture2D[5];
                selectionStrings[2] = tir4;
                selectionStrings[3] = tir5;
                selectionStrings[4] = tir6;
            }
            else
            {
                selectionStrings = new Texture2D[4];
                selectionStrings[2] = tir4;
                selectionStrings[3] = tir5;
            }
        }
        else if (tir6 != null)
        {
            selectionStrings = new Texture2D[4];
            selectionStrings[2] = tir5;
            selectionStrings[3] = tir6;
        }
        else
        {
            selectionStrings = new Texture2D[3];
            selectionStrings[2] = tir5;
        }
        selectionStrings[0] = tir2;
        selectionStrings[1] = tir3;
    }
    /// <summary>
    /// tc is a touch count: with exactly one touch the phase drives select or drag, and any other
    /// count advances the glide; nothing happens for touches at or left of touchzone, so the glide
    /// only moves while such calls keep coming.
    /// </summary>
    public virtual void getTouch(int tc, Touch touch)
    {
        if (touch.position.x > touchzone)
        {
            title = string.Empty + tc;
            if (tc != 1)
            {
                selected = -1;
                if (scrollVelocity != 0)
                {
                    // Example: 0.25 s after release with inertiaDuration 0.5, ctd is 0.5, so the
                    // frame adds half of scrollVelocity × deltaTime.
                    var ctd = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                    scrollPosition.y += Mathf.Lerp(scrollVelocity, 0, ctd) * Time.deltaTime;
                    // The glide stops once the whole inertiaDuration has gone by.
                    if (ctd >= 1) scrollVelocity = 0;
                }
            }
            else if (touch.phase == TouchPhase.Began)
            {
                // A tap picks a row and stops any glide; a move clears the selection, so Ended
                // logs a row only for a touch that never moved.
                selected = TouchToRowIndex(touch.position);
                Debug.Log(string.Empty + selected);
                title = "began";
                previousDelta = 0;
                scrollVelocity = 0;
            }
            else if (touch.phase == TouchPhase.Canceled)
            {
                selected = -1;
                previousDelta = 0;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                title = "move";
                selected = -1;
                previousDelta = touch.deltaPosition.y;
                scrollPosition.y += touch.deltaPosition.y;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                title = "end";
                if (selected > -1)
                {
                    Debug.Log("Player selected row " + selected);
                }
                else
                {
                    // Release speed comes from the last frame's movement over its duration, in
                    // pixels per second, and seeds the glide.
                    scrollVelocity = touch.deltaPosition.y / touch.deltaTime;
                    timeTouchPhaseEnded = Time.time;
                }
            }
            else
            {
                title = "autre";
            }
        }
    }
    public virtual void AfficheBoutique()
    {
        // Calls to GUI.Window are only valid inside OnGUI.
        windowRect = new Rect(windowMargin.x, windowMargin.y, 430, 550);
        GUI.Window(0, windowRect, DoWindow, string.Empty);
    }
    public virtual void DoWindow(int windowID)
    {
        // The scroll view fills the 430×550 window minus listMargin on each side (420×510), and
        // its content is 12 rows of rowSize.y, 600 pixels tall.
        var windowSize = new Vector2(windowRect.width - 2 * listMargin.x, windowRect.height - 2 * listMargin.y);
        var beginRect = new Rect(listMargin.x, listMargin.y, windowSize.x, windowSize.y);
        var listSize = new Rect(0, 0, rowSize.x, 12 * rowSize.y);
        scrollPosition = GUI.BeginScrollView(beginRect, scrollPosition, listSize, false, false);
        selectionGridInt = GUI.SelectionGrid(new Rect(0, 0, 400, 400), selectionGridInt, selectionStrings, 2);
        GUI.EndScrollView();
    }
    public virtual int TouchToRowIndex(Vector2 touchPos)
    {
        // Touch y counts up from the screen bottom; GUI y counts down from the top. Example:
        // screen height 600, touch y 400, no scroll: 200 − 20 − 20 = 160, floor(160/50) = row 3.
        var y = Screen.height - touchPos.y;
        y += scrollPosition.y;
        y -= windowMargin.y;
        y -= listMargin.y;
        var rowIndex = (int)Mathf.Floor(y / rowSize.y);
        // Capped at the last row but not floored at zero, so a touch above the list gives a
        // negative row, which selects nothing.
        rowIndex = Mathf.Min(rowIndex, numRows - 1);
        return rowIndex;
    }
}
