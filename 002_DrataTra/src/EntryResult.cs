using System;

/// <summary>
/// One breakdown line as EntryEditDialog returns it: category, date, contractor, unit price,
/// quantity, amount, note, name, summary, project and payer.
/// </summary>
[Serializable]
internal sealed class EntryResult
{
    private int categoryId;
    private string categoryName;
    private DateTime date;
    private int? contractorId;
    private string contractorName;
    private decimal unitPrice;
    private decimal quantity;
    private decimal amount;
    private string note;
    private string name;
    private string summary;
    private int? projectId;
    private string projectName;
    private int payerId;
    private string payerName;

    public EntryResult(int categoryId, string categoryName, DateTime date, int? contractorId, string contractorName, decimal unitPrice, decimal quantity, decimal amount, string note, string name, string summary, int? projectId, string projectName, int payerId, string payerName)
    {
        this.categoryId = categoryId;
        this.categoryName = categoryName;
        this.date = date;
        this.contractorId = contractorId;
        this.contractorName = contractorName;
        this.unitPrice = unitPrice;
        this.quantity = quantity;
        this.amount = amount;
        this.note = note;
        this.name = name;
        this.summary = summary;
        this.projectId = projectId;
        this.projectName = projectName;
        this.payerId = payerId;
        this.payerName = payerName;
    }

    /// <summary>Returns the category id.</summary>
    public int GetVersion() { return this.categoryId; }

    /// <summary>Returns the category name.</summary>
    public string GetTitle() { return this.categoryName; }

    /// <summary>Returns the contractor id, or null.</summary>
    public int? GetLimit() { return this.contractorId; }

    /// <summary>Returns the contractor name.</summary>
    public string GetName() { return this.contractorName; }

    /// <summary>Returns the unit price.</summary>
    public decimal GetAmount() { return this.unitPrice; }

    /// <summary>Returns the quantity.</summary>
    public decimal GetBalance() { return this.quantity; }

    /// <summary>Returns the note.</summary>
    public string GetLabel() { return this.note; }

    /// <summary>Returns the name.</summary>
    public string GetReference() { return this.name; }

    /// <summary>Returns the summary.</summary>
    public string GetStatus() { return this.summary; }

    /// <summary>Returns the project id, or null.</summary>
    public int? GetGroupId() { return this.projectId; }

    /// <summary>Returns the project name.</summary>
    public string GetKey() { return this.projectName; }

    /// <summary>Returns the payer id.</summary>
    public int GetCount() { return this.payerId; }

    /// <summary>Returns the payer name.</summary>
    public string GetKind() { return this.payerName; }
}
