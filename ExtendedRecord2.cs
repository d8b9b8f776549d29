/*
 * Extends ItemRecord2 with a title, a position, and flagged and hidden flags, each read through
 * its own getter.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;

public class ExtendedRecord2 : ItemRecord2
{
  internal bool IsFlagged;

  internal string Title;

  internal bool IsHidden;

  /// <summary>
  /// -1 is the position left by the shorter constructor, which takes no position argument.
  /// </summary>
  internal int Position = -1;

  public ExtendedRecord2()
  {
  }

  /// <summary>
  /// Builds a record whose timestamp is DateTime.MinValue. IsFlagged and IsHidden stay false, and
  /// Position stays -1.
  /// </summary>
  public ExtendedRecord2(int number, int code, Nullable<int> linkedId, string name, decimal amount, decimal balance, string label, string reference, string status, string title, Nullable<int> groupId, string key, int count, string kind)
    : base(number, code, DateTime.MinValue, linkedId, name, amount, balance, label, reference, status, groupId, key, count, kind)
  {
    this.Title = title;
  }

  public ExtendedRecord2(int number, int code, DateTime timestamp, Nullable<int> linkedId, string name, decimal amount, decimal balance, string label, string reference, string status, int position, bool isFlagged, string title, Nullable<int> groupId, string key, bool isHidden, int count, string kind)
    : base(number, code, timestamp, linkedId, name, amount, balance, label, reference, status, groupId, key, count, kind)
  {
    this.Position = position;
    this.IsFlagged = isFlagged;
    this.Title = title;
    this.IsHidden = isHidden;
  }

  public int GetPosition()
  {
    return Position;
  }

  /// <summary>
  /// Calls the base-class GetNumber through base, so any override further down the hierarchy is
  /// bypassed.
  /// </summary>
  public int GetBaseNumber()
  {
    return base.GetNumber();
  }

  public string GetTitle()
  {
    return Title;
  }

  public bool GetFlagged()
  {
    return IsFlagged;
  }

  public bool GetHidden()
  {
    return IsHidden;
  }
}
