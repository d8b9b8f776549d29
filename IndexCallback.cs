/// <summary>
/// Public callback that receives one integer index and returns nothing.
/// </summary>
public delegate void IndexCallback ( int index ) ;
