public static partial class Constants
{
    /// <summary>
    /// Returns every on-pitch position as a separate bit flag, in the order goalkeeper to
    /// goalmouth.
    /// </summary>
    public static int[] GetAllPlayerPositions()
    {
        // Entries are consecutive powers of two, so each position can be OR-ed into one mask.
        int[] retValue = {
                      1, //goalkeeper
                      2, //r. back
                      4, //l back
                      8, //cr mid
                      16, //l mid
                      32, //r mid
                      64, //st
                      128, // dc
                      256,  //dr
                      512, //dl
                      1024,   //amc
                      2048,   //aml
                      4096,   //amr
                      8192,   //sc
                      16384, //fc
                      32768 // goalmouth
                  };

        return retValue;
    }
    

    /// <summary>
    /// Returns every player role code.
    /// </summary>
    public static int[] GetAllPlayerDescriptions()
    {
        // Role codes are not contiguous: gaps such as 2–9, 15–19 and 29–39 exist, so don't treat
        // them as indexes or ranges.
        int[] retValue = {
                       1, // sweeper keeper
                       10, // central defender
                       11, // right back(defender)
			           12, // left back(defender)
                       13, // defensive midfielder
                       14, // right midfielder(def midfielder)
                       20, // left midfielder(def midfielder)
                       21, // central midfielder
                       22, // right winger
                       23, // right midfielder(midfielder)
                       24, // left midfielder(midfielder)
                       25, // left winger
                       27, // right attacking midfielder
                       28, // left attacking midfielder
                       40, // central forward
                       41, // right forward
                       42, // left forward
                       43, // second striker
                       44 // target man
    };
        
        // A new array is built per call, so callers may modify it freely.
        return retValue;
    }
}
