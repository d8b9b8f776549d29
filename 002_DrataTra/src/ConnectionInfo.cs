using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ConnectionInfo
{
    internal int pageCount;
    internal bool isConnected;
    internal string entriesCatalog;
    internal string entriesKeyField;
    internal bool supportsSchemas;
    internal bool supportsTableDescriptors;
    internal string entriesNameField;
    internal string balanceChangeCatalog;
    internal string balanceChangeKeyField;
    internal string balanceChangeNameField;
    internal string expenseDocumentName;
    internal string incomeDocumentName;
    internal string reader;
    internal string reader2;
    internal string reader3;
    internal string reader4;
    internal string reader5;
    internal string reader6;
    internal bool supportsItemResults;
    internal bool supportsRuleSets;
    internal string reader7;
    internal string reader8;
    internal string reader9;
    internal string reader10;
    internal string reader11;
    internal bool supportsEnabledBlobs;
    internal bool supportsDisabledBlobs;
    internal string reader12;
    internal string reader13;
    internal string reader14;
    internal string reader15;
    internal bool isAvailable;
    internal bool allowsEntriesEdit;
    internal string reader16;
    internal string reader17;
    internal string reader18;
    internal string reader19;
    internal string reader20;
    internal string reader21;
    internal bool allowsEntriesView;
    internal bool allowsMoneyMovementEdit;
    internal string reader22;
    internal string reader23;
    internal string reader24;
    internal string reader25;
    internal bool allowsMoneyMovementView;
    internal bool allowsExpenditureEdit;
    internal string reader26;
    internal string reader27;
    internal string reader28;
    internal string reader29;
    internal string reader30;
    internal string reader31;
    internal string reader32;
    internal string reader33;
    internal string reader34;
    internal string reader35;
    internal string reader36;
    internal string reader37;
    internal string reader38;
    internal bool allowsExpenditureView;
    internal bool allowsBalanceChangeEdit;
    internal string reader39;
    internal string reader40;
    internal string reader41;
    internal string reader42;
    internal string reader43;
    internal string reader44;
    internal string reader45;
    internal string reader46;
    internal string reader47;
    internal string reader48;
    internal string reader49;
    internal string reader50;
    internal string reader51;
    internal int id;
    internal bool allowsBalanceChangeView;
    internal string reader52;
    internal string reader53;
    internal string reader54;
    internal bool allowsCashAccrualEdit;
    internal bool allowsCashAccrualView;
    internal bool allowsCashMovementEdit;
    internal bool allowsCashMovementView;
    internal bool isEntriesReadOnly;
    internal string reader55;
    internal string reader56;
    internal bool isMoneyMovementReadOnly;
    internal bool isExpenditureReadOnly;
    internal bool isBalanceChangeReadOnly;
    internal bool isCashAccrualReadOnly;
    internal bool isCashMovementReadOnly;
    internal bool isExpenseDocumentEnabled;
    internal bool isIncomeDocumentEnabled;
    internal bool reader57;
    internal bool reader58;
    internal bool reader59;
    internal bool reader60;
    internal string reader61;
    internal string reader62;
    internal bool reader63;
    internal bool reader64;
    internal bool reader65;
    internal bool reader66;
    internal bool reader67;
    internal bool reader68;
    internal bool reader69;
    internal bool reader70;
    internal bool reader71;
    internal bool reader72;
    internal bool reader73;
    internal string reader74;
    internal string reader75;
    internal string reader76;
    internal bool reader77;
    internal bool reader78;
    internal string reader79;
    internal string reader80;
    internal bool reader81;
    internal bool reader82;
    internal string reader83;
    internal string reader84;
    internal string reader85;
    internal string reader86;
    internal string reader87;
    internal string reader88;
    internal string reader89;
    internal bool reader90;
    internal bool reader91;
    internal bool reader92;
    internal string reader93;
    internal string reader94;
    internal bool reader95;
    internal bool reader96;
    internal bool reader97;
    internal bool reader98;
    internal int optionsKey;
    internal int Number1;
    internal bool Flag1;
    internal string Text1;
    internal string Text2;
    internal bool Flag2;
    internal bool Flag3;
    internal string Text3;
    internal string Text4;
    internal string Text5;
    internal string Text6;
    internal string Text7;
    internal string Text8;
    internal string Text9;
    internal string Text10;
    internal string Text11;
    internal string Text12;
    internal string Text13;
    internal string Text14;
    internal bool Flag4;
    internal bool Flag5;
    internal string Text15;
    internal string Text16;
    internal string Text17;
    internal string Text18;
    internal string Text19;
    internal bool Flag6;
    internal bool Flag7;
    internal string Text20;
    internal string Text21;
    internal string Text22;
    internal string Text23;
    internal bool Flag8;
    internal bool Flag9;
    internal string Text24;
    internal string Text25;
    internal string Text26;
    internal string Text27;
    internal string Text28;
    internal string Text29;
    internal bool Flag10;
    internal bool Flag11;
    internal string Text30;
    internal string Text31;
    internal string Text32;
    internal string Text33;
    internal bool Flag12;
    internal bool Flag13;
    internal string Text34;
    internal string Text35;
    internal string Text36;
    internal string Text37;
    internal string Text38;
    internal string Text39;
    internal string Text40;
    internal string Text41;
    internal string Text42;
    internal string Text43;
    internal string Text44;
    internal string Text45;
    internal string Text46;
    internal string Text47;
    internal string Text48;
    internal bool Flag14;
    internal bool Flag15;
    internal bool Flag16;
    internal bool Flag17;
    internal bool Flag18;
    internal bool Flag19;
    internal bool Flag20;
    internal bool Flag21;
    internal bool Flag22;
    internal bool Flag23;
    internal bool Flag24;
    internal bool Flag25;
    internal bool Flag26;
    internal string Text49;
    internal string Text50;
    internal string Text51;
    internal string Text52;
    internal string Text53;
    internal string Text54;
    internal string Text55;
    internal string Text56;
    internal string Text57;
    internal string Text58;
    internal string Text59;
    internal string Text60;
    internal string Text61;
    internal string Text62;
    internal string Text63;
    internal bool Flag27;
    internal bool Flag28;
    internal bool Flag29;
    internal bool Flag30;
    internal bool Flag31;
    internal bool Flag32;
    internal bool Flag33;
    internal bool Flag34;
    internal bool Flag35;
    internal bool Flag36;
    internal bool Flag37;
    internal int Number2;
    internal bool Flag38;
    internal string Text64;
    internal string Text65;
    internal string Text66;
    internal bool Flag39;
    internal bool Flag40;
    internal bool Flag41;
    internal bool Flag42;
    internal bool Flag43;
    internal string Text67;
    internal string Text68;
    internal string Text69;
    internal bool Flag44;
    internal bool Flag45;
    internal string Text70;
    internal string Text71;
    internal bool Flag46;
    internal bool Flag47;
    internal string Text72;
    internal string Text73;
    internal string Text74;
    internal string Text75;
    internal string Text76;
    internal string Text77;
    internal string Text78;
    internal bool Flag48;
    internal bool Flag49;
    internal bool Flag50;
    internal string Text79;
    internal string Text80;
    internal bool Flag51;
    internal bool Flag52;
    internal bool Flag53;
    internal bool Flag54;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ConnectionInfo()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ConnectionInfo(int pageCount, bool isConnected, string entriesCatalog, string entriesKeyField, bool supportsSchemas, bool supportsTableDescriptors, string entriesNameField, string balanceChangeCatalog, string balanceChangeKeyField, string balanceChangeNameField, string expenseDocumentName, string incomeDocumentName, string reader, string reader2, string reader3, string reader4, string reader5, string reader6, bool supportsItemResults, bool supportsRuleSets, string reader7, string reader8, string reader9, string reader10, string reader11, bool supportsEnabledBlobs, bool supportsDisabledBlobs, string reader12, string reader13, string reader14, string reader15, bool isAvailable, bool allowsEntriesEdit, string reader16, string reader17, string reader18, string reader19, string reader20, string reader21, bool allowsEntriesView, bool allowsMoneyMovementEdit, string reader22, string reader23, string reader24, string reader25, bool allowsMoneyMovementView, bool allowsExpenditureEdit, string reader26, string reader27, string reader28, string reader29, string reader30, string reader31, string reader32, string reader33, string reader34, string reader35, string reader36, string reader37, string reader38, bool allowsExpenditureView, bool allowsBalanceChangeEdit, string reader39, string reader40, string reader41, string reader42, string reader43, string reader44, string reader45, string reader46, string reader47, string reader48, string reader49, string reader50, string reader51, int id, bool allowsBalanceChangeView, string reader52, string reader53, string reader54, bool allowsCashAccrualEdit, bool allowsCashAccrualView, bool allowsCashMovementEdit, bool allowsCashMovementView, bool isEntriesReadOnly, string reader55, string reader56, bool isMoneyMovementReadOnly, bool isExpenditureReadOnly, bool isBalanceChangeReadOnly, bool isCashAccrualReadOnly, bool isCashMovementReadOnly, bool isExpenseDocumentEnabled, bool isIncomeDocumentEnabled, bool reader57, bool reader58, bool reader59, bool reader60, string reader61, string reader62, bool reader63, bool reader64, bool reader65, bool reader66, bool reader67, bool reader68, bool reader69, bool reader70, bool reader71, bool reader72, bool reader73, string reader74, string reader75, string reader76, bool reader77, bool reader78, string reader79, string reader80, bool reader81, bool reader82, string reader83, string reader84, string reader85, string reader86, string reader87, string reader88, string reader89, bool reader90, bool reader91, bool reader92, string reader93, string reader94, bool reader95, bool reader96, bool reader97, bool reader98)
    {
        this.pageCount = pageCount;
        this.isConnected = isConnected;
        this.entriesCatalog = entriesCatalog;
        this.entriesKeyField = entriesKeyField;
        this.supportsSchemas = supportsSchemas;
        this.supportsTableDescriptors = supportsTableDescriptors;
        this.entriesNameField = entriesNameField;
        this.balanceChangeCatalog = balanceChangeCatalog;
        this.balanceChangeKeyField = balanceChangeKeyField;
        this.balanceChangeNameField = balanceChangeNameField;
        this.expenseDocumentName = expenseDocumentName;
        this.incomeDocumentName = incomeDocumentName;
        this.reader = reader;
        this.reader2 = reader2;
        this.reader3 = reader3;
        this.reader4 = reader4;
        this.reader5 = reader5;
        this.reader6 = reader6;
        this.supportsItemResults = supportsItemResults;
        this.supportsRuleSets = supportsRuleSets;
        this.reader7 = reader7;
        this.reader8 = reader8;
        this.reader9 = reader9;
        this.reader10 = reader10;
        this.reader11 = reader11;
        this.supportsEnabledBlobs = supportsEnabledBlobs;
        this.supportsDisabledBlobs = supportsDisabledBlobs;
        this.reader12 = reader12;
        this.reader13 = reader13;
        this.reader14 = reader14;
        this.reader15 = reader15;
        this.isAvailable = isAvailable;
        this.allowsEntriesEdit = allowsEntriesEdit;
        this.reader16 = reader16;
        this.reader17 = reader17;
        this.reader18 = reader18;
        this.reader19 = reader19;
        this.reader20 = reader20;
        this.reader21 = reader21;
        this.allowsEntriesView = allowsEntriesView;
        this.allowsMoneyMovementEdit = allowsMoneyMovementEdit;
        this.reader22 = reader22;
        this.reader23 = reader23;
        this.reader24 = reader24;
        this.reader25 = reader25;
        this.allowsMoneyMovementView = allowsMoneyMovementView;
        this.allowsExpenditureEdit = allowsExpenditureEdit;
        this.reader26 = reader26;
        this.reader27 = reader27;
        this.reader28 = reader28;
        this.reader29 = reader29;
        this.reader30 = reader30;
        this.reader31 = reader31;
        this.reader32 = reader32;
        this.reader33 = reader33;
        this.reader34 = reader34;
        this.reader35 = reader35;
        this.reader36 = reader36;
        this.reader37 = reader37;
        this.reader38 = reader38;
        this.allowsExpenditureView = allowsExpenditureView;
        this.allowsBalanceChangeEdit = allowsBalanceChangeEdit;
        this.reader39 = reader39;
        this.reader40 = reader40;
        this.reader41 = reader41;
        this.reader42 = reader42;
        this.reader43 = reader43;
        this.reader44 = reader44;
        this.reader45 = reader45;
        this.reader46 = reader46;
        this.reader47 = reader47;
        this.reader48 = reader48;
        this.reader49 = reader49;
        this.reader50 = reader50;
        this.reader51 = reader51;
        this.id = id;
        this.allowsBalanceChangeView = allowsBalanceChangeView;
        this.reader52 = reader52;
        this.reader53 = reader53;
        this.reader54 = reader54;
        this.allowsCashAccrualEdit = allowsCashAccrualEdit;
        this.allowsCashAccrualView = allowsCashAccrualView;
        this.allowsCashMovementEdit = allowsCashMovementEdit;
        this.allowsCashMovementView = allowsCashMovementView;
        this.isEntriesReadOnly = isEntriesReadOnly;
        this.reader55 = reader55;
        this.reader56 = reader56;
        this.isMoneyMovementReadOnly = isMoneyMovementReadOnly;
        this.isExpenditureReadOnly = isExpenditureReadOnly;
        this.isBalanceChangeReadOnly = isBalanceChangeReadOnly;
        this.isCashAccrualReadOnly = isCashAccrualReadOnly;
        this.isCashMovementReadOnly = isCashMovementReadOnly;
        this.isExpenseDocumentEnabled = isExpenseDocumentEnabled;
        this.isIncomeDocumentEnabled = isIncomeDocumentEnabled;
        this.reader57 = reader57;
        this.reader58 = reader58;
        this.reader59 = reader59;
        this.reader60 = reader60;
        this.reader61 = reader61;
        this.reader62 = reader62;
        this.reader63 = reader63;
        this.reader64 = reader64;
        this.reader65 = reader65;
        this.reader66 = reader66;
        this.reader67 = reader67;
        this.reader68 = reader68;
        this.reader69 = reader69;
        this.reader70 = reader70;
        this.reader71 = reader71;
        this.reader72 = reader72;
        this.reader73 = reader73;
        this.reader74 = reader74;
        this.reader75 = reader75;
        this.reader76 = reader76;
        this.reader77 = reader77;
        this.reader78 = reader78;
        this.reader79 = reader79;
        this.reader80 = reader80;
        this.reader81 = reader81;
        this.reader82 = reader82;
        this.reader83 = reader83;
        this.reader84 = reader84;
        this.reader85 = reader85;
        this.reader86 = reader86;
        this.reader87 = reader87;
        this.reader88 = reader88;
        this.reader89 = reader89;
        this.reader90 = reader90;
        this.reader91 = reader91;
        this.reader92 = reader92;
        this.reader93 = reader93;
        this.reader94 = reader94;
        this.reader95 = reader95;
        this.reader96 = reader96;
        this.reader97 = reader97;
        this.reader98 = reader98;
    }

    /// <summary>
    /// Returns the page count.
    /// </summary>
    public int GetPageCount()
    {
        return this.pageCount;
    }

    /// <summary>
    /// Returns the is connected.
    /// </summary>
    public bool IsConnected()
    {
        return this.isConnected;
    }

    /// <summary>
    /// Returns the entries catalog.
    /// </summary>
    public string GetEntriesCatalog()
    {
        return this.entriesCatalog;
    }

    /// <summary>
    /// Returns the entries key field.
    /// </summary>
    public string GetEntriesKeyField()
    {
        return this.entriesKeyField;
    }

    /// <summary>
    /// Returns the supports schemas.
    /// </summary>
    public bool SupportsSchemas()
    {
        return this.supportsSchemas;
    }

    /// <summary>
    /// Returns the supports table descriptors.
    /// </summary>
    public bool SupportsTableDescriptors()
    {
        return this.supportsTableDescriptors;
    }

    /// <summary>
    /// Returns the entries name field.
    /// </summary>
    public string GetEntriesNameField()
    {
        return this.entriesNameField;
    }

    /// <summary>
    /// Returns the balance change catalog.
    /// </summary>
    public string GetBalanceChangeCatalog()
    {
        return this.balanceChangeCatalog;
    }

    /// <summary>
    /// Returns the balance change key field.
    /// </summary>
    public string GetBalanceChangeKeyField()
    {
        return this.balanceChangeKeyField;
    }

    /// <summary>
    /// Returns the balance change name field.
    /// </summary>
    public string GetBalanceChangeNameField()
    {
        return this.balanceChangeNameField;
    }

    /// <summary>
    /// Returns the expense document name.
    /// </summary>
    public string GetExpenseDocumentName()
    {
        return this.expenseDocumentName;
    }

    /// <summary>
    /// Returns the income document name.
    /// </summary>
    public string GetIncomeDocumentName()
    {
        return this.incomeDocumentName;
    }

    /// <summary>
    /// Returns the supports item results.
    /// </summary>
    public bool SupportsItemResults()
    {
        return this.supportsItemResults;
    }

    /// <summary>
    /// Returns the supports rule sets.
    /// </summary>
    public bool SupportsRuleSets()
    {
        return this.supportsRuleSets;
    }

    /// <summary>
    /// Returns the supports enabled blobs.
    /// </summary>
    public bool SupportsEnabledBlobs()
    {
        return this.supportsEnabledBlobs;
    }

    /// <summary>
    /// Returns the supports disabled blobs.
    /// </summary>
    public bool SupportsDisabledBlobs()
    {
        return this.supportsDisabledBlobs;
    }

    /// <summary>
    /// Returns the is available.
    /// </summary>
    public bool IsAvailable()
    {
        return this.isAvailable;
    }

    /// <summary>
    /// Returns the allows entries edit.
    /// </summary>
    public bool AllowsEntriesEdit()
    {
        return this.allowsEntriesEdit;
    }

    /// <summary>
    /// Returns the allows entries view.
    /// </summary>
    public bool AllowsEntriesView()
    {
        return this.allowsEntriesView;
    }

    /// <summary>
    /// Returns the allows money movement edit.
    /// </summary>
    public bool AllowsMoneyMovementEdit()
    {
        return this.allowsMoneyMovementEdit;
    }

    /// <summary>
    /// Returns the allows money movement view.
    /// </summary>
    public bool AllowsMoneyMovementView()
    {
        return this.allowsMoneyMovementView;
    }

    /// <summary>
    /// Returns the allows expenditure edit.
    /// </summary>
    public bool AllowsExpenditureEdit()
    {
        return this.allowsExpenditureEdit;
    }

    /// <summary>
    /// Returns the allows expenditure view.
    /// </summary>
    public bool AllowsExpenditureView()
    {
        return this.allowsExpenditureView;
    }

    /// <summary>
    /// Returns the allows balance change edit.
    /// </summary>
    public bool AllowsBalanceChangeEdit()
    {
        return this.allowsBalanceChangeEdit;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the allows balance change view.
    /// </summary>
    public bool AllowsBalanceChangeView()
    {
        return this.allowsBalanceChangeView;
    }

    /// <summary>
    /// Returns the allows cash accrual edit.
    /// </summary>
    public bool AllowsCashAccrualEdit()
    {
        return this.allowsCashAccrualEdit;
    }

    /// <summary>
    /// Returns the allows cash accrual view.
    /// </summary>
    public bool AllowsCashAccrualView()
    {
        return this.allowsCashAccrualView;
    }

    /// <summary>
    /// Returns the allows cash movement edit.
    /// </summary>
    public bool AllowsCashMovementEdit()
    {
        return this.allowsCashMovementEdit;
    }

    /// <summary>
    /// Returns the allows cash movement view.
    /// </summary>
    public bool AllowsCashMovementView()
    {
        return this.allowsCashMovementView;
    }

    /// <summary>
    /// Returns the is entries read only.
    /// </summary>
    public bool IsEntriesReadOnly()
    {
        return this.isEntriesReadOnly;
    }

    /// <summary>
    /// Returns the is money movement read only.
    /// </summary>
    public bool IsMoneyMovementReadOnly()
    {
        return this.isMoneyMovementReadOnly;
    }

    /// <summary>
    /// Returns the is expenditure read only.
    /// </summary>
    public bool IsExpenditureReadOnly()
    {
        return this.isExpenditureReadOnly;
    }

    /// <summary>
    /// Returns the is balance change read only.
    /// </summary>
    public bool IsBalanceChangeReadOnly()
    {
        return this.isBalanceChangeReadOnly;
    }

    /// <summary>
    /// Returns the is cash accrual read only.
    /// </summary>
    public bool IsCashAccrualReadOnly()
    {
        return this.isCashAccrualReadOnly;
    }

    /// <summary>
    /// Returns the is cash movement read only.
    /// </summary>
    public bool IsCashMovementReadOnly()
    {
        return this.isCashMovementReadOnly;
    }

    /// <summary>
    /// Returns the is expense document enabled.
    /// </summary>
    public bool IsExpenseDocumentEnabled()
    {
        return this.isExpenseDocumentEnabled;
    }

    /// <summary>
    /// Returns the is income document enabled.
    /// </summary>
    public bool IsIncomeDocumentEnabled()
    {
        return this.isIncomeDocumentEnabled;
    }

    /// <summary>
    /// Returns the options key.
    /// </summary>
    public int GetOptionsKey()
    {
        return this.optionsKey;
    }
}
