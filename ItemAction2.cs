/// <summary>
/// Callback run on one FlagTriple item, with no return value.
/// </summary>
delegate void ItemAction2 ( FlagTriple item ) ;
