using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnDefinition2
{
    internal bool value0;
    internal string pattern;
    internal int scale;
    internal string format;
    internal int? precision;
    internal string prefix;
    internal string caption;
    internal int length;
    internal string suffix;
    internal string label;
    internal string alias;
    internal string comment;
    internal CodePage order;
    internal string source;
    internal CatalogKind descriptor;
    internal KindValue[] indexes;
    internal CatalogKind requiredRight;
    internal bool IsRequired;
    internal string Name;
    internal int Length;
    internal string Caption;
    internal int? Precision;
    internal string Comment;
    internal string Alias;
    internal CatalogKind buf;
    internal KindValue[] Indexes;
    internal int Scale;
    internal string Prefix;
    internal string Suffix;
    internal string Format;
    internal string Pattern;
    internal CodePage Order;
    internal string Label;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnDefinition2()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnDefinition2(bool value0, string pattern, int scale, string format, int? precision, string prefix, string caption, int length, string suffix, string label, string alias, string comment, CodePage order, string source, CatalogKind descriptor, KindValue[] indexes)
    {
        this.value0 = value0;
        this.pattern = pattern;
        this.scale = scale;
        this.format = format;
        this.precision = precision;
        this.prefix = prefix;
        this.caption = caption;
        this.length = length;
        this.suffix = suffix;
        this.label = label;
        this.alias = alias;
        this.comment = comment;
        this.order = order;
        this.source = source;
        this.descriptor = descriptor;
        this.indexes = indexes;
    }

    /// <summary>
    /// Returns the pattern.
    /// </summary>
    public string GetPattern()
    {
        return this.pattern;
    }

    /// <summary>
    /// Returns the scale.
    /// </summary>
    public int GetScale()
    {
        return this.scale;
    }

    /// <summary>
    /// Returns the format.
    /// </summary>
    public string GetFormat()
    {
        return this.format;
    }

    /// <summary>
    /// Returns the precision.
    /// </summary>
    public int? GetPrecision()
    {
        return this.precision;
    }

    /// <summary>
    /// Returns the prefix.
    /// </summary>
    public string GetPrefix()
    {
        return this.prefix;
    }

    /// <summary>
    /// Returns the caption.
    /// </summary>
    public string GetCaption()
    {
        return this.caption;
    }

    /// <summary>
    /// Returns the length.
    /// </summary>
    public int GetLength()
    {
        return this.length;
    }

    /// <summary>
    /// Returns the suffix.
    /// </summary>
    public string GetSuffix()
    {
        return this.suffix;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Returns the alias.
    /// </summary>
    public string GetAlias()
    {
        return this.alias;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public string GetComment()
    {
        return this.comment;
    }

    /// <summary>
    /// Returns the order.
    /// </summary>
    public CodePage GetOrder()
    {
        return this.order;
    }

    /// <summary>
    /// Returns the descriptor.
    /// </summary>
    public CatalogKind GetDescriptor()
    {
        return this.descriptor;
    }

    /// <summary>
    /// Returns the indexes.
    /// </summary>
    public KindValue[] GetIndexes()
    {
        return this.indexes;
    }

    /// <summary>
    /// Returns the required right.
    /// </summary>
    public CatalogKind GetRequiredRight()
    {
        return this.requiredRight;
    }
}
