/// <summary>
/// Maps a TSource to a TResult; with no in/out modifiers it is invariant.
/// </summary>
public delegate TResult Projection < TSource , TResult > ( TSource source ) ;
