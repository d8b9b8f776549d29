/// <summary>
/// Holds one definition record with an id, a name, an optional parent id, layout numbers, text
/// fields and a hidden flag, plus a link to a CategoryNode3, and exposes them through plain getters
/// and a few setters. It also fills the StatefulRecordBase contract by mapping the base's
/// identifier to id, its max-rows slot to parentId and its source to the columns link.
/// </summary>
public sealed class TableDefinition3 : StatefulRecordBase, IValidatable {
    internal CategoryNode3 columns;
    internal int id;
    internal string name;
    internal int? parentId;
    internal string type;
    internal int width;
    internal int order;
    internal int level;
    internal string caption;
    internal string format;
    internal string prefix;
    internal string suffix;
    internal string alias;
    internal string expression;
    internal bool isHidden;

    public TableDefinition3() {
    }

    public TableDefinition3(int id, string name, int? parentId, string type, int width, int order, int level, string caption, string format, string prefix, string suffix, string alias, string expression, bool isHidden) {
        this.id = id;
        this.name = name;
        this.parentId = parentId;
        this.type = type;
        this.width = width;
        this.order = order;
        this.level = level;
        this.caption = caption;
        this.format = format;
        this.prefix = prefix;
        this.suffix = suffix;
        this.alias = alias;
        this.expression = expression;
        this.isHidden = isHidden;
    }

    public bool GetIsHidden() {
        return isHidden;
    }

    public void SetIsHidden(bool value) {
        isHidden = value;
    }

    public int GetId() {
        return id;
    }

    public string GetName() {
        return name;
    }

    public int? GetParentId() {
        return parentId;
    }

    /// <summary>
    /// new hides object.GetType only for calls made through a TableDefinition3 reference; through
    /// an object or base-class reference, GetType still returns the runtime Type and not this
    /// string.
    /// </summary>
    public new string GetType() {
        return type;
    }

    public int GetWidth() {
        return width;
    }

    public int GetOrder() {
        return order;
    }

    public int GetLevel() {
        return level;
    }

    public string GetCaption() {
        return caption;
    }

    public string GetFormat() {
        return format;
    }

    public string GetExpression() {
        return expression;
    }

    public void SetExpression(string value) {
        expression = value;
    }

    public string GetPrefix() {
        return prefix;
    }

    public string GetSuffix() {
        return suffix;
    }

    public string GetAlias() {
        return alias;
    }

    public override int GetIdentifier() {
        return id;
    }

    /// <summary>
    /// GetMaxRows and SetMaxRows read and write parentId, so the base's max-rows value and
    /// GetParentId always agree.
    /// </summary>
    public override int? GetMaxRows() {
        return GetParentId();
    }

    public override void SetMaxRows(int? value) {
        parentId = value;
    }

    public CategoryNode3 GetColumns() {
        return columns;
    }

    public void SetColumns(CategoryNode3 value) {
        columns = value;
    }

    public override TreeItem GetSource() {
        return columns;
    }

    /// <summary>
    /// The cast throws InvalidCastException when value is a TreeItem of another type; null is
    /// accepted and clears the link.
    /// </summary>
    public override void SetSource(TreeItem value) {
        columns = (CategoryNode3)value;
    }
}
