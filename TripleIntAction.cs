/// <summary>
/// Internal callback taking three int arguments and returning nothing.
/// </summary>
internal delegate void TripleIntAction ( int first , int second , int third ) ;
