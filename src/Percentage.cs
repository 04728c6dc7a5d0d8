/// <summary> Class that calculates a percentage out of two numbers </summary>
public class Percentage {
    private float percentage;

    /// <summary> Calculates percentage of divider in dividend </summary>
    public Percentage(int divider, int dividend)
    {
        // This computes divider / dividend * 100. A zero dividend gives infinity or NaN instead of
        // an exception.
        percentage = (float)divider / (float)dividend * 100f;
    }

    /// <summary> Calculates percentage of divider in dividend </summary>
    public Percentage(float divider, int dividend)
    {
        // This is the same formula with a float numerator, which keeps fractional counts.
        percentage = divider / dividend * 100f;
    }

    /// <summary> Returns calculated percentage </summary>
    public float getPercentage()
    {
        return percentage;
    }
}
