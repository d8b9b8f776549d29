/// <summary>
/// Abstract base that passes a result code and name to ItemBase; subclasses implement GetItems to
/// return ColumnSetBase arrays.
/// </summary>
public abstract class NamedProvider : ItemBase {
    #region constructors
    public NamedProvider() {
    }
    public NamedProvider(ResultCode code, string name) : base(code, name) {
    }
    #endregion

    #region Abstract methods

    public abstract ColumnSetBase[] GetItems();

    #endregion

}
