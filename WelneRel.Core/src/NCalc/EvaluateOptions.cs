/*
 * Bit flags that adjust expression evaluation; combine them with bitwise OR.
 */
using System;




namespace NCalc  {
    [Flags]

    public enum EvaluateOptions {
        None = 1,
        IgnoreCase = 2,
        NoCache = 4,
        RoundAwayFromZero = 16
    }

}
