using System;

namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Directional sorting mode to apply
    /// </summary>
    public enum SortDirection { Ascending, Descending }

    /// <summary>
    /// Define the datatypes that can be sorted agains
    /// </summary>
    public enum SortDataType { Integer, String, Bool, Time, DateTime };
}
