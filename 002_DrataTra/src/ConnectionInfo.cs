using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ConnectionInfo
{
    internal int optionsKey;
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
    public ConnectionInfo(int optionsKey, bool isConnected, string entriesCatalog, string entriesKeyField, bool supportsSchemas, bool supportsTableDescriptors, string entriesNameField, string balanceChangeCatalog, string balanceChangeKeyField, string balanceChangeNameField, string expenseDocumentName, string incomeDocumentName, string reader, string reader2, string reader3, string reader4, string reader5, string reader6, bool supportsItemResults, bool supportsRuleSets, string reader7, string reader8, string reader9, string reader10, string reader11, bool supportsEnabledBlobs, bool supportsDisabledBlobs, string reader12, string reader13, string reader14, string reader15, bool isAvailable, bool allowsEntriesEdit, string reader16, string reader17, string reader18, string reader19, string reader20, string reader21, bool allowsEntriesView, bool allowsMoneyMovementEdit, string reader22, string reader23, string reader24, string reader25, bool allowsMoneyMovementView, bool allowsExpenditureEdit, string reader26, string reader27, string reader28, string reader29, string reader30, string reader31, string reader32, string reader33, string reader34, string reader35, string reader36, string reader37, string reader38, bool allowsExpenditureView, bool allowsBalanceChangeEdit, string reader39, string reader40, string reader41, string reader42, string reader43, string reader44, string reader45, string reader46, string reader47, string reader48, string reader49, string reader50, string reader51, int id, bool allowsBalanceChangeView, string reader52, string reader53, string reader54, bool allowsCashAccrualEdit, bool allowsCashAccrualView, bool allowsCashMovementEdit, bool allowsCashMovementView, bool isEntriesReadOnly, string reader55, string reader56, bool isMoneyMovementReadOnly, bool isExpenditureReadOnly, bool isBalanceChangeReadOnly, bool isCashAccrualReadOnly, bool isCashMovementReadOnly, bool isExpenseDocumentEnabled, bool isIncomeDocumentEnabled, bool reader57, bool reader58, bool reader59, bool reader60, string reader61, string reader62, bool reader63, bool reader64, bool reader65, bool reader66, bool reader67, bool reader68, bool reader69, bool reader70, bool reader71, bool reader72, bool reader73, string reader74, string reader75, string reader76, bool reader77, bool reader78, string reader79, string reader80, bool reader81, bool reader82, string reader83, string reader84, string reader85, string reader86, string reader87, string reader88, string reader89, bool reader90, bool reader91, bool reader92, string reader93, string reader94, bool reader95, bool reader96, bool reader97, bool reader98)
    {
        this.optionsKey = optionsKey;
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

    /// <summary>
    /// Returns the whether the mail is sent.
    /// </summary>
    public bool GetSendEnabled()
    {
        return this.reader77;
    }

    /// <summary>
    /// Returns the whether the alternative address is used.
    /// </summary>
    public bool GetUseAlternative()
    {
        return this.reader78;
    }

    /// <summary>
    /// Returns the mail mode.
    /// </summary>
    public int GetMode()
    {
        return this.optionsKey;
    }

    /// <summary>
    /// Returns the primary address.
    /// </summary>
    public string GetAddress()
    {
        return this.reader74;
    }

    /// <summary>
    /// Returns the alternative address.
    /// </summary>
    public string GetAlternativeAddress()
    {
        return this.reader75;
    }

    /// <summary>
    /// Returns the whether the first text block is on.
    /// </summary>
    public bool GetFirstEnabled()
    {
        return this.reader90;
    }

    /// <summary>
    /// Returns the title of the first text block.
    /// </summary>
    public string GetFirstTitle()
    {
        return this.reader79;
    }

    /// <summary>
    /// Returns the text of the first text block.
    /// </summary>
    public string GetFirstText()
    {
        return this.reader80;
    }

    /// <summary>
    /// Returns the whether the second text block is on.
    /// </summary>
    public bool GetSecondEnabled()
    {
        return this.reader91;
    }

    /// <summary>
    /// Returns the title of the second text block.
    /// </summary>
    public string GetSecondTitle()
    {
        return this.reader83;
    }

    /// <summary>
    /// Returns the text of the second text block.
    /// </summary>
    public string GetSecondText()
    {
        return this.reader84;
    }

    /// <summary>
    /// Returns the whether the third text block is on.
    /// </summary>
    public bool GetThirdEnabled()
    {
        return this.reader92;
    }

    /// <summary>
    /// Returns the title of the third text block.
    /// </summary>
    public string GetThirdTitle()
    {
        return this.reader85;
    }

    /// <summary>
    /// Returns the text of the third text block.
    /// </summary>
    public string GetThirdText()
    {
        return this.reader86;
    }

    /// <summary>
    /// Returns the whether the fourth text block is on.
    /// </summary>
    public bool GetFourthEnabled()
    {
        return this.reader95;
    }

    /// <summary>
    /// Returns the title of the fourth text block.
    /// </summary>
    public string GetFourthTitle()
    {
        return this.reader87;
    }

    /// <summary>
    /// Returns the text of the fourth text block.
    /// </summary>
    public string GetFourthText()
    {
        return this.reader88;
    }

    /// <summary>
    /// Returns the whether the fifth text block is on.
    /// </summary>
    public bool GetFifthEnabled()
    {
        return this.reader96;
    }

    /// <summary>
    /// Returns the title of the fifth text block.
    /// </summary>
    public string GetFifthTitle()
    {
        return this.reader89;
    }

    /// <summary>
    /// Returns the text of the fifth text block.
    /// </summary>
    public string GetFifthText()
    {
        return this.reader93;
    }

    /// <summary>
    /// Returns the whether the sixth text block is on.
    /// </summary>
    public bool GetSixthEnabled()
    {
        return this.reader97;
    }

    /// <summary>
    /// Returns the title of the sixth text block.
    /// </summary>
    public string GetSixthTitle()
    {
        return this.reader94;
    }

    /// <summary>
    /// Returns the text of the sixth text block.
    /// </summary>
    public string GetSixthText()
    {
        return this.reader76;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.optionsKey);
        writer.Write(this.isConnected);
        BinaryFieldIO.WriteString(writer, this.entriesCatalog);
        BinaryFieldIO.WriteString(writer, this.entriesKeyField);
        writer.Write(this.supportsSchemas);
        writer.Write(this.supportsTableDescriptors);
        BinaryFieldIO.WriteString(writer, this.entriesNameField);
        BinaryFieldIO.WriteString(writer, this.balanceChangeCatalog);
        BinaryFieldIO.WriteString(writer, this.balanceChangeKeyField);
        BinaryFieldIO.WriteString(writer, this.balanceChangeNameField);
        BinaryFieldIO.WriteString(writer, this.expenseDocumentName);
        BinaryFieldIO.WriteString(writer, this.incomeDocumentName);
        BinaryFieldIO.WriteString(writer, this.reader);
        BinaryFieldIO.WriteString(writer, this.reader2);
        BinaryFieldIO.WriteString(writer, this.reader3);
        BinaryFieldIO.WriteString(writer, this.reader4);
        BinaryFieldIO.WriteString(writer, this.reader5);
        BinaryFieldIO.WriteString(writer, this.reader6);
        writer.Write(this.supportsItemResults);
        writer.Write(this.supportsRuleSets);
        BinaryFieldIO.WriteString(writer, this.reader7);
        BinaryFieldIO.WriteString(writer, this.reader8);
        BinaryFieldIO.WriteString(writer, this.reader9);
        BinaryFieldIO.WriteString(writer, this.reader10);
        BinaryFieldIO.WriteString(writer, this.reader11);
        writer.Write(this.supportsEnabledBlobs);
        writer.Write(this.supportsDisabledBlobs);
        BinaryFieldIO.WriteString(writer, this.reader12);
        BinaryFieldIO.WriteString(writer, this.reader13);
        BinaryFieldIO.WriteString(writer, this.reader14);
        BinaryFieldIO.WriteString(writer, this.reader15);
        writer.Write(this.isAvailable);
        writer.Write(this.allowsEntriesEdit);
        BinaryFieldIO.WriteString(writer, this.reader16);
        BinaryFieldIO.WriteString(writer, this.reader17);
        BinaryFieldIO.WriteString(writer, this.reader18);
        BinaryFieldIO.WriteString(writer, this.reader19);
        BinaryFieldIO.WriteString(writer, this.reader20);
        BinaryFieldIO.WriteString(writer, this.reader21);
        writer.Write(this.allowsEntriesView);
        writer.Write(this.allowsMoneyMovementEdit);
        BinaryFieldIO.WriteString(writer, this.reader22);
        BinaryFieldIO.WriteString(writer, this.reader23);
        BinaryFieldIO.WriteString(writer, this.reader24);
        BinaryFieldIO.WriteString(writer, this.reader25);
        writer.Write(this.allowsMoneyMovementView);
        writer.Write(this.allowsExpenditureEdit);
        BinaryFieldIO.WriteString(writer, this.reader26);
        BinaryFieldIO.WriteString(writer, this.reader27);
        BinaryFieldIO.WriteString(writer, this.reader28);
        BinaryFieldIO.WriteString(writer, this.reader29);
        BinaryFieldIO.WriteString(writer, this.reader30);
        BinaryFieldIO.WriteString(writer, this.reader31);
        BinaryFieldIO.WriteString(writer, this.reader32);
        BinaryFieldIO.WriteString(writer, this.reader33);
        BinaryFieldIO.WriteString(writer, this.reader34);
        BinaryFieldIO.WriteString(writer, this.reader35);
        BinaryFieldIO.WriteString(writer, this.reader36);
        BinaryFieldIO.WriteString(writer, this.reader37);
        BinaryFieldIO.WriteString(writer, this.reader38);
        writer.Write(this.allowsExpenditureView);
        writer.Write(this.allowsBalanceChangeEdit);
        BinaryFieldIO.WriteString(writer, this.reader39);
        BinaryFieldIO.WriteString(writer, this.reader40);
        BinaryFieldIO.WriteString(writer, this.reader41);
        BinaryFieldIO.WriteString(writer, this.reader42);
        BinaryFieldIO.WriteString(writer, this.reader43);
        BinaryFieldIO.WriteString(writer, this.reader44);
        BinaryFieldIO.WriteString(writer, this.reader45);
        BinaryFieldIO.WriteString(writer, this.reader46);
        BinaryFieldIO.WriteString(writer, this.reader47);
        BinaryFieldIO.WriteString(writer, this.reader48);
        BinaryFieldIO.WriteString(writer, this.reader49);
        BinaryFieldIO.WriteString(writer, this.reader50);
        BinaryFieldIO.WriteString(writer, this.reader51);
        writer.Write(this.id);
        writer.Write(this.allowsBalanceChangeView);
        BinaryFieldIO.WriteString(writer, this.reader52);
        BinaryFieldIO.WriteString(writer, this.reader53);
        BinaryFieldIO.WriteString(writer, this.reader54);
        writer.Write(this.allowsCashAccrualEdit);
        writer.Write(this.allowsCashAccrualView);
        writer.Write(this.allowsCashMovementEdit);
        writer.Write(this.allowsCashMovementView);
        writer.Write(this.isEntriesReadOnly);
        BinaryFieldIO.WriteString(writer, this.reader55);
        BinaryFieldIO.WriteString(writer, this.reader56);
        writer.Write(this.isMoneyMovementReadOnly);
        writer.Write(this.isExpenditureReadOnly);
        writer.Write(this.isBalanceChangeReadOnly);
        writer.Write(this.isCashAccrualReadOnly);
        writer.Write(this.isCashMovementReadOnly);
        writer.Write(this.isExpenseDocumentEnabled);
        writer.Write(this.isIncomeDocumentEnabled);
        writer.Write(this.reader57);
        writer.Write(this.reader58);
        writer.Write(this.reader59);
        writer.Write(this.reader60);
        BinaryFieldIO.WriteString(writer, this.reader61);
        BinaryFieldIO.WriteString(writer, this.reader62);
        writer.Write(this.reader63);
        writer.Write(this.reader64);
        writer.Write(this.reader65);
        writer.Write(this.reader66);
        writer.Write(this.reader67);
        writer.Write(this.reader68);
        writer.Write(this.reader69);
        writer.Write(this.reader70);
        writer.Write(this.reader71);
        writer.Write(this.reader72);
        writer.Write(this.reader73);
        BinaryFieldIO.WriteString(writer, this.reader74);
        BinaryFieldIO.WriteString(writer, this.reader75);
        BinaryFieldIO.WriteString(writer, this.reader76);
        writer.Write(this.reader77);
        writer.Write(this.reader78);
        BinaryFieldIO.WriteString(writer, this.reader79);
        BinaryFieldIO.WriteString(writer, this.reader80);
        writer.Write(this.reader81);
        writer.Write(this.reader82);
        BinaryFieldIO.WriteString(writer, this.reader83);
        BinaryFieldIO.WriteString(writer, this.reader84);
        BinaryFieldIO.WriteString(writer, this.reader85);
        BinaryFieldIO.WriteString(writer, this.reader86);
        BinaryFieldIO.WriteString(writer, this.reader87);
        BinaryFieldIO.WriteString(writer, this.reader88);
        BinaryFieldIO.WriteString(writer, this.reader89);
        writer.Write(this.reader90);
        writer.Write(this.reader91);
        writer.Write(this.reader92);
        BinaryFieldIO.WriteString(writer, this.reader93);
        BinaryFieldIO.WriteString(writer, this.reader94);
        writer.Write(this.reader95);
        writer.Write(this.reader96);
        writer.Write(this.reader97);
        writer.Write(this.reader98);
        writer.Write(this.Number1);
        writer.Write(this.Flag1);
        BinaryFieldIO.WriteString(writer, this.Text1);
        BinaryFieldIO.WriteString(writer, this.Text2);
        writer.Write(this.Flag2);
        writer.Write(this.Flag3);
        BinaryFieldIO.WriteString(writer, this.Text3);
        BinaryFieldIO.WriteString(writer, this.Text4);
        BinaryFieldIO.WriteString(writer, this.Text5);
        BinaryFieldIO.WriteString(writer, this.Text6);
        BinaryFieldIO.WriteString(writer, this.Text7);
        BinaryFieldIO.WriteString(writer, this.Text8);
        BinaryFieldIO.WriteString(writer, this.Text9);
        BinaryFieldIO.WriteString(writer, this.Text10);
        BinaryFieldIO.WriteString(writer, this.Text11);
        BinaryFieldIO.WriteString(writer, this.Text12);
        BinaryFieldIO.WriteString(writer, this.Text13);
        BinaryFieldIO.WriteString(writer, this.Text14);
        writer.Write(this.Flag4);
        writer.Write(this.Flag5);
        BinaryFieldIO.WriteString(writer, this.Text15);
        BinaryFieldIO.WriteString(writer, this.Text16);
        BinaryFieldIO.WriteString(writer, this.Text17);
        BinaryFieldIO.WriteString(writer, this.Text18);
        BinaryFieldIO.WriteString(writer, this.Text19);
        writer.Write(this.Flag6);
        writer.Write(this.Flag7);
        BinaryFieldIO.WriteString(writer, this.Text20);
        BinaryFieldIO.WriteString(writer, this.Text21);
        BinaryFieldIO.WriteString(writer, this.Text22);
        BinaryFieldIO.WriteString(writer, this.Text23);
        writer.Write(this.Flag8);
        writer.Write(this.Flag9);
        BinaryFieldIO.WriteString(writer, this.Text24);
        BinaryFieldIO.WriteString(writer, this.Text25);
        BinaryFieldIO.WriteString(writer, this.Text26);
        BinaryFieldIO.WriteString(writer, this.Text27);
        BinaryFieldIO.WriteString(writer, this.Text28);
        BinaryFieldIO.WriteString(writer, this.Text29);
        writer.Write(this.Flag10);
        writer.Write(this.Flag11);
        BinaryFieldIO.WriteString(writer, this.Text30);
        BinaryFieldIO.WriteString(writer, this.Text31);
        BinaryFieldIO.WriteString(writer, this.Text32);
        BinaryFieldIO.WriteString(writer, this.Text33);
        writer.Write(this.Flag12);
        writer.Write(this.Flag13);
        BinaryFieldIO.WriteString(writer, this.Text34);
        BinaryFieldIO.WriteString(writer, this.Text35);
        BinaryFieldIO.WriteString(writer, this.Text36);
        BinaryFieldIO.WriteString(writer, this.Text37);
        BinaryFieldIO.WriteString(writer, this.Text38);
        BinaryFieldIO.WriteString(writer, this.Text39);
        BinaryFieldIO.WriteString(writer, this.Text40);
        BinaryFieldIO.WriteString(writer, this.Text41);
        BinaryFieldIO.WriteString(writer, this.Text42);
        BinaryFieldIO.WriteString(writer, this.Text43);
        BinaryFieldIO.WriteString(writer, this.Text44);
        BinaryFieldIO.WriteString(writer, this.Text45);
        BinaryFieldIO.WriteString(writer, this.Text46);
        BinaryFieldIO.WriteString(writer, this.Text47);
        BinaryFieldIO.WriteString(writer, this.Text48);
        writer.Write(this.Flag14);
        writer.Write(this.Flag15);
        writer.Write(this.Flag16);
        writer.Write(this.Flag17);
        writer.Write(this.Flag18);
        writer.Write(this.Flag19);
        writer.Write(this.Flag20);
        writer.Write(this.Flag21);
        writer.Write(this.Flag22);
        writer.Write(this.Flag23);
        writer.Write(this.Flag24);
        writer.Write(this.Flag25);
        writer.Write(this.Flag26);
        BinaryFieldIO.WriteString(writer, this.Text49);
        BinaryFieldIO.WriteString(writer, this.Text50);
        BinaryFieldIO.WriteString(writer, this.Text51);
        BinaryFieldIO.WriteString(writer, this.Text52);
        BinaryFieldIO.WriteString(writer, this.Text53);
        BinaryFieldIO.WriteString(writer, this.Text54);
        BinaryFieldIO.WriteString(writer, this.Text55);
        BinaryFieldIO.WriteString(writer, this.Text56);
        BinaryFieldIO.WriteString(writer, this.Text57);
        BinaryFieldIO.WriteString(writer, this.Text58);
        BinaryFieldIO.WriteString(writer, this.Text59);
        BinaryFieldIO.WriteString(writer, this.Text60);
        BinaryFieldIO.WriteString(writer, this.Text61);
        BinaryFieldIO.WriteString(writer, this.Text62);
        BinaryFieldIO.WriteString(writer, this.Text63);
        writer.Write(this.Flag27);
        writer.Write(this.Flag28);
        writer.Write(this.Flag29);
        writer.Write(this.Flag30);
        writer.Write(this.Flag31);
        writer.Write(this.Flag32);
        writer.Write(this.Flag33);
        writer.Write(this.Flag34);
        writer.Write(this.Flag35);
        writer.Write(this.Flag36);
        writer.Write(this.Flag37);
        writer.Write(this.Number2);
        writer.Write(this.Flag38);
        BinaryFieldIO.WriteString(writer, this.Text64);
        BinaryFieldIO.WriteString(writer, this.Text65);
        BinaryFieldIO.WriteString(writer, this.Text66);
        writer.Write(this.Flag39);
        writer.Write(this.Flag40);
        writer.Write(this.Flag41);
        writer.Write(this.Flag42);
        writer.Write(this.Flag43);
        BinaryFieldIO.WriteString(writer, this.Text67);
        BinaryFieldIO.WriteString(writer, this.Text68);
        BinaryFieldIO.WriteString(writer, this.Text69);
        writer.Write(this.Flag44);
        writer.Write(this.Flag45);
        BinaryFieldIO.WriteString(writer, this.Text70);
        BinaryFieldIO.WriteString(writer, this.Text71);
        writer.Write(this.Flag46);
        writer.Write(this.Flag47);
        BinaryFieldIO.WriteString(writer, this.Text72);
        BinaryFieldIO.WriteString(writer, this.Text73);
        BinaryFieldIO.WriteString(writer, this.Text74);
        BinaryFieldIO.WriteString(writer, this.Text75);
        BinaryFieldIO.WriteString(writer, this.Text76);
        BinaryFieldIO.WriteString(writer, this.Text77);
        BinaryFieldIO.WriteString(writer, this.Text78);
        writer.Write(this.Flag48);
        writer.Write(this.Flag49);
        writer.Write(this.Flag50);
        BinaryFieldIO.WriteString(writer, this.Text79);
        BinaryFieldIO.WriteString(writer, this.Text80);
        writer.Write(this.Flag51);
        writer.Write(this.Flag52);
        writer.Write(this.Flag53);
        writer.Write(this.Flag54);
    }

    /// <summary>
    /// Reads a ConnectionInfo written by WriteTo.
    /// </summary>
    public static ConnectionInfo ReadFrom(BinaryReader reader)
    {
        ConnectionInfo result = new ConnectionInfo();
        result.optionsKey = reader.ReadInt32();
        result.isConnected = reader.ReadBoolean();
        result.entriesCatalog = BinaryFieldIO.ReadString(reader);
        result.entriesKeyField = BinaryFieldIO.ReadString(reader);
        result.supportsSchemas = reader.ReadBoolean();
        result.supportsTableDescriptors = reader.ReadBoolean();
        result.entriesNameField = BinaryFieldIO.ReadString(reader);
        result.balanceChangeCatalog = BinaryFieldIO.ReadString(reader);
        result.balanceChangeKeyField = BinaryFieldIO.ReadString(reader);
        result.balanceChangeNameField = BinaryFieldIO.ReadString(reader);
        result.expenseDocumentName = BinaryFieldIO.ReadString(reader);
        result.incomeDocumentName = BinaryFieldIO.ReadString(reader);
        result.reader = BinaryFieldIO.ReadString(reader);
        result.reader2 = BinaryFieldIO.ReadString(reader);
        result.reader3 = BinaryFieldIO.ReadString(reader);
        result.reader4 = BinaryFieldIO.ReadString(reader);
        result.reader5 = BinaryFieldIO.ReadString(reader);
        result.reader6 = BinaryFieldIO.ReadString(reader);
        result.supportsItemResults = reader.ReadBoolean();
        result.supportsRuleSets = reader.ReadBoolean();
        result.reader7 = BinaryFieldIO.ReadString(reader);
        result.reader8 = BinaryFieldIO.ReadString(reader);
        result.reader9 = BinaryFieldIO.ReadString(reader);
        result.reader10 = BinaryFieldIO.ReadString(reader);
        result.reader11 = BinaryFieldIO.ReadString(reader);
        result.supportsEnabledBlobs = reader.ReadBoolean();
        result.supportsDisabledBlobs = reader.ReadBoolean();
        result.reader12 = BinaryFieldIO.ReadString(reader);
        result.reader13 = BinaryFieldIO.ReadString(reader);
        result.reader14 = BinaryFieldIO.ReadString(reader);
        result.reader15 = BinaryFieldIO.ReadString(reader);
        result.isAvailable = reader.ReadBoolean();
        result.allowsEntriesEdit = reader.ReadBoolean();
        result.reader16 = BinaryFieldIO.ReadString(reader);
        result.reader17 = BinaryFieldIO.ReadString(reader);
        result.reader18 = BinaryFieldIO.ReadString(reader);
        result.reader19 = BinaryFieldIO.ReadString(reader);
        result.reader20 = BinaryFieldIO.ReadString(reader);
        result.reader21 = BinaryFieldIO.ReadString(reader);
        result.allowsEntriesView = reader.ReadBoolean();
        result.allowsMoneyMovementEdit = reader.ReadBoolean();
        result.reader22 = BinaryFieldIO.ReadString(reader);
        result.reader23 = BinaryFieldIO.ReadString(reader);
        result.reader24 = BinaryFieldIO.ReadString(reader);
        result.reader25 = BinaryFieldIO.ReadString(reader);
        result.allowsMoneyMovementView = reader.ReadBoolean();
        result.allowsExpenditureEdit = reader.ReadBoolean();
        result.reader26 = BinaryFieldIO.ReadString(reader);
        result.reader27 = BinaryFieldIO.ReadString(reader);
        result.reader28 = BinaryFieldIO.ReadString(reader);
        result.reader29 = BinaryFieldIO.ReadString(reader);
        result.reader30 = BinaryFieldIO.ReadString(reader);
        result.reader31 = BinaryFieldIO.ReadString(reader);
        result.reader32 = BinaryFieldIO.ReadString(reader);
        result.reader33 = BinaryFieldIO.ReadString(reader);
        result.reader34 = BinaryFieldIO.ReadString(reader);
        result.reader35 = BinaryFieldIO.ReadString(reader);
        result.reader36 = BinaryFieldIO.ReadString(reader);
        result.reader37 = BinaryFieldIO.ReadString(reader);
        result.reader38 = BinaryFieldIO.ReadString(reader);
        result.allowsExpenditureView = reader.ReadBoolean();
        result.allowsBalanceChangeEdit = reader.ReadBoolean();
        result.reader39 = BinaryFieldIO.ReadString(reader);
        result.reader40 = BinaryFieldIO.ReadString(reader);
        result.reader41 = BinaryFieldIO.ReadString(reader);
        result.reader42 = BinaryFieldIO.ReadString(reader);
        result.reader43 = BinaryFieldIO.ReadString(reader);
        result.reader44 = BinaryFieldIO.ReadString(reader);
        result.reader45 = BinaryFieldIO.ReadString(reader);
        result.reader46 = BinaryFieldIO.ReadString(reader);
        result.reader47 = BinaryFieldIO.ReadString(reader);
        result.reader48 = BinaryFieldIO.ReadString(reader);
        result.reader49 = BinaryFieldIO.ReadString(reader);
        result.reader50 = BinaryFieldIO.ReadString(reader);
        result.reader51 = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.allowsBalanceChangeView = reader.ReadBoolean();
        result.reader52 = BinaryFieldIO.ReadString(reader);
        result.reader53 = BinaryFieldIO.ReadString(reader);
        result.reader54 = BinaryFieldIO.ReadString(reader);
        result.allowsCashAccrualEdit = reader.ReadBoolean();
        result.allowsCashAccrualView = reader.ReadBoolean();
        result.allowsCashMovementEdit = reader.ReadBoolean();
        result.allowsCashMovementView = reader.ReadBoolean();
        result.isEntriesReadOnly = reader.ReadBoolean();
        result.reader55 = BinaryFieldIO.ReadString(reader);
        result.reader56 = BinaryFieldIO.ReadString(reader);
        result.isMoneyMovementReadOnly = reader.ReadBoolean();
        result.isExpenditureReadOnly = reader.ReadBoolean();
        result.isBalanceChangeReadOnly = reader.ReadBoolean();
        result.isCashAccrualReadOnly = reader.ReadBoolean();
        result.isCashMovementReadOnly = reader.ReadBoolean();
        result.isExpenseDocumentEnabled = reader.ReadBoolean();
        result.isIncomeDocumentEnabled = reader.ReadBoolean();
        result.reader57 = reader.ReadBoolean();
        result.reader58 = reader.ReadBoolean();
        result.reader59 = reader.ReadBoolean();
        result.reader60 = reader.ReadBoolean();
        result.reader61 = BinaryFieldIO.ReadString(reader);
        result.reader62 = BinaryFieldIO.ReadString(reader);
        result.reader63 = reader.ReadBoolean();
        result.reader64 = reader.ReadBoolean();
        result.reader65 = reader.ReadBoolean();
        result.reader66 = reader.ReadBoolean();
        result.reader67 = reader.ReadBoolean();
        result.reader68 = reader.ReadBoolean();
        result.reader69 = reader.ReadBoolean();
        result.reader70 = reader.ReadBoolean();
        result.reader71 = reader.ReadBoolean();
        result.reader72 = reader.ReadBoolean();
        result.reader73 = reader.ReadBoolean();
        result.reader74 = BinaryFieldIO.ReadString(reader);
        result.reader75 = BinaryFieldIO.ReadString(reader);
        result.reader76 = BinaryFieldIO.ReadString(reader);
        result.reader77 = reader.ReadBoolean();
        result.reader78 = reader.ReadBoolean();
        result.reader79 = BinaryFieldIO.ReadString(reader);
        result.reader80 = BinaryFieldIO.ReadString(reader);
        result.reader81 = reader.ReadBoolean();
        result.reader82 = reader.ReadBoolean();
        result.reader83 = BinaryFieldIO.ReadString(reader);
        result.reader84 = BinaryFieldIO.ReadString(reader);
        result.reader85 = BinaryFieldIO.ReadString(reader);
        result.reader86 = BinaryFieldIO.ReadString(reader);
        result.reader87 = BinaryFieldIO.ReadString(reader);
        result.reader88 = BinaryFieldIO.ReadString(reader);
        result.reader89 = BinaryFieldIO.ReadString(reader);
        result.reader90 = reader.ReadBoolean();
        result.reader91 = reader.ReadBoolean();
        result.reader92 = reader.ReadBoolean();
        result.reader93 = BinaryFieldIO.ReadString(reader);
        result.reader94 = BinaryFieldIO.ReadString(reader);
        result.reader95 = reader.ReadBoolean();
        result.reader96 = reader.ReadBoolean();
        result.reader97 = reader.ReadBoolean();
        result.reader98 = reader.ReadBoolean();
        result.Number1 = reader.ReadInt32();
        result.Flag1 = reader.ReadBoolean();
        result.Text1 = BinaryFieldIO.ReadString(reader);
        result.Text2 = BinaryFieldIO.ReadString(reader);
        result.Flag2 = reader.ReadBoolean();
        result.Flag3 = reader.ReadBoolean();
        result.Text3 = BinaryFieldIO.ReadString(reader);
        result.Text4 = BinaryFieldIO.ReadString(reader);
        result.Text5 = BinaryFieldIO.ReadString(reader);
        result.Text6 = BinaryFieldIO.ReadString(reader);
        result.Text7 = BinaryFieldIO.ReadString(reader);
        result.Text8 = BinaryFieldIO.ReadString(reader);
        result.Text9 = BinaryFieldIO.ReadString(reader);
        result.Text10 = BinaryFieldIO.ReadString(reader);
        result.Text11 = BinaryFieldIO.ReadString(reader);
        result.Text12 = BinaryFieldIO.ReadString(reader);
        result.Text13 = BinaryFieldIO.ReadString(reader);
        result.Text14 = BinaryFieldIO.ReadString(reader);
        result.Flag4 = reader.ReadBoolean();
        result.Flag5 = reader.ReadBoolean();
        result.Text15 = BinaryFieldIO.ReadString(reader);
        result.Text16 = BinaryFieldIO.ReadString(reader);
        result.Text17 = BinaryFieldIO.ReadString(reader);
        result.Text18 = BinaryFieldIO.ReadString(reader);
        result.Text19 = BinaryFieldIO.ReadString(reader);
        result.Flag6 = reader.ReadBoolean();
        result.Flag7 = reader.ReadBoolean();
        result.Text20 = BinaryFieldIO.ReadString(reader);
        result.Text21 = BinaryFieldIO.ReadString(reader);
        result.Text22 = BinaryFieldIO.ReadString(reader);
        result.Text23 = BinaryFieldIO.ReadString(reader);
        result.Flag8 = reader.ReadBoolean();
        result.Flag9 = reader.ReadBoolean();
        result.Text24 = BinaryFieldIO.ReadString(reader);
        result.Text25 = BinaryFieldIO.ReadString(reader);
        result.Text26 = BinaryFieldIO.ReadString(reader);
        result.Text27 = BinaryFieldIO.ReadString(reader);
        result.Text28 = BinaryFieldIO.ReadString(reader);
        result.Text29 = BinaryFieldIO.ReadString(reader);
        result.Flag10 = reader.ReadBoolean();
        result.Flag11 = reader.ReadBoolean();
        result.Text30 = BinaryFieldIO.ReadString(reader);
        result.Text31 = BinaryFieldIO.ReadString(reader);
        result.Text32 = BinaryFieldIO.ReadString(reader);
        result.Text33 = BinaryFieldIO.ReadString(reader);
        result.Flag12 = reader.ReadBoolean();
        result.Flag13 = reader.ReadBoolean();
        result.Text34 = BinaryFieldIO.ReadString(reader);
        result.Text35 = BinaryFieldIO.ReadString(reader);
        result.Text36 = BinaryFieldIO.ReadString(reader);
        result.Text37 = BinaryFieldIO.ReadString(reader);
        result.Text38 = BinaryFieldIO.ReadString(reader);
        result.Text39 = BinaryFieldIO.ReadString(reader);
        result.Text40 = BinaryFieldIO.ReadString(reader);
        result.Text41 = BinaryFieldIO.ReadString(reader);
        result.Text42 = BinaryFieldIO.ReadString(reader);
        result.Text43 = BinaryFieldIO.ReadString(reader);
        result.Text44 = BinaryFieldIO.ReadString(reader);
        result.Text45 = BinaryFieldIO.ReadString(reader);
        result.Text46 = BinaryFieldIO.ReadString(reader);
        result.Text47 = BinaryFieldIO.ReadString(reader);
        result.Text48 = BinaryFieldIO.ReadString(reader);
        result.Flag14 = reader.ReadBoolean();
        result.Flag15 = reader.ReadBoolean();
        result.Flag16 = reader.ReadBoolean();
        result.Flag17 = reader.ReadBoolean();
        result.Flag18 = reader.ReadBoolean();
        result.Flag19 = reader.ReadBoolean();
        result.Flag20 = reader.ReadBoolean();
        result.Flag21 = reader.ReadBoolean();
        result.Flag22 = reader.ReadBoolean();
        result.Flag23 = reader.ReadBoolean();
        result.Flag24 = reader.ReadBoolean();
        result.Flag25 = reader.ReadBoolean();
        result.Flag26 = reader.ReadBoolean();
        result.Text49 = BinaryFieldIO.ReadString(reader);
        result.Text50 = BinaryFieldIO.ReadString(reader);
        result.Text51 = BinaryFieldIO.ReadString(reader);
        result.Text52 = BinaryFieldIO.ReadString(reader);
        result.Text53 = BinaryFieldIO.ReadString(reader);
        result.Text54 = BinaryFieldIO.ReadString(reader);
        result.Text55 = BinaryFieldIO.ReadString(reader);
        result.Text56 = BinaryFieldIO.ReadString(reader);
        result.Text57 = BinaryFieldIO.ReadString(reader);
        result.Text58 = BinaryFieldIO.ReadString(reader);
        result.Text59 = BinaryFieldIO.ReadString(reader);
        result.Text60 = BinaryFieldIO.ReadString(reader);
        result.Text61 = BinaryFieldIO.ReadString(reader);
        result.Text62 = BinaryFieldIO.ReadString(reader);
        result.Text63 = BinaryFieldIO.ReadString(reader);
        result.Flag27 = reader.ReadBoolean();
        result.Flag28 = reader.ReadBoolean();
        result.Flag29 = reader.ReadBoolean();
        result.Flag30 = reader.ReadBoolean();
        result.Flag31 = reader.ReadBoolean();
        result.Flag32 = reader.ReadBoolean();
        result.Flag33 = reader.ReadBoolean();
        result.Flag34 = reader.ReadBoolean();
        result.Flag35 = reader.ReadBoolean();
        result.Flag36 = reader.ReadBoolean();
        result.Flag37 = reader.ReadBoolean();
        result.Number2 = reader.ReadInt32();
        result.Flag38 = reader.ReadBoolean();
        result.Text64 = BinaryFieldIO.ReadString(reader);
        result.Text65 = BinaryFieldIO.ReadString(reader);
        result.Text66 = BinaryFieldIO.ReadString(reader);
        result.Flag39 = reader.ReadBoolean();
        result.Flag40 = reader.ReadBoolean();
        result.Flag41 = reader.ReadBoolean();
        result.Flag42 = reader.ReadBoolean();
        result.Flag43 = reader.ReadBoolean();
        result.Text67 = BinaryFieldIO.ReadString(reader);
        result.Text68 = BinaryFieldIO.ReadString(reader);
        result.Text69 = BinaryFieldIO.ReadString(reader);
        result.Flag44 = reader.ReadBoolean();
        result.Flag45 = reader.ReadBoolean();
        result.Text70 = BinaryFieldIO.ReadString(reader);
        result.Text71 = BinaryFieldIO.ReadString(reader);
        result.Flag46 = reader.ReadBoolean();
        result.Flag47 = reader.ReadBoolean();
        result.Text72 = BinaryFieldIO.ReadString(reader);
        result.Text73 = BinaryFieldIO.ReadString(reader);
        result.Text74 = BinaryFieldIO.ReadString(reader);
        result.Text75 = BinaryFieldIO.ReadString(reader);
        result.Text76 = BinaryFieldIO.ReadString(reader);
        result.Text77 = BinaryFieldIO.ReadString(reader);
        result.Text78 = BinaryFieldIO.ReadString(reader);
        result.Flag48 = reader.ReadBoolean();
        result.Flag49 = reader.ReadBoolean();
        result.Flag50 = reader.ReadBoolean();
        result.Text79 = BinaryFieldIO.ReadString(reader);
        result.Text80 = BinaryFieldIO.ReadString(reader);
        result.Flag51 = reader.ReadBoolean();
        result.Flag52 = reader.ReadBoolean();
        result.Flag53 = reader.ReadBoolean();
        result.Flag54 = reader.ReadBoolean();
        return result;
    }
}
