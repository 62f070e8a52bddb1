using UnityEngine;

/// <summary>
/// Scrolls this object vertically with momentum between startY and endY. Drag deltas in screen
/// pixels are normalised by screen height and added to ySpeed. Update moves the object by ySpeed,
/// clamps it at the limits, and damps the speed until it settles, then disables itself. Pressed
/// turns Update back on.
/// </summary>
public class Roller : MonoBehaviour {

    protected Transform tf;
    protected float ySpeed;
    protected float startY;
    public float endY;
    protected Vector3 currentPos = Vector3.zero;
    protected bool isHeld;
    /// <summary>
    /// Speeds below this magnitude are treated as zero.
    /// </summary>
    protected float ySpeedSleepTreshold = 0.005f;
    protected float lastTouchY;
    protected float normalizeVert = 1f;
    private bool initialized = false;

    private void Awake()
    {
        if (!initialized)
            Init();
    }

    public virtual void Init()
    {
        tf = transform;
        // A drag across the full screen height adds 1 unit of speed.
        normalizeVert = 1f / Screen.height;
        // Stays disabled, so Update does not run, until the first Pressed.
        enabled = false;
        initialized = true;
    }

    public virtual void Pressed(Vector2 touchPosition)
    {
        enabled = true;
        isHeld = true;
        lastTouchY = touchPosition.y;
    }

    public virtual void Dragged(Vector2 touchPosition)
    {
        // Deltas add up over the frames between Updates; for example, a 100-pixel drag on a
        // 1000-pixel screen adds 0.1.
        ySpeed += (touchPosition.y - lastTouchY) * normalizeVert;
        lastTouchY = touchPosition.y;
    }

    public virtual void Released()
    {
        isHeld = false;
    }

    void Update()
    {
        currentPos.y += ySpeed;

        // Hitting either limit kills the speed at once, with no bounce.
        if (currentPos.y >= endY)
        {
            currentPos.y = endY;
            ySpeed = 0;
        }
        else if (currentPos.y <= startY)
        {
            currentPos.y = startY;
            ySpeed = 0;
        }
        else
        {
            // Held touches damp harder. Speed 0.1 released at 0.9 per frame drops below 0.005
            // after about 29 frames and travels just under 1 unit.
            ySpeed *= isHeld ? 0.75f : 0.9f;
            if (Mathf.Abs(ySpeed) < ySpeedSleepTreshold)
            {
                ySpeed = 0;
                // Sleeps only when not held, so a held roller keeps updating.
                enabled = isHeld;
            }
        }

        // currentPos keeps x and z at zero, so this also resets the local x and z.
        tf.localPosition = currentPos;
    }

    public virtual void SetStartY(float y)
    {
        startY = y;
    }

    public virtual void SetEndY(float y)
    {
        endY = y;
    }

    /// <summary>
    /// Snaps to startY and stops updating, but leaves ySpeed unchanged; the leftover speed is
    /// applied again on the next Pressed.
    /// </summary>
    public virtual void Reset()
    {
        currentPos.y = startY;
        tf.localPosition = currentPos;
        enabled = false;
    }
}
