/*
 * Holds a report's grouping columns and display columns as a table-shaped ItemBase, and converts
 * them to and from a binary stream. Serialize writes Groups, then Columns, then the inherited
 * Mode2 and Description. ReadFrom reads them back in exactly that order into an instance made by
 * the parameterless constructor that Deserialize uses. Each array is written as an Int32 count, or
 * -1 for null, followed by a one-byte presence flag per element and per nullable string.
 */
using System;
using System.IO;

/// <summary>
/// 报表分段
/// </summary>
public sealed class ReportSegmentation : ItemBase
{
    /// <summary>
    /// Grouping columns, also exposed as Content. A null array and null elements are both allowed
    /// and survive a write/read round trip.
    /// </summary>
    internal ColumnInfo[] Groups;
    internal ReportColumnInfo[] Columns;

    /// <summary>
    /// Leaves every field at its default; Deserialize relies on this and lets ReadFrom fill the
    /// fields afterwards.
    /// </summary>
    public ReportSegmentation()
    {
        return;
    }

    public ReportSegmentation(ResultCode _enumMode, String _strDescription, ColumnInfo[] _objGroups, ReportColumnInfo[] _objColumns)
        : base(_enumMode, _strDescription)
    {
        Groups = _objGroups;
        Columns = _objColumns;
    }

    #region csMethodImp

    public override ViewMode2 Cardinality { get { return ViewMode2.Table; } }

    /// <summary>
    /// Only Groups is returned here; Columns are reachable only through GetColumns or the field.
    /// </summary>
    public override Object Content { get { return Groups; } }
    /// <summary>
    /// 分组
    /// </summary>
    /// <returns></returns>
    public ColumnInfo[] GetGroups() { return Groups; }
    /// <summary>
    /// 列
    /// </summary>
    /// <returns></returns>
    public ReportColumnInfo[] GetColumns() { return Columns; }
    #endregion

    /// <summary>
    /// BinaryWriter 二进制
    /// </summary>
    /// <param name="fw"></param>
    #region 输出二进制

    public void Serialize(BinaryWriter fw)
    {
        if (Groups == null)
        {
            // -1 is an Int32 literal, so a null array takes four bytes and ReadFrom maps any
            // negative count back to null, while an empty array writes 0 and reads back as an
            // empty array.
            fw.Write(-1);
        }
        else
        {               
            fw.Write(Groups.Length);
            for (Int32 i = 0; i < Groups.Length; i++)
            {
                // The presence byte is 0 for a null element with nothing after it, and 1 when the
                // element's fields follow. E.g. Groups = [null, {Id 7, Name null, PeriodTypeValue
                // 1}] writes count 2, byte 0, byte 1, Id 7, byte 0, then 1: 15 bytes, with Id and
                // PeriodTypeValue read back as Int32.
                if (Groups[i] == null)
                {
                    fw.Write((Byte)0);
                }
                else
                {
                    
                    fw.Write((Byte)1);                       
                    fw.Write(Groups[i].Id);
                    if (Groups[i].Name == null)
                    {
                        fw.Write((Byte)0);
                    }
                    else
                    {                           
                        fw.Write((Byte)1);                            
                        // BinaryWriter writes the string with a length prefix that ReadString
                        // consumes. The flag byte before it records null, since Write(string)
                        // throws on a null argument.
                        fw.Write(Groups[i].Name);
                    }                       
                    fw.Write(Groups[i].PeriodTypeValue);
                }
            }
        }


        if (Columns == null)
        {
            fw.Write(-1);
        }
        else
        {               
            fw.Write(Columns.Length);
            for (Int32 i = 0; i < Columns.Length; i++)
            { 
                if (Columns[i] == null)
                {
                    fw.Write((Byte)0);
                }
                else
                {                         
                    fw.Write((Byte)1);
                    // The field order must match ReadFrom exactly: ColumnId, title flag and title,
                    // Order, ColumnTypeValue, IsHidden, IsSummed, Segmentation. Changing the order
                    // on one side misaligns every later read.
                    fw.Write(Columns[i].ColumnId);
                    if (Columns[i].Title == null)
                    {
                        fw.Write((Byte)0);
                    }
                    else
                    {
                        fw.Write((Byte)1);
                        fw.Write(Columns[i].Title);
                    }
                    fw.Write(Columns[i].Order);
                    fw.Write(Columns[i].ColumnTypeValue);
                    // Each Boolean takes one byte, matched by ReadBoolean on the reading side.
                    fw.Write(Columns[i].IsHidden);
                    fw.Write(Columns[i].IsSummed);
                    // The enum is stored as its Int32 value and cast back to the enum type on
                    // read.
                    fw.Write((Int32)Columns[i].Segmentation);
                }             
           }
        }
       
        // Mode2 and Description come last, after both arrays, using the same flag scheme for the
        // nullable string.
        fw.Write((Int32)Mode2);
        if (Description == null)
        {
            fw.Write((Byte)0);
        }
        else
        {                
            fw.Write((Byte)1);               
            fw.Write(Description);
        }
    }
    #endregion
    /// <summary>
    /// BinaryReader 读二进制
    /// </summary>
    /// <param name="fr"></param>
    /// <returns></returns>
    public static ReportSegmentation Deserialize(BinaryReader fr)
    {
        // Builds an empty instance and lets ReadFrom fill every field from the stream.
        ReportSegmentation erg = new ReportSegmentation();
        erg.ReadFrom(fr);
        return erg;
    }
    private void ReadFrom(BinaryReader fr)
    {
        // The reader must be positioned at data written by Serialize; if the stream ends early,
        // the BinaryReader reads throw EndOfStreamException.
        Int32 bufSizeOfGroups = fr.ReadInt32();
        if (bufSizeOfGroups < 0)
        {
            Groups = null;
        }
        else
        {
            Groups = new ColumnInfo[bufSizeOfGroups];
            for (Int32 i = 0; i < bufSizeOfGroups; ++i)
            {
                // A 0 flag leaves the slot null and reads nothing more for it; any other byte
                // value reads the element's fields.
                if (fr.ReadByte() == 0)
                {
                    Groups[i] = null;
                }
                else
                {
                    Groups[i] = new ColumnInfo();                        
                    Groups[i].Id = fr.ReadInt32();                        
                    if (fr.ReadByte() == 0)
                    {
                        Groups[i].Name = null;
                    }
                    else
                    {
                        Groups[i].Name = fr.ReadString();
                    }                        
                    Groups[i].PeriodTypeValue = fr.ReadInt32();
                }
            }
        }
        


        Int32 bufSizeOfColumns = fr.ReadInt32();            
        if (bufSizeOfColumns < 0)
        {
            Columns = null;
        }
        else
        {
            Columns = new ReportColumnInfo[bufSizeOfColumns];
            for (Int32 i = 0; i < bufSizeOfColumns; ++i)
            {
                if (fr.ReadByte() == 0)
                {
                    Columns[i] = null;
                }
                else
                {
                    
                    Columns[i] = new ReportColumnInfo();
                    Columns[i].ColumnId = fr.ReadInt32();
                    if (fr.ReadByte() == 0)
                    {
                        Columns[i].Title = null;
                    }
                    else
                    {
                        Columns[i].Title = fr.ReadString();
                    }
                    Columns[i].Order = fr.ReadInt32();
                    Columns[i].ColumnTypeValue = fr.ReadInt32();
                    Columns[i].IsHidden = fr.ReadBoolean();
                    Columns[i].IsSummed = fr.ReadBoolean();
                    // Cast back from the Int32 that Serialize wrote for Segmentation.
                    Columns[i].Segmentation = (TortaRo.Common.ReportColumnSegmentationType)fr.ReadInt32();
                }
                
            } 
        }
        
        // Cast back from the Int32 that Serialize wrote for Mode2.
        Mode2 = (ResultCode)(fr.ReadInt32());
        if (fr.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = fr.ReadString();
        }
    }
}
