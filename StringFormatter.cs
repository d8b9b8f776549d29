/// <summary>
/// Turns a T value into a string; internal, since no modifier is given.
/// </summary>
delegate string StringFormatter < T > ( T value ) ;
