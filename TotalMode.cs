/// <summary>
/// Three running-total modes; None is zero, so it is the default value.
/// </summary>
public enum TotalMode
{
    None , ProgressiveTotal , ProgressiveTotalWithStartSum
}
