using System;

/// <summary>
/// One budget entry as the entry dialog returns it and as the budget window copies it to the
/// in-app clipboard: category, date, contractor, unit price and quantity, amount, texts, project
/// and payer.
/// </summary>
public sealed class EntryResult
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

    public EntryResult(int categoryId, string categoryName, DateTime date, int? contractorId, string contractorName,
        decimal unitPrice, decimal quantity, decimal amount, string note, string name, string summary,
        int? projectId, string projectName, int payerId, string payerName)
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

    public int GetCategoryId() { return categoryId; }
    public string GetCategoryName() { return categoryName; }
    public DateTime GetDate() { return date; }
    public int? GetContractorId() { return contractorId; }
    public string GetContractorName() { return contractorName; }
    public decimal GetUnitPrice() { return unitPrice; }
    public decimal GetQuantity() { return quantity; }
    public decimal GetAmount() { return amount; }
    public string GetNote() { return note; }
    public string GetName() { return name; }
    public string GetSummary() { return summary; }
    public int? GetProjectId() { return projectId; }
    public string GetProjectName() { return projectName; }
    public int GetPayerId() { return payerId; }
    public string GetPayerName() { return payerName; }
}
