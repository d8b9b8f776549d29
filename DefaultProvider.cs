/// <summary>
/// Forwards the code and name to ItemBase, reporting null Content and a fixed Single Cardinality.
/// </summary>
internal sealed class DefaultProvider : ItemBase {
    public DefaultProvider(ResultCode code, string name) : base(code, name) {
    }
    public override object Content {
        get { return null; }
    }
    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }
}
