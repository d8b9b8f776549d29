/// <summary>
/// Internal handler signature that receives the raising object and its DataEventArgs.
/// </summary>
internal delegate void DataEventHandler ( object sender , DataEventArgs e ) ;
