using UnityEngine;

public static class AspectRatio
{
    /// <summary>
    /// Finds the smallest whole multiplier that makes width/height an integer to two decimals, e.g.
    /// 1920x1080 gives 1.777... then at 9 gives 16, so 16:9. The loop has no upper bound and relies
    /// on some multiplier landing near an integer.
    /// </summary>
    public static Vector2 GetAspectRatio(int x, int y)
    {
        // Despite the name this is the width/height ratio, not a common divisor; a zero height
        // gives infinity or NaN.
        var gcd = (float)x / (float)y;
        int iterator = 0;
        while (true) {  
            iterator += 1;
            // Rounding to two decimals tolerates float error, so a near-integer such as 15.999
            // counts as 16.
            if (System.Math.Round((gcd * iterator), 2) == Mathf.RoundToInt(gcd * iterator))
                break;
        }
        // Returns (width part, height part), with the height part always a whole number of at
        // least 1.
        return new Vector2((float)System.Math.Round(gcd * iterator, 2), (float)iterator);
    }

    public static Vector2 GetAspectRatio(Vector2 xy)
    {
        var gcd = xy.x / xy.y;
        int iterator = 0;
        while (true)
        {
            iterator += 1;
            if (System.Math.Round((gcd * iterator), 2) == Mathf.RoundToInt(gcd * iterator))
                break;
        }
        return new Vector2((float)System.Math.Round(gcd * iterator, 2), (float)iterator);
    }

    /// <summary>
    /// Same search as above; the debug flag only adds a log line.
    /// </summary>
    public static Vector2 GetAspectRatio(int x, int y, bool debug)
    {
        var gcd = (float)x / (float)y;
        int iterator = 0;
        while (true)
        {
            iterator += 1;
            if (System.Math.Round((gcd * iterator), 2) == Mathf.RoundToInt(gcd * iterator))
                break;
        }
        // The logged width part is unrounded, so it can show float noise the returned value hides.
        if (debug)
            Debug.Log("Aspect ratio is " + gcd * iterator + ":" + iterator + " (Resolution: " + x + "x" + y + ")");
        return new Vector2((float)System.Math.Round(gcd * iterator, 2), (float)iterator);
    }

    public static Vector2 GetAspectRatio(Vector2 xy, bool debug)
    {
        var gcd = xy.x / xy.y;
        int iterator = 0;
        while (true)
        {
            iterator += 1;
            if (System.Math.Round((gcd * iterator), 2) == Mathf.RoundToInt(gcd * iterator))
                break;
        }
        if (debug)
            Debug.Log("Aspect ratio is " + gcd * iterator + ":" + iterator + " (Resolution: " + xy.x + "x" + xy.y + ")");
        return new Vector2((float)System.Math.Round(gcd * iterator, 2), (float)iterator);
    }
}
