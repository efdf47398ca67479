using UnityEngine;

/// <summary>
/// Rating object data that hold the necessary data used by the QualityMeter class for calculating bonus score
/// </summary>
public class RatingObjectData : RENVEVIAClass
{
    private int itemScore;
    private int baseScore;
    /// <summary>
    /// Each instance starts as one item. Callers raise the count for repeats of the same entry.
    /// </summary>
    private int numberOfItems = 1;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="RatingObjectData"/> class.
    /// </summary>
    /// <param name="itemScore">Item score.</param>
    /// <param name="baseScore">Base score.</param>
    public RatingObjectData(int itemScore, int baseScore)
    {
        this.itemScore = itemScore;
        this.baseScore = baseScore;
        numberOfItems = 1;
    }
    
    /// <summary>
    /// Gets the item score.
    /// </summary>
    /// <value>The item score.</value>
    public int ItemScore
    {
        get
        {
            return itemScore;
        }
    }
    
    /// <summary>
    /// Gets a value indicating whether the synergy bonus is applicable.
    /// </summary>
    /// <value><c>true</c> if item bonus score is greater than base score; otherwise, <c>false</c>.</value>
    public bool SynergyBonusApplicable
    {
        get
        {
            // Strictly greater. An item scoring exactly its base gets no synergy bonus.
            return itemScore > baseScore;
        }
    }
    
    /// <summary>
    /// Gets or sets the number of items.
    /// </summary>
    /// <value>The number of items.</value>
    public int NumberOfItems
    {
        get
        {
            return numberOfItems;
        }
        set
        {
            numberOfItems = value;
        }
    }

    /// <summary>
    /// Gets the total score.
    /// </summary>
    /// <param name="repetitionLimit">Repetition limit.</param>
    /// <param name="repetitionPercentage">Repetition percentage.</param>
    /// <returns>The total score.</returns>
    public int GetTotalScore(int repetitionLimit, float repetitionPercentage)
    {
        // Once the count exceeds the limit, every item is scored at the reduced rate, not only the
        // extra ones. A count equal to the limit still gets the full score.
        if (numberOfItems > repetitionLimit)
        {
            // Rounding happens per item before multiplying. For example, itemScore 10, percentage
            // 0.6 and 4 items over a limit of 3 give 6 * 4 = 24, where 3 items would give 30.
            return Mathf.RoundToInt(itemScore * repetitionPercentage) * numberOfItems;
        }

        return itemScore * numberOfItems;
    }
}
