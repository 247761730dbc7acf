/// <summary>
/// Maps a segment count to a table of ascending fractions that ends at 1, with one entry per
/// segment. Counts 4 through 8 each get their own table, and any other count, including zero or
/// negative, falls back to the four-entry table. The returned array is the shared static field
/// itself, so writing into it changes it for every caller.
/// </summary>
public class ACTIVITY_STAGE
{
    public static float[] GetSegments(int count)
    {
        switch (count)
        {
            case 4:
                return STAGE_4;
            case 5:
                return STAGE_5;
            case 6:
                return STAGE_6;
            case 7:
                return STAGE_7;
            case 8:
                return STAGE_8;
        }
        return STAGE_4;
    }

    public static float[] STAGE_4 = new float[]{0.100f, 0.350f, 0.700f, 1f};
	public static float[] STAGE_5 = new float[]{0.100f, 0.300f, 0.500f, 0.700f, 1.000f};
    public static float[] STAGE_6 = new float[]{0.100f, 0.250f, 0.400f, 0.550f, 0.700f, 1.000f};
    public static float[] STAGE_7 = new float[]{0.100f, 0.250f, 0.400f, 0.550f, 0.700f, 0.850f, 1.000f};
    public static float[] STAGE_8 = new float[]{0.100f, 0.200f, 0.350f, 0.450f, 0.600f, 0.750f, 0.850f, 1.000f};

    public static int TOP_UP_ID = 133001;
}
