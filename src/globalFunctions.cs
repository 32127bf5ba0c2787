using System.Globalization;

/// <summary>
/// Easing curves and score formatting shared by many scripts. Every ease returns start at t = 0 and
/// end at t = 1; t is clamped to that range, because callers pass raw timer ratios that overshoot by
/// a frame or, like queen1's (moveLimit - timer), drop below 0.
/// </summary>
public static class globalFunctions
{
    public static float EaseInQuad(float start, float end, float t)
    {
        t = clamp01(t);
        return start + (end - start) * t * t;
    }

    public static float EaseOutQuad(float start, float end, float t)
    {
        t = 1 - clamp01(t);
        return start + (end - start) * (1 - t * t);
    }

    /// <summary>
    /// Speeds up over the first half and mirrors that over the second, passing the midpoint of
    /// start and end at t = 0.5.
    /// </summary>
    public static float EaseInOutQuad(float start, float end, float t)
    {
        t = clamp01(t);
        if (t < 0.5f)
        {
            return start + (end - start) * 2 * t * t;
        }
        t = 1 - t;
        return start + (end - start) * (1 - 2 * t * t);
    }

    public static float EaseInCubic(float start, float end, float t)
    {
        t = clamp01(t);
        return start + (end - start) * t * t * t;
    }

    public static float EaseOutCubic(float start, float end, float t)
    {
        t = 1 - clamp01(t);
        return start + (end - start) * (1 - t * t * t);
    }

    public static float EaseInQuart(float start, float end, float t)
    {
        t = clamp01(t);
        return start + (end - start) * t * t * t * t;
    }

    public static float EaseOutQuart(float start, float end, float t)
    {
        t = 1 - clamp01(t);
        return start + (end - start) * (1 - t * t * t * t);
    }

    public static float EaseInOutQuart(float start, float end, float t)
    {
        t = clamp01(t);
        if (t < 0.5f)
        {
            return start + (end - start) * 8 * t * t * t * t;
        }
        t = 1 - t;
        return start + (end - start) * (1 - 8 * t * t * t * t);
    }

    /// <summary>
    /// Groups thousands with a comma whatever the system's culture, e.g. 1234567 gives "1,234,567"
    /// and -1500 gives "-1,500".
    /// </summary>
    public static string formatScore(int score)
    {
        return score.ToString("#,0", CultureInfo.InvariantCulture);
    }

    private static float clamp01(float t)
    {
        if (t < 0) return 0;
        if (t > 1) return 1;
        return t;
    }
}
