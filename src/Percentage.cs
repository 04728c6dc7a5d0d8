/// <summary> Class that calculates a percentage out of two numbers </summary>
public class Percentage {
    private float percentage;

    /// <summary> Calculates percentage of part in whole </summary>
    public Percentage(int part, int whole)
    {
        // This computes part / whole * 100. A zero whole gives infinity or NaN instead of
        // an exception.
        percentage = (float)part / whole * 100f;
    }

    /// <summary> Calculates percentage of part in whole </summary>
    public Percentage(float part, int whole)
    {
        // This is the same formula with a float numerator, which keeps fractional counts.
        percentage = part / whole * 100f;
    }

    /// <summary> Returns calculated percentage </summary>
    public float getPercentage()
    {
        return percentage;
    }
}
