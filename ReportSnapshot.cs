/*
 * Writes a report snapshot to a compact binary record and rebuilds it from one; a separate options
 * holder follows. Save walks Periods, the Report definition and Markers, then the base-class
 * revision and payload. Each nullable reference becomes a one-byte presence flag, and each
 * nullable array becomes an Int32 count in which -1 means null. Internal_Read, reached only
 * through Load, reads the same fields in the same order. A field added, removed or moved in one
 * method must change the same way in the other, or every later field will be misread. Before it
 * allocates an array, the reader asks EnsureAvailable whether a seekable stream could still hold
 * that many elements.
 */
using System;

/// <summary>
/// Holds the three parts of a snapshot plus what the base type carries. The fields are internal so
/// that Internal_Read can fill them directly on an instance made by the parameterless constructor.
/// </summary>
public sealed class ReportSnapshot : BinaryPayload2 {
    /// <summary>
    /// Null and empty differ on disk: null writes count -1 and an empty array writes 0. Elements
    /// may themselves be null, and each element carries its own flag byte.
    /// </summary>
    internal DateRange2[] Periods;
    internal ReportDefinition Report;
    internal DateStamp[] Markers;
    /// <summary>
    /// Leaves every field at its default. Load relies on this and then overwrites each field from
    /// the stream.
    /// </summary>
    public ReportSnapshot() {
    }
    /// <summary>
    /// Stores the arrays and the report by reference, so later changes the caller makes to them
    /// show up in what Save writes.
    /// </summary>
    public ReportSnapshot(int MessageId, byte[] payload, DateRange2[] periods, ReportDefinition report, DateStamp[] markers) : base(MessageId, payload) {
        this.Periods = periods;
        this.Report = report;
        this.Markers = markers;
    }
    /// <summary>
    /// Returns the stored array itself, so a caller that edits it changes this snapshot and what a
    /// later Save writes.
    /// </summary>
    public DateRange2[] GetPeriods() {
        return Periods;
    }
    public ReportDefinition GetReport() {
        return Report;
    }
    public DateStamp[] GetMarkers() {
        return Markers;
    }
    /// <summary>
    /// Writes the fields in a fixed order that Internal_Read must match exactly. A present period
    /// costs a flag byte, six Int32 date parts and an Int32 period type, which is 29 bytes. A null
    /// period costs only its flag byte, which is why the reader's minimum element size for these
    /// arrays is 1.
    /// </summary>
    public void Save(System.IO.BinaryWriter w) {
        if (Periods == null) {
            // Writes -1 rather than 0 so the reader can restore null instead of an empty array.
            w.Write(-1);
        } else {
            w.Write(Periods.Length);
            for (int i = 0; i < Periods.Length; i++) {
                if (Periods[i] == null) {
                    w.Write((byte)0);
                } else {
                    w.Write((byte)1);
                    // Only year, month and day are stored, so any time of day on Start or End is
                    // lost: a value at 14:30 reloads at midnight.
                    w.Write(Periods[i].Start.Year);
                    w.Write(Periods[i].Start.Month);
                    w.Write(Periods[i].Start.Day);
                    w.Write(Periods[i].End.Year);
                    w.Write(Periods[i].End.Month);
                    w.Write(Periods[i].End.Day);
                    // The enum is stored as its Int32 value, so renumbering enum members changes
                    // the meaning of data that was already saved.
                    w.Write((Int32)Periods[i].Period);
                }
            }
        }
        // The whole definition hangs on one flag byte; when it is 0, none of the Report fields
        // that follow are written.
        if (Report == null) {
            w.Write((byte)0);
        } else {
            w.Write((byte)1);
            w.Write(Report.Kind);
            // Strings get their own flag because BinaryWriter.Write(string) rejects null. A
            // present string is written with BinaryWriter's own length prefix.
            if (Report.Title == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.Title);
            }
            // The nullable ParentId follows the same flag-then-value order as the strings, so the
            // reader can tell a missing value from a stored zero.
            if (Report.ParentId.HasValue) {
                w.Write((byte)1);
                w.Write(Report.ParentId.Value);
            } else {
                w.Write((byte)0);
            }
            if (Report.Caption == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.Caption);
            }
            if (Report.Code == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.Code);
            }
            // Each of the seven rule slots is written as a flag, then isAllSelected, rootId and
            // option: 6 bytes after the flag. The reader builds a fresh ColumnOptions for each
            // slot, so two slots that share one object before saving come back as two separate
            // objects.
            if (Report.DefaultRule == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.DefaultRule.isAllSelected);
                w.Write(Report.DefaultRule.rootId);
                w.Write(Report.DefaultRule.option);
            }
            if (Report.ActiveRule == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.ActiveRule.isAllSelected);
                w.Write(Report.ActiveRule.rootId);
                w.Write(Report.ActiveRule.option);
            }
            if (Report.FallbackRule == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.FallbackRule.isAllSelected);
                w.Write(Report.FallbackRule.rootId);
                w.Write(Report.FallbackRule.option);
            }
            if (Report.OverrideRule == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.OverrideRule.isAllSelected);
                w.Write(Report.OverrideRule.rootId);
                w.Write(Report.OverrideRule.option);
            }
            if (Report.ExtraRule == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.ExtraRule.isAllSelected);
                w.Write(Report.ExtraRule.rootId);
                w.Write(Report.ExtraRule.option);
            }
            if (Report.OwnerRule == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.OwnerRule.isAllSelected);
                w.Write(Report.OwnerRule.rootId);
                w.Write(Report.OwnerRule.option);
            }
            if (Report.ReferenceRule == null) {
                w.Write((byte)0);
            } else {
                w.Write((byte)1);
                w.Write(Report.ReferenceRule.isAllSelected);
                w.Write(Report.ReferenceRule.rootId);
                w.Write(Report.ReferenceRule.option);
            }
            // Each present block is written as Id, a flagged Name, then PeriodTypeValue. Its size
            // varies with the name, so the reader can only assume one byte per element.
            if (Report.Blocks == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Blocks.Length);
                for (int i = 0; i < Report.Blocks.Length; i++) {
                    if (Report.Blocks[i] == null) {
                        w.Write((byte)0);
                    } else {
                        w.Write((byte)1);
                        w.Write(Report.Blocks[i].Id);
                        if (Report.Blocks[i].Name == null) {
                            w.Write((byte)0);
                        } else {
                            w.Write((byte)1);
                            w.Write(Report.Blocks[i].Name);
                        }
                        w.Write(Report.Blocks[i].PeriodTypeValue);
                    }
                }
            }
            // Each present entry is written as ColumnId, a flagged Title, Order, ColumnTypeValue,
            // the two booleans of one byte each, and the segmentation enum as Int32.
            if (Report.Entries == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Entries.Length);
                for (int i = 0; i < Report.Entries.Length; i++) {
                    if (Report.Entries[i] == null) {
                        w.Write((byte)0);
                    } else {
                        w.Write((byte)1);
                        w.Write(Report.Entries[i].ColumnId);
                        if (Report.Entries[i].Title == null) {
                            w.Write((byte)0);
                        } else {
                            w.Write((byte)1);
                            w.Write(Report.Entries[i].Title);
                        }
                        w.Write(Report.Entries[i].Order);
                        w.Write(Report.Entries[i].ColumnTypeValue);
                        w.Write(Report.Entries[i].IsHidden);
                        w.Write(Report.Entries[i].IsSummed);
                        w.Write((Int32)Report.Entries[i].Segmentation);
                    }
                }
            }
            // The fourteen arrays from Indexes to Weights share one layout: a count (or -1)
            // followed by the raw values, with no per-element flag because the reader fills them
            // as Int32 values.
            if (Report.Indexes == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Indexes.Length);
                for (int i = 0; i < Report.Indexes.Length; i++) {
                    w.Write(Report.Indexes[i]);
                }
            }
            if (Report.Offsets == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Offsets.Length);
                for (int i = 0; i < Report.Offsets.Length; i++) {
                    w.Write(Report.Offsets[i]);
                }
            }
            if (Report.Lengths == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Lengths.Length);
                for (int i = 0; i < Report.Lengths.Length; i++) {
                    w.Write(Report.Lengths[i]);
                }
            }
            if (Report.Widths == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Widths.Length);
                for (int i = 0; i < Report.Widths.Length; i++) {
                    w.Write(Report.Widths[i]);
                }
            }
            if (Report.Heights == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Heights.Length);
                for (int i = 0; i < Report.Heights.Length; i++) {
                    w.Write(Report.Heights[i]);
                }
            }
            if (Report.Flags == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Flags.Length);
                for (int i = 0; i < Report.Flags.Length; i++) {
                    w.Write(Report.Flags[i]);
                }
            }
            if (Report.Marks == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Marks.Length);
                for (int i = 0; i < Report.Marks.Length; i++) {
                    w.Write(Report.Marks[i]);
                }
            }
            if (Report.Orders == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Orders.Length);
                for (int i = 0; i < Report.Orders.Length; i++) {
                    w.Write(Report.Orders[i]);
                }
            }
            if (Report.Sizes == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Sizes.Length);
                for (int i = 0; i < Report.Sizes.Length; i++) {
                    w.Write(Report.Sizes[i]);
                }
            }
            if (Report.Counts == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Counts.Length);
                for (int i = 0; i < Report.Counts.Length; i++) {
                    w.Write(Report.Counts[i]);
                }
            }
            if (Report.Keys == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Keys.Length);
                for (int i = 0; i < Report.Keys.Length; i++) {
                    w.Write(Report.Keys[i]);
                }
            }
            if (Report.Groups == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Groups.Length);
                for (int i = 0; i < Report.Groups.Length; i++) {
                    w.Write(Report.Groups[i]);
                }
            }
            if (Report.Tags == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Tags.Length);
                for (int i = 0; i < Report.Tags.Length; i++) {
                    w.Write(Report.Tags[i]);
                }
            }
            if (Report.Weights == null) {
                w.Write(-1);
            } else {
                w.Write(Report.Weights.Length);
                for (int i = 0; i < Report.Weights.Length; i++) {
                    w.Write(Report.Weights[i]);
                }
            }
            // These four enums and IsEnabled close the Report block. They are written after all
            // the arrays, and the reader takes them last in the same order.
            w.Write((Int32)Report.PrimaryLevel);
            w.Write((Int32)Report.SecondaryLevel);
            w.Write((Int32)Report.Status);
            w.Write((Int32)Report.Mode);
            w.Write(Report.IsEnabled);
        }
        // Each present marker is written as a flag, three Int32 date parts and Sequence. As with
        // Periods, the time of day is dropped.
        if (Markers == null) {
            w.Write(-1);
        } else {
            w.Write(Markers.Length);
            for (int i = 0; i < Markers.Length; i++) {
                if (Markers[i] == null) {
                    w.Write((byte)0);
                } else {
                    w.Write((byte)1);
                    w.Write(Markers[i].Timestamp.Year);
                    w.Write(Markers[i].Timestamp.Month);
                    w.Write(Markers[i].Timestamp.Day);
                    w.Write(Markers[i].Sequence);
                }
            }
        }
        // Revision sits outside the Report block, so it is written even when Report is null.
        w.Write(revision);
        // The length is written by hand because Write(byte[], int, int) adds no prefix of its own.
        // That count is the only thing that tells the reader where the payload ends.
        if (payload == null) {
            w.Write(-1);
        } else {
            w.Write(payload.Length);
            w.Write(payload, 0, payload.Length);
        }
    }
    /// <summary>
    /// Builds an empty instance and fills it in place. An IOException or EndOfStreamException from
    /// malformed or short input leaves Load with no result.
    /// </summary>
    public static ReportSnapshot Load(System.IO.BinaryReader r) {
        ReportSnapshot data = new ReportSnapshot();
        data.Internal_Read(r);
        return data;
    }
    /// <summary>
    /// Rejects a count that could not fit in the bytes left, before a large array is allocated.
    /// With count 10 and minElementSize 4 it needs 40 bytes; if only 30 remain, it throws
    /// IOException.
    /// </summary>
    private static void EnsureAvailable(System.IO.BinaryReader r, Int32 count, Int32 minElementSize) {
        System.IO.Stream s = r.BaseStream;
        // The long cast keeps the product from wrapping: 2,000,000,000 times 4 exceeds Int32 but
        // compares correctly as long. The check is skipped for non-seekable streams and for counts
        // of zero or less, so those paths rely on the reads themselves to fail.
        if (count > 0 && s.CanSeek && (long)count * minElementSize > s.Length - s.Position) {
            throw new System.IO.IOException();
        }
    }
    private void Internal_Read(System.IO.BinaryReader r) {
        // Reads the fields in exactly the order Save writes them; each count is checked before its
        // array is allocated.
        Int32 iCount1 = r.ReadInt32();
        // A minimum of 1 byte per element is the smallest a period can take, since a null entry is
        // a single flag byte. A present one needs 29 bytes, so this check is a lower bound only.
        EnsureAvailable(r, iCount1, 1);
        // Any negative count yields null, not just the -1 that Save writes.
        if (iCount1 < 0) {
            Periods = null;
        } else {
            Periods = new DateRange2[iCount1];
            for (Int32 ii1 = 0; ii1 < iCount1; ii1++) {
                // Only a zero byte means null; any other value is taken as present.
                if (r.ReadByte() == 0) {
                    Periods[ii1] = null;
                } else {
                    Periods[ii1] = new DateRange2();
                    Int32 _year = r.ReadInt32();
                    Int32 _month = r.ReadInt32();
                    Int32 _day = r.ReadInt32();
                    // A stored combination that is not a real date, such as month 13 or day 31 in
                    // a 30-day month, makes DateTime throw. That error is reported as IOException,
                    // so callers see one error type for malformed input.
                    try {
                        Periods[ii1].Start = new DateTime(_year, _month, _day);
                    } catch (ArgumentOutOfRangeException) {
                        throw new System.IO.IOException();
                    }
                    Int32 _year1 = r.ReadInt32();
                    Int32 _month1 = r.ReadInt32();
                    Int32 _day1 = r.ReadInt32();
                    try {
                        Periods[ii1].End = new DateTime(_year1, _month1, _day1);
                    } catch (ArgumentOutOfRangeException) {
                        throw new System.IO.IOException();
                    }
                    // The cast does not validate, so a number with no matching PeriodType member
                    // is kept as an undefined enum value.
                    Periods[ii1].Period = (TortaRo.Common.PeriodType)r.ReadInt32();
                }
            }
        }
        // A zero flag means no definition was written, so the reader goes straight on to the
        // Markers count.
        if (r.ReadByte() == 0) {
            Report = null;
        } else {
            Report = new ReportDefinition();
            // Kind is read unconditionally as Int32, matching the unflagged write in Save.
            Report.Kind = r.ReadInt32();
            if (r.ReadByte() == 0) {
                Report.Title = null;
            } else {
                Report.Title = r.ReadString();
            }
            // The test is written the other way round from the string flags, but it means the
            // same: any nonzero byte marks ParentId as present.
            if (r.ReadByte() != 0) {
                Report.ParentId = new Int32?(r.ReadInt32());
            } else {
                Report.ParentId = null;
            }
            if (r.ReadByte() == 0) {
                Report.Caption = null;
            } else {
                Report.Caption = r.ReadString();
            }
            if (r.ReadByte() == 0) {
                Report.Code = null;
            } else {
                Report.Code = r.ReadString();
            }
            if (r.ReadByte() == 0) {
                Report.DefaultRule = null;
            } else {
                // Each rule slot gets a new ColumnOptions, read as boolean, Int32, boolean to
                // match Save.
                Report.DefaultRule = new ColumnOptions();
                Report.DefaultRule.isAllSelected = r.ReadBoolean();
                Report.DefaultRule.rootId = r.ReadInt32();
                Report.DefaultRule.option = r.ReadBoolean();
            }
            if (r.ReadByte() == 0) {
                Report.ActiveRule = null;
            } else {
                Report.ActiveRule = new ColumnOptions();
                Report.ActiveRule.isAllSelected = r.ReadBoolean();
                Report.ActiveRule.rootId = r.ReadInt32();
                Report.ActiveRule.option = r.ReadBoolean();
            }
            if (r.ReadByte() == 0) {
                Report.FallbackRule = null;
            } else {
                Report.FallbackRule = new ColumnOptions();
                Report.FallbackRule.isAllSelected = r.ReadBoolean();
                Report.FallbackRule.rootId = r.ReadInt32();
                Report.FallbackRule.option = r.ReadBoolean();
            }
            if (r.ReadByte() == 0) {
                Report.OverrideRule = null;
            } else {
                Report.OverrideRule = new ColumnOptions();
                Report.OverrideRule.isAllSelected = r.ReadBoolean();
                Report.OverrideRule.rootId = r.ReadInt32();
                Report.OverrideRule.option = r.ReadBoolean();
            }
            if (r.ReadByte() == 0) {
                Report.ExtraRule = null;
            } else {
                Report.ExtraRule = new ColumnOptions();
                Report.ExtraRule.isAllSelected = r.ReadBoolean();
                Report.ExtraRule.rootId = r.ReadInt32();
                Report.ExtraRule.option = r.ReadBoolean();
            }
            if (r.ReadByte() == 0) {
                Report.OwnerRule = null;
            } else {
                Report.OwnerRule = new ColumnOptions();
                Report.OwnerRule.isAllSelected = r.ReadBoolean();
                Report.OwnerRule.rootId = r.ReadInt32();
                Report.OwnerRule.option = r.ReadBoolean();
            }
            if (r.ReadByte() == 0) {
                Report.ReferenceRule = null;
            } else {
                Report.ReferenceRule = new ColumnOptions();
                Report.ReferenceRule.isAllSelected = r.ReadBoolean();
                Report.ReferenceRule.rootId = r.ReadInt32();
                Report.ReferenceRule.option = r.ReadBoolean();
            }
            Int32 iCount2 = r.ReadInt32();
            // A minimum of 1 byte per element, because a null block is one flag byte and a present
            // one varies in size with its name.
            EnsureAvailable(r, iCount2, 1);
            if (iCount2 < 0) {
                Report.Blocks = null;
            } else {
                Report.Blocks = new ColumnInfo[iCount2];
                for (Int32 ii2 = 0; ii2 < iCount2; ii2++) {
                    if (r.ReadByte() == 0) {
                        Report.Blocks[ii2] = null;
                    } else {
                        Report.Blocks[ii2] = new ColumnInfo();
                        Report.Blocks[ii2].Id = r.ReadInt32();
                        if (r.ReadByte() == 0) {
                            Report.Blocks[ii2].Name = null;
                        } else {
                            Report.Blocks[ii2].Name = r.ReadString();
                        }
                        Report.Blocks[ii2].PeriodTypeValue = r.ReadInt32();
                    }
                }
            }
            Int32 iCount3 = r.ReadInt32();
            // The same one-byte minimum applies to entries, whose size also depends on a flagged
            // string.
            EnsureAvailable(r, iCount3, 1);
            if (iCount3 < 0) {
                Report.Entries = null;
            } else {
                Report.Entries = new ReportColumnInfo[iCount3];
                for (Int32 ii3 = 0; ii3 < iCount3; ii3++) {
                    if (r.ReadByte() == 0) {
                        Report.Entries[ii3] = null;
                    } else {
                        Report.Entries[ii3] = new ReportColumnInfo();
                        Report.Entries[ii3].ColumnId = r.ReadInt32();
                        if (r.ReadByte() == 0) {
                            Report.Entries[ii3].Title = null;
                        } else {
                            Report.Entries[ii3].Title = r.ReadString();
                        }
                        Report.Entries[ii3].Order = r.ReadInt32();
                        Report.Entries[ii3].ColumnTypeValue = r.ReadInt32();
                        Report.Entries[ii3].IsHidden = r.ReadBoolean();
                        Report.Entries[ii3].IsSummed = r.ReadBoolean();
                        Report.Entries[ii3].Segmentation = (TortaRo.Common.ReportColumnSegmentationType)r.ReadInt32();
                    }
                }
            }
            Int32 iCount4 = r.ReadInt32();
            // A minimum of 4 bytes per element, because each Int32 value takes exactly 4 bytes:
            // 1,000 elements need 4,000 bytes remaining on a seekable stream.
            EnsureAvailable(r, iCount4, 4);
            if (iCount4 < 0) {
                Report.Indexes = null;
            } else {
                Report.Indexes = new Int32[iCount4];
                for (Int32 ii4 = 0; ii4 < iCount4; ii4++) {
                    Report.Indexes[ii4] = r.ReadInt32();
                }
            }
            Int32 iCount5 = r.ReadInt32();
            EnsureAvailable(r, iCount5, 4);
            if (iCount5 < 0) {
                Report.Offsets = null;
            } else {
                Report.Offsets = new Int32[iCount5];
                for (Int32 ii5 = 0; ii5 < iCount5; ii5++) {
                    Report.Offsets[ii5] = r.ReadInt32();
                }
            }
            Int32 iCount6 = r.ReadInt32();
            EnsureAvailable(r, iCount6, 4);
            if (iCount6 < 0) {
                Report.Lengths = null;
            } else {
                Report.Lengths = new Int32[iCount6];
                for (Int32 ii6 = 0; ii6 < iCount6; ii6++) {
                    Report.Lengths[ii6] = r.ReadInt32();
                }
            }
            Int32 iCount7 = r.ReadInt32();
            EnsureAvailable(r, iCount7, 4);
            if (iCount7 < 0) {
                Report.Widths = null;
            } else {
                Report.Widths = new Int32[iCount7];
                for (Int32 ii7 = 0; ii7 < iCount7; ii7++) {
                    Report.Widths[ii7] = r.ReadInt32();
                }
            }
            Int32 iCount8 = r.ReadInt32();
            EnsureAvailable(r, iCount8, 4);
            if (iCount8 < 0) {
                Report.Heights = null;
            } else {
                Report.Heights = new Int32[iCount8];
                for (Int32 ii8 = 0; ii8 < iCount8; ii8++) {
                    Report.Heights[ii8] = r.ReadInt32();
                }
            }
            Int32 iCount9 = r.ReadInt32();
            EnsureAvailable(r, iCount9, 4);
            if (iCount9 < 0) {
                Report.Flags = null;
            } else {
                Report.Flags = new Int32[iCount9];
                for (Int32 ii9 = 0; ii9 < iCount9; ii9++) {
                    Report.Flags[ii9] = r.ReadInt32();
                }
            }
            Int32 iCount10 = r.ReadInt32();
            EnsureAvailable(r, iCount10, 4);
            if (iCount10 < 0) {
                Report.Marks = null;
            } else {
                Report.Marks = new Int32[iCount10];
                for (Int32 ii10 = 0; ii10 < iCount10; ii10++) {
                    Report.Marks[ii10] = r.ReadInt32();
                }
            }
            Int32 iCount11 = r.ReadInt32();
            EnsureAvailable(r, iCount11, 4);
            if (iCount11 < 0) {
                Report.Orders = null;
            } else {
                Report.Orders = new Int32[iCount11];
                for (Int32 ii11 = 0; ii11 < iCount11; ii11++) {
                    Report.Orders[ii11] = r.ReadInt32();
                }
            }
            Int32 iCount12 = r.ReadInt32();
            EnsureAvailable(r, iCount12, 4);
            if (iCount12 < 0) {
                Report.Sizes = null;
            } else {
                Report.Sizes = new Int32[iCount12];
                for (Int32 ii12 = 0; ii12 < iCount12; ii12++) {
                    Report.Sizes[ii12] = r.ReadInt32();
                }
            }
            Int32 iCount13 = r.ReadInt32();
            EnsureAvailable(r, iCount13, 4);
            if (iCount13 < 0) {
                Report.Counts = null;
            } else {
                Report.Counts = new Int32[iCount13];
                for (Int32 ii13 = 0; ii13 < iCount13; ii13++) {
                    Report.Counts[ii13] = r.ReadInt32();
                }
            }
            Int32 iCount14 = r.ReadInt32();
            EnsureAvailable(r, iCount14, 4);
            if (iCount14 < 0) {
                Report.Keys = null;
            } else {
                Report.Keys = new Int32[iCount14];
                for (Int32 ii14 = 0; ii14 < iCount14; ii14++) {
                    Report.Keys[ii14] = r.ReadInt32();
                }
            }
            Int32 iCount15 = r.ReadInt32();
            EnsureAvailable(r, iCount15, 4);
            if (iCount15 < 0) {
                Report.Groups = null;
            } else {
                Report.Groups = new Int32[iCount15];
                for (Int32 ii15 = 0; ii15 < iCount15; ii15++) {
                    Report.Groups[ii15] = r.ReadInt32();
                }
            }
            Int32 iCount16 = r.ReadInt32();
            EnsureAvailable(r, iCount16, 4);
            if (iCount16 < 0) {
                Report.Tags = null;
            } else {
                Report.Tags = new Int32[iCount16];
                for (Int32 ii16 = 0; ii16 < iCount16; ii16++) {
                    Report.Tags[ii16] = r.ReadInt32();
                }
            }
            Int32 iCount17 = r.ReadInt32();
            EnsureAvailable(r, iCount17, 4);
            if (iCount17 < 0) {
                Report.Weights = null;
            } else {
                Report.Weights = new Int32[iCount17];
                for (Int32 ii17 = 0; ii17 < iCount17; ii17++) {
                    Report.Weights[ii17] = r.ReadInt32();
                }
            }
            // The same unchecked casts as in Save's order: two SelectionMode2 values, a
            // SelectionMode and a TotalMode, then the IsEnabled byte.
            Report.PrimaryLevel = (SelectionMode2)r.ReadInt32();
            Report.SecondaryLevel = (SelectionMode2)r.ReadInt32();
            Report.Status = (SelectionMode)r.ReadInt32();
            Report.Mode = (TotalMode)r.ReadInt32();
            Report.IsEnabled = r.ReadBoolean();
        }
        Int32 iCount18 = r.ReadInt32();
        // Markers use the one-byte minimum because a null marker is only its flag byte.
        EnsureAvailable(r, iCount18, 1);
        if (iCount18 < 0) {
            Markers = null;
        } else {
            Markers = new DateStamp[iCount18];
            for (Int32 ii18 = 0; ii18 < iCount18; ii18++) {
                if (r.ReadByte() == 0) {
                    Markers[ii18] = null;
                } else {
                    Markers[ii18] = new DateStamp();
                    Int32 _year = r.ReadInt32();
                    Int32 _month = r.ReadInt32();
                    Int32 _day = r.ReadInt32();
                    try {
                        // Invalid date parts are turned into IOException here, the same way as for
                        // periods.
                        Markers[ii18].Timestamp = new DateTime(_year, _month, _day);
                    } catch (ArgumentOutOfRangeException) {
                        throw new System.IO.IOException();
                    }
                    // Sequence follows the date parts, matching Save.
                    Markers[ii18].Sequence = r.ReadInt32();
                }
            }
        }
        // Read whether or not a Report block was present, because Save always writes it after
        // Markers.
        revision = r.ReadInt32();
        Int32 iCount19 = r.ReadInt32();
        // Each payload byte is one byte, so the one-byte minimum is exact here. A count larger
        // than the rest of a seekable stream is rejected before reading.
        EnsureAvailable(r, iCount19, 1);
        if (iCount19 < 0) {
            payload = null;
            // A negative count restores a null payload and ends the read; nothing else follows in
            // the layout.
            return;
        }
        payload = new Byte[iCount19];
        // ReadBytes returns fewer bytes than asked when the stream ends early, so on a
        // non-seekable stream a shortened payload arrives as a shorter array rather than as an
        // exception.
        payload = r.ReadBytes(iCount19);
    }
}
/// <summary>
/// A plain holder of identifiers, display strings and boolean states. It derives from NodeBase, and
/// the snapshot serializer above neither reads nor writes it. Only Level can change after
/// construction, through SetLevel; every other field is fixed by the constructor.
/// </summary>
public sealed class ReportOptions2 : NodeBase {
    internal int Id;
    internal int Level;
    internal bool IsVisible;
    internal bool IsLocked;
    internal bool IsHidden;
    internal string Title;
    internal string Subtitle;
    internal string Footer;
    internal string Header;
    internal string Prefix;
    internal string Suffix;
    internal string Category;
    internal string Group;
    internal string Format;
    internal string Unit;
    internal string Source;
    internal string Target;
    internal string Tag;
    internal string Alias;
    internal string Pattern;
    internal bool IsSelected;
    internal bool IsDefault;
    internal bool IsExpanded;
    internal bool IsCollapsed;
    internal bool IsReadOnly;
    internal bool IsRequired;
    internal bool IsSearchable;
    internal bool IsSortable;
    internal bool IsExportable;
    internal bool IsPrintable;
    internal bool IsDirty;
    internal string Note;
    internal bool IsEnabled;
    internal string Comment;
    internal bool IsFavorite;
    internal string Color;
    internal bool IsPinned;
    internal bool IsArchived;
    /// <summary>
    /// Leaves numbers at 0, booleans false and strings null.
    /// </summary>
    public ReportOptions2() {
    }
    /// <summary>
    /// Fields are assigned in declared order from positional parameters. Many neighbouring
    /// parameters share a type, so swapping two string or bool arguments still compiles and
    /// silently stores values in the wrong fields.
    /// </summary>
    public ReportOptions2(int id, int level, bool isVisible, bool isLocked, bool isHidden, string title, string subtitle, string footer, string header, string prefix, string suffix, string category, string group, string format, string unit, string source, string target, string tag, string alias, string pattern, bool isSelected, bool isDefault, bool isExpanded, bool isCollapsed, bool isReadOnly, bool isRequired, bool isSearchable, bool isSortable, bool isExportable, bool isPrintable, bool isDirty, string note, bool isEnabled, string comment, bool isFavorite, string color, bool isPinned, bool isArchived) {
        this.Id = id;
        this.Level = level;
        this.IsVisible = isVisible;
        this.IsLocked = isLocked;
        this.IsHidden = isHidden;
        this.Title = title;
        this.Subtitle = subtitle;
        this.Footer = footer;
        this.Header = header;
        this.Prefix = prefix;
        this.Suffix = suffix;
        this.Category = category;
        this.Group = group;
        this.Format = format;
        this.Unit = unit;
        this.Source = source;
        this.Target = target;
        this.Tag = tag;
        this.Alias = alias;
        this.Pattern = pattern;
        this.IsSelected = isSelected;
        this.IsDefault = isDefault;
        this.IsExpanded = isExpanded;
        this.IsCollapsed = isCollapsed;
        this.IsReadOnly = isReadOnly;
        this.IsRequired = isRequired;
        this.IsSearchable = isSearchable;
        this.IsSortable = isSortable;
        this.IsExportable = isExportable;
        this.IsPrintable = isPrintable;
        this.IsDirty = isDirty;
        this.Note = note;
        this.IsEnabled = isEnabled;
        this.Comment = comment;
        this.IsFavorite = isFavorite;
        this.Color = color;
        this.IsPinned = isPinned;
        this.IsArchived = isArchived;
    }
    public int GetId() {
        return Id;
    }
    /// <summary>
    /// Returns IsEnabled as set by the constructor; no method in this class changes it.
    /// </summary>
    public bool GetIsEnabled() {
        return IsEnabled;
    }
    public string GetNote() {
        return Note;
    }
    public int GetLevel() {
        return Level;
    }
    /// <summary>
    /// The only mutator in the class; any int is accepted, with no range check.
    /// </summary>
    public void SetLevel(int level) {
        Level = level;
    }
    public bool GetIsVisible() {
        return IsVisible;
    }
    public bool GetIsLocked() {
        return IsLocked;
    }
    public bool GetIsHidden() {
        return IsHidden;
    }
    public string GetTitle() {
        return Title;
    }
    public string GetSubtitle() {
        return Subtitle;
    }
    public string GetFooter() {
        return Footer;
    }
    public string GetHeader() {
        return Header;
    }
    public string GetPrefix() {
        return Prefix;
    }
    public string GetSuffix() {
        return Suffix;
    }
    public string GetCategory() {
        return Category;
    }
    public string GetGroup() {
        return Group;
    }
    public string GetFormat() {
        return Format;
    }
    public string GetUnit() {
        return Unit;
    }
    public string GetSource() {
        return Source;
    }
    public string GetTarget() {
        return Target;
    }
    public string GetTag() {
        return Tag;
    }
    public string GetAlias() {
        return Alias;
    }
    public string GetPattern() {
        return Pattern;
    }
    public bool GetIsSelected() {
        return IsSelected;
    }
    public bool GetIsDefault() {
        return IsDefault;
    }
    public bool GetIsExpanded() {
        return IsExpanded;
    }
    public bool GetIsCollapsed() {
        return IsCollapsed;
    }
    public bool GetIsReadOnly() {
        return IsReadOnly;
    }
    public bool GetIsRequired() {
        return IsRequired;
    }
    public bool GetIsSearchable() {
        return IsSearchable;
    }
    public bool GetIsSortable() {
        return IsSortable;
    }
    public bool GetIsExportable() {
        return IsExportable;
    }
    public bool GetIsPrintable() {
        return IsPrintable;
    }
    public bool GetIsDirty() {
        return IsDirty;
    }
    public string GetComment() {
        return Comment;
    }
    public bool GetIsFavorite() {
        return IsFavorite;
    }
    public string GetColor() {
        return Color;
    }
    public bool GetIsPinned() {
        return IsPinned;
    }
    public bool GetIsArchived() {
        return IsArchived;
    }
}
