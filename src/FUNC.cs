using UnityEngine;

/// <summary>
/// Plane math helpers for flying objects. Angles are in degrees, measured from the +x axis
/// toward +y, as transform.rotation.eulerAngles.z reports them.
/// </summary>
public static class FUNC
{
    /// <summary>
    /// Angle of the line from (x1, y1) to (x2, y2), in degrees between -180 and 180.
    /// </summary>
    public static float getAngle(float x1, float y1, float x2, float y2)
    {
        return Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// X part of a step of length dist along angle.
    /// </summary>
    public static float getX_(float angle, float dist)
    {
        return Mathf.Cos(angle * Mathf.Deg2Rad) * dist;
    }

    /// <summary>
    /// Y part of a step of length dist along angle.
    /// </summary>
    public static float getY_(float angle, float dist)
    {
        return Mathf.Sin(angle * Mathf.Deg2Rad) * dist;
    }

    /// <summary>
    /// Which way to turn from startAngle to reach endAngle the short way: 1 counter-clockwise
    /// (angle grows), -1 clockwise, 0 when the gap is within maxOffset degrees.
    /// Example: start 350, end 10 gives a gap of +20, so 1.
    /// </summary>
    public static int getStartAngelToEndAngleType(float startAngle, float endAngle, float maxOffset)
    {
        float offset = Mathf.Repeat(endAngle - startAngle + 180f, 360f) - 180f;
        if (Mathf.Abs(offset) <= maxOffset)
        {
            return 0;
        }
        return offset > 0 ? 1 : -1;
    }
}
