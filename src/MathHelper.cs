/// <summary>
/// Extends one step below first by the distance from first to second, e.g. Interval(10, 15) gives
/// 5.
/// </summary>
public static class MathHelper
{
    public static int Interval(int first, int second)
    {
        return first - (second - first);
    }

    public static float Interval(float first, float second)
    {
        return first - (second - first);
    }
}
