using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class ColumnDefinition2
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
    internal string name;
    internal CatalogKind descriptor;
    internal KindValue[] indexes;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnDefinition2()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnDefinition2(bool value0, string name, int length, string caption, int? precision, string comment, string alias, int scale, string prefix, string suffix, string format, string pattern, CodePage order, string label, CatalogKind descriptor, KindValue[] indexes)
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
        this.name = name;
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
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.value0);
        BinaryFieldIO.WriteString(writer, this.pattern);
        writer.Write(this.scale);
        BinaryFieldIO.WriteString(writer, this.format);
        BinaryFieldIO.WriteNullableInt(writer, this.precision);
        BinaryFieldIO.WriteString(writer, this.prefix);
        BinaryFieldIO.WriteString(writer, this.caption);
        writer.Write(this.length);
        BinaryFieldIO.WriteString(writer, this.suffix);
        BinaryFieldIO.WriteString(writer, this.label);
        BinaryFieldIO.WriteString(writer, this.alias);
        BinaryFieldIO.WriteString(writer, this.comment);
        writer.Write((int)this.order);
        BinaryFieldIO.WriteString(writer, this.name);
        writer.Write((int)this.descriptor);
        if (this.indexes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.indexes.Length);
            foreach (KindValue item8 in this.indexes)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write((int)item8.Kind);
                    writer.Write(item8.Value);
                }
            }
        }
    }

    /// <summary>
    /// Reads a ColumnDefinition2 written by WriteTo.
    /// </summary>
    public static ColumnDefinition2 ReadFrom(BinaryReader reader)
    {
        ColumnDefinition2 result = new ColumnDefinition2();
        result.value0 = reader.ReadBoolean();
        result.pattern = BinaryFieldIO.ReadString(reader);
        result.scale = reader.ReadInt32();
        result.format = BinaryFieldIO.ReadString(reader);
        result.precision = BinaryFieldIO.ReadNullableInt(reader);
        result.prefix = BinaryFieldIO.ReadString(reader);
        result.caption = BinaryFieldIO.ReadString(reader);
        result.length = reader.ReadInt32();
        result.suffix = BinaryFieldIO.ReadString(reader);
        result.label = BinaryFieldIO.ReadString(reader);
        result.alias = BinaryFieldIO.ReadString(reader);
        result.comment = BinaryFieldIO.ReadString(reader);
        result.order = (CodePage)reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.descriptor = (CatalogKind)reader.ReadInt32();
        int count3 = reader.ReadInt32();
        result.indexes = count3 < 0 ? null : new KindValue[count3];
        for (int i3 = 0; i3 < count3; i3++)
        {
            if (reader.ReadBoolean())
            {
                KindValue value = new KindValue();
                value.Kind = (ImportField)reader.ReadInt32();
                value.Value = reader.ReadInt32();
                result.indexes[i3] = value;
            }
            else
            {
                result.indexes[i3] = null;
            }
        }
        return result;
    }
}
