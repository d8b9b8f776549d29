using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ConnectionInfo
{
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
        this.Number1 = optionsKey;
        this.Flag1 = isConnected;
        this.Text1 = entriesCatalog;
        this.Text2 = entriesKeyField;
        this.Flag2 = supportsSchemas;
        this.Flag3 = supportsTableDescriptors;
        this.Text3 = entriesNameField;
        this.Text4 = balanceChangeCatalog;
        this.Text5 = balanceChangeKeyField;
        this.Text6 = balanceChangeNameField;
        this.Text7 = expenseDocumentName;
        this.Text8 = incomeDocumentName;
        this.Text9 = reader;
        this.Text10 = reader2;
        this.Text11 = reader3;
        this.Text12 = reader4;
        this.Text13 = reader5;
        this.Text14 = reader6;
        this.Flag4 = supportsItemResults;
        this.Flag5 = supportsRuleSets;
        this.Text15 = reader7;
        this.Text16 = reader8;
        this.Text17 = reader9;
        this.Text18 = reader10;
        this.Text19 = reader11;
        this.Flag6 = supportsEnabledBlobs;
        this.Flag7 = supportsDisabledBlobs;
        this.Text20 = reader12;
        this.Text21 = reader13;
        this.Text22 = reader14;
        this.Text23 = reader15;
        this.Flag8 = isAvailable;
        this.Flag9 = allowsEntriesEdit;
        this.Text24 = reader16;
        this.Text25 = reader17;
        this.Text26 = reader18;
        this.Text27 = reader19;
        this.Text28 = reader20;
        this.Text29 = reader21;
        this.Flag10 = allowsEntriesView;
        this.Flag11 = allowsMoneyMovementEdit;
        this.Text30 = reader22;
        this.Text31 = reader23;
        this.Text32 = reader24;
        this.Text33 = reader25;
        this.Flag12 = allowsMoneyMovementView;
        this.Flag13 = allowsExpenditureEdit;
        this.Text34 = reader26;
        this.Text35 = reader27;
        this.Text36 = reader28;
        this.Text37 = reader29;
        this.Text38 = reader30;
        this.Text39 = reader31;
        this.Text40 = reader32;
        this.Text41 = reader33;
        this.Text42 = reader34;
        this.Text43 = reader35;
        this.Text44 = reader36;
        this.Text45 = reader37;
        this.Text46 = reader38;
        this.Flag14 = allowsExpenditureView;
        this.Flag15 = allowsBalanceChangeEdit;
        this.Text47 = reader39;
        this.Text48 = reader40;
        this.Text49 = reader41;
        this.Text50 = reader42;
        this.Text51 = reader43;
        this.Text52 = reader44;
        this.Text53 = reader45;
        this.Text54 = reader46;
        this.Text55 = reader47;
        this.Text56 = reader48;
        this.Text57 = reader49;
        this.Text58 = reader50;
        this.Text59 = reader51;
        this.Number2 = id;
        this.Flag16 = allowsBalanceChangeView;
        this.Text60 = reader52;
        this.Text61 = reader53;
        this.Text62 = reader54;
        this.Flag17 = allowsCashAccrualEdit;
        this.Flag18 = allowsCashAccrualView;
        this.Flag19 = allowsCashMovementEdit;
        this.Flag20 = allowsCashMovementView;
        this.Flag21 = isEntriesReadOnly;
        this.Text63 = reader55;
        this.Text64 = reader56;
        this.Flag22 = isMoneyMovementReadOnly;
        this.Flag23 = isExpenditureReadOnly;
        this.Flag24 = isBalanceChangeReadOnly;
        this.Flag25 = isCashAccrualReadOnly;
        this.Flag26 = isCashMovementReadOnly;
        this.Flag27 = isExpenseDocumentEnabled;
        this.Flag28 = isIncomeDocumentEnabled;
        this.Flag29 = reader57;
        this.Flag30 = reader58;
        this.Flag31 = reader59;
        this.Flag32 = reader60;
        this.Text65 = reader61;
        this.Text66 = reader62;
        this.Flag33 = reader63;
        this.Flag34 = reader64;
        this.Flag35 = reader65;
        this.Flag36 = reader66;
        this.Flag37 = reader67;
        this.Flag38 = reader68;
        this.Flag39 = reader69;
        this.Flag40 = reader70;
        this.Flag41 = reader71;
        this.Flag42 = reader72;
        this.Flag43 = reader73;
        this.Text67 = reader74;
        this.Text68 = reader75;
        this.Text69 = reader76;
        this.Flag44 = reader77;
        this.Flag45 = reader78;
        this.Text70 = reader79;
        this.Text71 = reader80;
        this.Flag46 = reader81;
        this.Flag47 = reader82;
        this.Text72 = reader83;
        this.Text73 = reader84;
        this.Text74 = reader85;
        this.Text75 = reader86;
        this.Text76 = reader87;
        this.Text77 = reader88;
        this.Text78 = reader89;
        this.Flag48 = reader90;
        this.Flag49 = reader91;
        this.Flag50 = reader92;
        this.Text79 = reader93;
        this.Text80 = reader94;
        this.Flag51 = reader95;
        this.Flag52 = reader96;
        this.Flag53 = reader97;
        this.Flag54 = reader98;
    }

    /// <summary>
    /// Returns the is connected.
    /// </summary>
    public bool IsConnected()
    {
        return this.Flag1;
    }

    /// <summary>
    /// Returns the entries catalog.
    /// </summary>
    public string GetEntriesCatalog()
    {
        return this.Text1;
    }

    /// <summary>
    /// Returns the entries key field.
    /// </summary>
    public string GetEntriesKeyField()
    {
        return this.Text2;
    }

    /// <summary>
    /// Returns the supports schemas.
    /// </summary>
    public bool SupportsSchemas()
    {
        return this.Flag2;
    }

    /// <summary>
    /// Returns the supports table descriptors.
    /// </summary>
    public bool SupportsTableDescriptors()
    {
        return this.Flag3;
    }

    /// <summary>
    /// Returns the entries name field.
    /// </summary>
    public string GetEntriesNameField()
    {
        return this.Text3;
    }

    /// <summary>
    /// Returns the balance change catalog.
    /// </summary>
    public string GetBalanceChangeCatalog()
    {
        return this.Text4;
    }

    /// <summary>
    /// Returns the balance change key field.
    /// </summary>
    public string GetBalanceChangeKeyField()
    {
        return this.Text5;
    }

    /// <summary>
    /// Returns the balance change name field.
    /// </summary>
    public string GetBalanceChangeNameField()
    {
        return this.Text6;
    }

    /// <summary>
    /// Returns the expense document name.
    /// </summary>
    public string GetExpenseDocumentName()
    {
        return this.Text7;
    }

    /// <summary>
    /// Returns the income document name.
    /// </summary>
    public string GetIncomeDocumentName()
    {
        return this.Text8;
    }

    /// <summary>
    /// Returns the supports item results.
    /// </summary>
    public bool SupportsItemResults()
    {
        return this.Flag4;
    }

    /// <summary>
    /// Returns the supports rule sets.
    /// </summary>
    public bool SupportsRuleSets()
    {
        return this.Flag5;
    }

    /// <summary>
    /// Returns the supports enabled blobs.
    /// </summary>
    public bool SupportsEnabledBlobs()
    {
        return this.Flag6;
    }

    /// <summary>
    /// Returns the supports disabled blobs.
    /// </summary>
    public bool SupportsDisabledBlobs()
    {
        return this.Flag7;
    }

    /// <summary>
    /// Returns the is available.
    /// </summary>
    public bool IsAvailable()
    {
        return this.Flag8;
    }

    /// <summary>
    /// Returns the allows entries edit.
    /// </summary>
    public bool AllowsEntriesEdit()
    {
        return this.Flag9;
    }

    /// <summary>
    /// Returns the allows entries view.
    /// </summary>
    public bool AllowsEntriesView()
    {
        return this.Flag10;
    }

    /// <summary>
    /// Returns the allows money movement edit.
    /// </summary>
    public bool AllowsMoneyMovementEdit()
    {
        return this.Flag11;
    }

    /// <summary>
    /// Returns the allows money movement view.
    /// </summary>
    public bool AllowsMoneyMovementView()
    {
        return this.Flag12;
    }

    /// <summary>
    /// Returns the allows expenditure edit.
    /// </summary>
    public bool AllowsExpenditureEdit()
    {
        return this.Flag13;
    }

    /// <summary>
    /// Returns the allows expenditure view.
    /// </summary>
    public bool AllowsExpenditureView()
    {
        return this.Flag14;
    }

    /// <summary>
    /// Returns the allows balance change edit.
    /// </summary>
    public bool AllowsBalanceChangeEdit()
    {
        return this.Flag15;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.Number2;
    }

    /// <summary>
    /// Returns the allows balance change view.
    /// </summary>
    public bool AllowsBalanceChangeView()
    {
        return this.Flag16;
    }

    /// <summary>
    /// Returns the allows cash accrual edit.
    /// </summary>
    public bool AllowsCashAccrualEdit()
    {
        return this.Flag17;
    }

    /// <summary>
    /// Returns the allows cash accrual view.
    /// </summary>
    public bool AllowsCashAccrualView()
    {
        return this.Flag18;
    }

    /// <summary>
    /// Returns the allows cash movement edit.
    /// </summary>
    public bool AllowsCashMovementEdit()
    {
        return this.Flag19;
    }

    /// <summary>
    /// Returns the allows cash movement view.
    /// </summary>
    public bool AllowsCashMovementView()
    {
        return this.Flag20;
    }

    /// <summary>
    /// Returns the is entries read only.
    /// </summary>
    public bool IsEntriesReadOnly()
    {
        return this.Flag21;
    }

    /// <summary>
    /// Returns the is money movement read only.
    /// </summary>
    public bool IsMoneyMovementReadOnly()
    {
        return this.Flag22;
    }

    /// <summary>
    /// Returns the is expenditure read only.
    /// </summary>
    public bool IsExpenditureReadOnly()
    {
        return this.Flag23;
    }

    /// <summary>
    /// Returns the is balance change read only.
    /// </summary>
    public bool IsBalanceChangeReadOnly()
    {
        return this.Flag24;
    }

    /// <summary>
    /// Returns the is cash accrual read only.
    /// </summary>
    public bool IsCashAccrualReadOnly()
    {
        return this.Flag25;
    }

    /// <summary>
    /// Returns the is cash movement read only.
    /// </summary>
    public bool IsCashMovementReadOnly()
    {
        return this.Flag26;
    }

    /// <summary>
    /// Returns the is expense document enabled.
    /// </summary>
    public bool IsExpenseDocumentEnabled()
    {
        return this.Flag27;
    }

    /// <summary>
    /// Returns the is income document enabled.
    /// </summary>
    public bool IsIncomeDocumentEnabled()
    {
        return this.Flag28;
    }

    /// <summary>
    /// Returns the options key.
    /// </summary>
    public int GetOptionsKey()
    {
        return this.Number1;
    }

    /// <summary>
    /// Returns the whether the mail is sent.
    /// </summary>
    public bool GetSendEnabled()
    {
        return this.Flag44;
    }

    /// <summary>
    /// Returns the whether the alternative address is used.
    /// </summary>
    public bool GetUseAlternative()
    {
        return this.Flag45;
    }

    /// <summary>
    /// Returns the mail mode.
    /// </summary>
    public int GetMode()
    {
        return this.Number1;
    }

    /// <summary>
    /// Returns the primary address.
    /// </summary>
    public string GetAddress()
    {
        return this.Text67;
    }

    /// <summary>
    /// Returns the alternative address.
    /// </summary>
    public string GetAlternativeAddress()
    {
        return this.Text68;
    }

    /// <summary>
    /// Returns the whether the first text block is on.
    /// </summary>
    public bool GetFirstEnabled()
    {
        return this.Flag48;
    }

    /// <summary>
    /// Returns the title of the first text block.
    /// </summary>
    public string GetFirstTitle()
    {
        return this.Text70;
    }

    /// <summary>
    /// Returns the text of the first text block.
    /// </summary>
    public string GetFirstText()
    {
        return this.Text71;
    }

    /// <summary>
    /// Returns the whether the second text block is on.
    /// </summary>
    public bool GetSecondEnabled()
    {
        return this.Flag49;
    }

    /// <summary>
    /// Returns the title of the second text block.
    /// </summary>
    public string GetSecondTitle()
    {
        return this.Text72;
    }

    /// <summary>
    /// Returns the text of the second text block.
    /// </summary>
    public string GetSecondText()
    {
        return this.Text73;
    }

    /// <summary>
    /// Returns the whether the third text block is on.
    /// </summary>
    public bool GetThirdEnabled()
    {
        return this.Flag50;
    }

    /// <summary>
    /// Returns the title of the third text block.
    /// </summary>
    public string GetThirdTitle()
    {
        return this.Text74;
    }

    /// <summary>
    /// Returns the text of the third text block.
    /// </summary>
    public string GetThirdText()
    {
        return this.Text75;
    }

    /// <summary>
    /// Returns the whether the fourth text block is on.
    /// </summary>
    public bool GetFourthEnabled()
    {
        return this.Flag51;
    }

    /// <summary>
    /// Returns the title of the fourth text block.
    /// </summary>
    public string GetFourthTitle()
    {
        return this.Text76;
    }

    /// <summary>
    /// Returns the text of the fourth text block.
    /// </summary>
    public string GetFourthText()
    {
        return this.Text77;
    }

    /// <summary>
    /// Returns the whether the fifth text block is on.
    /// </summary>
    public bool GetFifthEnabled()
    {
        return this.Flag52;
    }

    /// <summary>
    /// Returns the title of the fifth text block.
    /// </summary>
    public string GetFifthTitle()
    {
        return this.Text78;
    }

    /// <summary>
    /// Returns the text of the fifth text block.
    /// </summary>
    public string GetFifthText()
    {
        return this.Text79;
    }

    /// <summary>
    /// Returns the whether the sixth text block is on.
    /// </summary>
    public bool GetSixthEnabled()
    {
        return this.Flag53;
    }

    /// <summary>
    /// Returns the title of the sixth text block.
    /// </summary>
    public string GetSixthTitle()
    {
        return this.Text80;
    }

    /// <summary>
    /// Returns the text of the sixth text block.
    /// </summary>
    public string GetSixthText()
    {
        return this.Text69;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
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
