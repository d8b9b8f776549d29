/// <summary>
/// Callback taking a single int with no result; internal by default.
/// </summary>
delegate void IntAction ( int value ) ;
