/// <summary>
/// Three selection filters; SelectAll is zero, so it is the default value.
/// </summary>
public enum SelectionMode2 { SelectAll , SelectNotEmpty , SelectEmpty }
