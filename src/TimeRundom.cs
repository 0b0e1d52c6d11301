/// <summary>
/// Static seeded generator: each call moves one shared uint seed to seed*214013+2531011 (wrapping),
/// so equal seeds replay equal sequences; Random_Int returns min..max inclusive.
/// </summary>
public class TimeRundom
{
    static uint g_seed = 0;
    public static void Random_Seed(uint seed)
    {
        g_seed = seed;
    }
    public static int Random_Int(int min, int max)
    {
        g_seed = 214013 * g_seed + 2531011;
        return (int)(min + ((g_seed ^ (g_seed >> 15)) % (max - min + 1)));
    }

    public static float Random_Float(float min, float max)
    {
        g_seed = 214013 * g_seed + 2531011;
        return min + (g_seed >> 16) * (1.0f / 65535.0f) * (max - min);
    }
}
