/// <summary>
/// Callback with no parameters and no return value; internal by default.
/// </summary>
delegate void VoidAction ( ) ;
