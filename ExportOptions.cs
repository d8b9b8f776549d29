/// <summary>
/// Holds one flat set of view and permission settings for an item with an integer identifier, a
/// title and a caption: about thirty booleans, four ViewMode values and two EditMode2 values. The
/// long constructor sets all of them together, and afterwards each is only read through its own
/// getter. Modified is the one field with a setter. Two static helpers check whether a ViewMode or
/// an EditMode2 lies in an accepted numeric range. The identifier is returned both by
/// GetIdentifier3 and by the GetIdentifier override of KeyedItem.
/// </summary>
public sealed class ExportOptions : KeyedItem
{
    internal int Identifier;
    internal string Title;
    internal string Caption;
    internal bool AllowEdit;
    internal bool AllowDelete;
    internal bool AllowInsert;
    internal bool AllowExport;
    internal bool AllowPrint;
    internal bool AllowView;
    internal bool AllowSearch;
    internal bool AllowFilter;
    internal bool AllowSort;
    internal bool IsVisible;
    /// <summary>
    /// Mode, Scope, Alignment and Kind all use ViewMode, the type that IsValidMode checks.
    /// </summary>
    internal ViewMode Mode;
    internal bool AllowSelect;
    internal ViewMode Scope;
    internal bool IsReadOnly;
    /// <summary>
    /// Layout and Format share EditMode2, the type that IsValidLayout checks.
    /// </summary>
    internal EditMode2 Layout;
    internal ViewMode Alignment;
    internal EditMode2 Format;
    internal ViewMode Kind;
    internal bool ShowHeader;
    internal bool ShowGrid;
    internal bool ShowTotals;
    internal bool UseCache;
    internal bool Compact;
    internal bool Highlight;
    internal bool Wrap;
    internal bool Bordered;
    internal bool Shaded;
    internal bool Pinned;
    internal bool Locked;
    internal bool Hidden;
    internal bool Collapsed;
    internal bool Expanded;
    internal bool Required;
    internal bool Sticky;
    internal bool Archived;
    internal bool Compressed;
    internal bool Encrypted;
    internal bool Verified;
    internal bool Signed;
    /// <summary>
    /// Modified is not a constructor parameter; it starts false and changes only through
    /// SetModified.
    /// </summary>
    internal bool Modified;

    /// <summary>
    /// Leaves every flag false, the strings null, the identifier 0 and every enum at its zero
    /// value.
    /// </summary>
    public ExportOptions()
    {
    }

    /// <summary>
    /// Parameters do not follow field order: allowExport, allowPrint and allowSort come after
    /// format, and isVisible comes after showHeader. A positional call must therefore follow this
    /// list, not the field list; swapping two adjacent bools compiles and silently exchanges those
    /// settings.
    /// </summary>
    public ExportOptions(int identifier, string title, string caption, bool allowEdit, bool allowDelete, bool allowInsert, bool allowView, bool allowSearch, bool allowFilter, ViewMode mode, bool allowSelect, ViewMode scope, bool isReadOnly, EditMode2 layout, ViewMode alignment, EditMode2 format, bool allowExport, bool allowPrint, bool allowSort, ViewMode kind, bool showHeader, bool isVisible, bool showGrid, bool showTotals, bool useCache, bool compact, bool highlight, bool wrap, bool bordered, bool shaded, bool pinned, bool locked, bool hidden, bool collapsed, bool expanded, bool required, bool sticky, bool archived, bool compressed, bool encrypted, bool verified, bool signed)
    {
        this.Identifier = identifier;
        this.Title = title;
        this.Caption = caption;
        this.AllowEdit = allowEdit;
        this.AllowDelete = allowDelete;
        this.AllowInsert = allowInsert;
        this.AllowExport = allowExport;
        this.AllowPrint = allowPrint;
        this.AllowView = allowView;
        this.AllowSearch = allowSearch;
        this.AllowFilter = allowFilter;
        this.AllowSort = allowSort;
        this.Mode = mode;
        this.AllowSelect = allowSelect;
        this.Scope = scope;
        this.IsReadOnly = isReadOnly;
        this.Layout = layout;
        this.Alignment = alignment;
        this.Format = format;
        this.Kind = kind;
        this.ShowHeader = showHeader;
        this.IsVisible = isVisible;
        this.ShowGrid = showGrid;
        this.ShowTotals = showTotals;
        this.UseCache = useCache;
        this.Compact = compact;
        this.Highlight = highlight;
        this.Wrap = wrap;
        this.Bordered = bordered;
        this.Shaded = shaded;
        this.Pinned = pinned;
        this.Locked = locked;
        this.Hidden = hidden;
        this.Collapsed = collapsed;
        this.Expanded = expanded;
        this.Required = required;
        this.Sticky = sticky;
        this.Archived = archived;
        this.Compressed = compressed;
        this.Encrypted = encrypted;
        this.Verified = verified;
        this.Signed = signed;
        this.Modified = false;
    }

    /// <summary>
    /// Casts to int and accepts 0, 1 or 2; for example (ViewMode)3 or (ViewMode)-1 returns false.
    /// The constructor does not call this check, so stored values are whatever was passed.
    /// </summary>
    public static bool IsValidMode(ViewMode mode)
    {
        int value = (int) mode;
        if ((value < 0) || (value > 2))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same test as IsValidMode with an upper bound of 3, so 0 through 3 are accepted and 4 is
    /// rejected.
    /// </summary>
    public static bool IsValidLayout(EditMode2 layout)
    {
        int value = (int) layout;
        if ((value < 0) || (value > 3))
        {
            return false;
        }
        return true;
    }

    public bool IsModified()
    {
        return this.Modified;
    }

    /// <summary>
    /// The only setter in the class; every other value stays as constructed.
    /// </summary>
    public void SetModified(bool modified)
    {
        this.Modified = modified;
    }

    /// <summary>
    /// Returns the same Identifier as GetIdentifier.
    /// </summary>
    public int GetIdentifier3()
    {
        return this.Identifier;
    }

    public string GetTitle()
    {
        return this.Title;
    }

    public string GetCaption()
    {
        return this.Caption;
    }

    public ViewMode GetKind()
    {
        return this.Kind;
    }

    public bool GetAllowEdit()
    {
        return this.AllowEdit;
    }

    public bool GetAllowDelete()
    {
        return this.AllowDelete;
    }

    public bool GetAllowInsert()
    {
        return this.AllowInsert;
    }

    public bool GetAllowExport()
    {
        return this.AllowExport;
    }

    public bool GetAllowPrint()
    {
        return this.AllowPrint;
    }

    public bool GetAllowView()
    {
        return this.AllowView;
    }

    public bool GetAllowSearch()
    {
        return this.AllowSearch;
    }

    public bool GetShowHeader()
    {
        return this.ShowHeader;
    }

    public bool GetAllowFilter()
    {
        return this.AllowFilter;
    }

    public bool GetAllowSort()
    {
        return this.AllowSort;
    }

    public ViewMode GetMode()
    {
        return this.Mode;
    }

    public bool GetAllowSelect()
    {
        return this.AllowSelect;
    }

    public ViewMode GetScope()
    {
        return this.Scope;
    }

    public bool GetIsReadOnly()
    {
        return this.IsReadOnly;
    }

    public bool GetIsVisible()
    {
        return this.IsVisible;
    }

    public EditMode2 GetLayout()
    {
        return this.Layout;
    }

    public ViewMode GetAlignment()
    {
        return this.Alignment;
    }

    public EditMode2 GetFormat()
    {
        return this.Format;
    }

    /// <summary>
    /// The key KeyedItem sees is the identifier passed to the constructor, or 0 after the default
    /// constructor.
    /// </summary>
    public override int GetIdentifier()
    {
        return this.Identifier;
    }

    public bool GetShowGrid()
    {
        return this.ShowGrid;
    }

    public bool GetShowTotals()
    {
        return this.ShowTotals;
    }

    public bool GetUseCache()
    {
        return this.UseCache;
    }

    public bool GetCompact()
    {
        return this.Compact;
    }

    public bool GetHighlight()
    {
        return this.Highlight;
    }

    public bool GetWrap()
    {
        return this.Wrap;
    }

    public bool GetBordered()
    {
        return this.Bordered;
    }

    public bool GetShaded()
    {
        return this.Shaded;
    }

    public bool GetPinned()
    {
        return this.Pinned;
    }

    public bool GetLocked()
    {
        return this.Locked;
    }

    public bool GetHidden()
    {
        return this.Hidden;
    }

    public bool GetCollapsed()
    {
        return this.Collapsed;
    }

    public bool GetExpanded()
    {
        return this.Expanded;
    }

    public bool GetRequired()
    {
        return this.Required;
    }

    public bool GetSticky()
    {
        return this.Sticky;
    }

    public bool GetArchived()
    {
        return this.Archived;
    }

    public bool GetCompressed()
    {
        return this.Compressed;
    }

    public bool GetEncrypted()
    {
        return this.Encrypted;
    }

    public bool GetVerified()
    {
        return this.Verified;
    }

    public bool GetSigned()
    {
        return this.Signed;
    }
}
