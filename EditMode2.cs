/// <summary>
/// Four editing states; None is first, so zero and the default value.
/// </summary>
public enum EditMode2 { None , View , Edit , EditAndReady } ;
