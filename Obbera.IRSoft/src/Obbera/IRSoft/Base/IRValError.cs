namespace Obbera.IRSoft.Base
{
    /// <summary>
    /// Whether a temperature reading lies within the measurement range.
    /// </summary>
    public enum IRValError
    {
        NoError,
        UnderRange,
        OverRange
    }
}
