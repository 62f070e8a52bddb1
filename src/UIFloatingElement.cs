using UnityEngine;

/// <summary>
/// Shifts or scales this element's local x once at Awake to fit the screen's horizontal range.
/// Layouts are authored for a 1.7777 range, and the component destroys itself afterwards.
/// </summary>
public class UIFloatingElement : MonoBehaviour
{
    public enum UIFloatSide
    {
        Left, Right
    }

    public enum UIFloatType
    {
        Relative, Proportional
    }

    public UIFloatSide side = UIFloatSide.Left;
    public UIFloatType type = UIFloatType.Relative;

    private float designLimit = 1.7777f;

    private void Awake()
    {
        AdjustPosition();
    }

    public void AdjustPosition()
    {
        var vectorTemp = transform.localPosition;

        if(type == UIFloatType.Relative)
        {
            float sideFloat = (side == UIFloatSide.Left) ? -1 : 1;
            float newScreenMark = Device.UIRange * sideFloat;

            // Moves the element by the difference between the actual and design edges; for
            // example, a left element at -1.5 on a 4:3 landscape screen (range 1.333) moves to
            // -1.5 + 1.7777 - 1.333 = -1.056.
            vectorTemp.x = transform.localPosition.x - designLimit * sideFloat + newScreenMark;
        }
        else
        {
            // Scales x by range over design, so on a 1.333 screen, x = 1.7777 becomes 1.333.
            vectorTemp.x = transform.localPosition.x / designLimit * Device.UIRange;
        }

        transform.localPosition = vectorTemp;
        // Only the component is removed, not the GameObject, so the adjustment happens once;
        // AdjustPosition can be called again only while the component still exists.
        Destroy(this);
    }
}
