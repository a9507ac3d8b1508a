/// <summary>
/// How much a player's overall rating grows on average in a year at each age, used to spread a
/// player's way to his potential over the years. averageRatingIncrease[age] is that year's growth
/// (5 at 16, falling by 0.4 a year to a floor of 0.2 from 28 on, so it never stops entirely);
/// cumTotal[age] is the growth from minAge up to that age. Both are indexed by age, 0 to 50;
/// ages below minAge take minAge's value.
/// </summary>
public static class PlayerAverageRatingIncrease
{
    public static int minAge = 16;
    public static int maxAge = 40;

    public static float[] averageRatingIncrease = new float[51];
    public static float[] cumTotal = new float[51];

    static PlayerAverageRatingIncrease()
    {
        for (int age = 0; age < averageRatingIncrease.Length; age++)
        {
            int years = age < minAge ? 0 : age - minAge;
            averageRatingIncrease[age] = System.Math.Max(0.2f, 5f - 0.4f * years);
            cumTotal[age] = age <= minAge ? 0f : cumTotal[age - 1] + averageRatingIncrease[age - 1];
        }
    }
}
