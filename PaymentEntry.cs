/*
 * Holds one payment entry's amounts, date, text fields, flags and identifiers as plain fields,
 * with a constructor that sets all thirteen of them and a getter for each. It has no serialization
 * or other logic of its own.
 */
using System;

internal sealed class PaymentEntry {
    /// <summary>
    /// Both identifiers start at -1 when the parameterless constructor is used.
    /// </summary>
    internal int ParentId = -1;
    internal int Id = -1;
    /// <summary>
    /// GroupId defaults to a value of -1, not to null, so HasValue is true on a default entry.
    /// ReferenceId and SecondaryId below default to null instead.
    /// </summary>
    internal System.Nullable<int> GroupId = new System.Nullable<int>(-1);
    internal decimal Amount;
    internal decimal Balance;
    internal string Memo;
    /// <summary>
    /// Left at DateTime.MinValue unless the parameterized constructor sets it.
    /// </summary>
    internal System.DateTime Date;
    internal string Category;
    internal string Status;
    internal bool IsPosted;
    internal System.Nullable<int> ReferenceId = null;
    internal System.Nullable<int> SecondaryId = null;
    internal int Flags;

    /// <summary>
    /// Def c-tor
    /// </summary>
    public PaymentEntry() {
    }

    /// <summary>
    /// Param c-tor
    /// </summary>
    public PaymentEntry(int id, int parentId, System.Nullable<int> groupId, decimal amount, decimal balance, string memo, System.DateTime date, string category, string status, bool isPosted, System.Nullable<int> referenceId, System.Nullable<int> secondaryId, int flags) {
        // The parameter list takes id before parentId, the reverse of the field order, so
        // positional callers must pass them in that order.
        this.Id = id;
        this.ParentId = parentId;
        this.GroupId = groupId;
        this.Amount = amount;
        this.Balance = balance;
        this.Memo = memo;
        this.Date = date;
        this.Category = category;
        this.Status = status;
        this.IsPosted = isPosted;
        this.ReferenceId = referenceId;
        this.SecondaryId = secondaryId;
        this.Flags = flags;
    }

    public int GetId() {
        return this.Id;
    }

    public int GetParentId() {
        return this.ParentId;
    }

    public System.DateTime GetDate() {
        return this.Date;
    }

    public System.Nullable<int> GetGroupId() {
        return this.GroupId;
    }

    public int GetFlags() {
        return this.Flags;
    }

    public decimal GetAmount() {
        return this.Amount;
    }

    public decimal GetBalance() {
        return this.Balance;
    }

    public string GetMemo() {
        return this.Memo;
    }

    public string GetCategory() {
        return this.Category;
    }

    public string GetStatus() {
        return this.Status;
    }

    public bool GetIsPosted() {
        return this.IsPosted;
    }

    public System.Nullable<int> GetReferenceId() {
        return this.ReferenceId;
    }

    public System.Nullable<int> GetSecondaryId() {
        return this.SecondaryId;
    }
}
