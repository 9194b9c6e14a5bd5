/*
 * Reduces a width and height to a whole-number aspect ratio such as 16:9 and returns it as a
 * Vector2 of (width part, height part). All four overloads run the same search. The two that take
 * a debug flag also write the unrounded result and the resolution to the Unity log.
 */
using UnityEngine;

public static class AspectRatio
{
    public static Vector2 GetAspectRatio(int x, int y)
    {
        // A zero height gives infinity or NaN.
        var ratio = (float)x / y;
        // Searches for the smallest multiplier that brings ratio * multiplier within 0.005 of a
        // whole number, and that multiplier becomes the height part. For 1920x1080 the ratio is
        // 1.7778, multipliers 1 to 8 give 1.78, 3.56 and so on up to 14.22, none of them whole,
        // and 9 gives 16.00, so the result is (16, 9).
        int multiplier = 0;
        while (true) {  
            multiplier += 1;
            if (System.Math.Round((ratio * multiplier), 2) == Mathf.RoundToInt(ratio * multiplier))
                break;
        }
        return new Vector2((float)System.Math.Round(ratio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(Vector2 xy)
    {
        var ratio = xy.x / xy.y;
        int multiplier = 0;
        while (true)
        {
            multiplier += 1;
            if (System.Math.Round((ratio * multiplier), 2) == Mathf.RoundToInt(ratio * multiplier))
                break;
        }
        return new Vector2((float)System.Math.Round(ratio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(int x, int y, bool debug)
    {
        var ratio = (float)x / y;
        int multiplier = 0;
        while (true)
        {
            multiplier += 1;
            if (System.Math.Round((ratio * multiplier), 2) == Mathf.RoundToInt(ratio * multiplier))
                break;
        }
        if (debug)
            Debug.Log("Aspect ratio is " + ratio * multiplier + ":" + multiplier + " (Resolution: " + x + "x" + y + ")");
        return new Vector2((float)System.Math.Round(ratio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(Vector2 xy, bool debug)
    {
        var ratio = xy.x / xy.y;
        int multiplier = 0;
        while (true)
        {
            multiplier += 1;
            if (System.Math.Round((ratio * multiplier), 2) == Mathf.RoundToInt(ratio * multiplier))
                break;
        }
        if (debug)
            Debug.Log("Aspect ratio is " + ratio * multiplier + ":" + multiplier + " (Resolution: " + xy.x + "x" + xy.y + ")");
        return new Vector2((float)System.Math.Round(ratio * multiplier, 2), multiplier);
    }
}
