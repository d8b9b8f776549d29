/// <summary>
/// Mutable row key whose equality depends on the temporary flag, with the label never compared.
/// Equals and GetHashCode read the current fields, so changing a key while it sits in a hash-based
/// collection stops it from being found.
/// </summary>
public sealed class RowKey
{

    private int itemId;
    private int version;
    private string label;
    private bool isTemporary;

    // --- Property getters/setters ------------------------------------------

    public int GetItemId() { return itemId; }
    public void SetItemId(int value) { itemId = value; }

    public int GetVersion() { return version; }
    public void SetVersion(int value) { version = value; }

    public string GetLabel() { return label; }
    public void SetLabel(string value) { label = value; }

    public bool GetIsTemporary() { return isTemporary; }
    public void SetIsTemporary(bool value) { isTemporary = value; }

    public override bool Equals(object obj)
    {
        if (obj == null) { return false; }
        if (!(obj is RowKey other)) { return false; }

        // Two temporary keys match on item id alone, so temporary id 5 v1 equals temporary id 5
        // v2.
        if (GetIsTemporary() && GetIsTemporary() == other.GetIsTemporary() && GetItemId() == other.GetItemId()) { return true; }
        // Keys that differ in the temporary flag are never equal.
        if (GetIsTemporary() == other.GetIsTemporary() && GetItemId() == other.GetItemId() && GetVersion() == other.GetVersion()) { return true; }
        return false;
    }

    public override int GetHashCode()
    {
        if (!GetIsTemporary())
        {
            // Id 3 with version 4 hashes to 7, while a temporary key hashes on id only, which
            // stays consistent with Equals.
            return GetItemId().GetHashCode() + GetVersion().GetHashCode();
        }
        return GetItemId().GetHashCode();
    }
}
