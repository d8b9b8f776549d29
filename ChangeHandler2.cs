/// <summary>
/// Callback shape for change events: the sending object plus its ChangeEventArgs.
/// </summary>
delegate void ChangeHandler2 ( object sender , ChangeEventArgs e ) ;
