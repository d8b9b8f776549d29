/*
 * Holds a record of flags, mode values, strings and arrays, and converts it to and from a flat
 * binary form with BinaryWriter and BinaryReader. A caller either builds an instance through the
 * long constructor and attaches items, rules and blob with their setters, or calls the static
 * ReadFrom, which starts from an empty instance and fills every field in one pass. WriteTo and
 * RestoreDataFrom walk the same fixed sequence of fields, ending with the inherited revision and
 * payload, so the two must always change together. Nulls survive the round trip: strings and array
 * elements carry a presence byte, and whole arrays use -1 as their length.
 */
using System;
using System.IO;

/// <summary>
/// The revision and payload fields used by WriteTo and RestoreDataFrom are not declared here; they
/// are inherited from BinaryPayload2.
/// </summary>
internal sealed class CatalogItemData : BinaryPayload2
{
    internal int version;
    internal string title;
    internal string description;
    internal bool isActive;
    internal bool isVisible;
    internal bool isLocked;
    internal bool isReadOnly;
    internal bool isEnabled;
    internal bool isRequired;
    internal bool isMultiline;
    internal bool isSearchable;
    internal bool isShared;
    internal ViewMode kind;
    internal bool isHidden;
    internal ViewMode category;
    internal bool isSealed;
    internal bool isExported;
    internal EditMode2 mode;
    internal ViewMode status;
    internal EditMode2 scope;
    /// <summary>
    /// Elements may be null one by one. The constructor never sets this array, so it stays null
    /// until SetItems or RestoreDataFrom assigns it.
    /// </summary>
    internal SlotRange[] items;
    internal ViewMode type;
    /// <summary>
    /// Set only through SetRules or RestoreDataFrom; each present FlagRecord is stored as its
    /// FieldID followed by Checked.
    /// </summary>
    internal FlagRecord[] rules;
    internal bool option01;
    internal bool option02;
    internal bool option03;
    internal bool option04;
    internal bool option05;
    internal bool option06;
    internal bool option07;
    internal bool option08;
    internal bool option09;
    internal bool option10;
    internal bool option11;
    internal bool option12;
    internal bool option13;
    internal bool option14;
    internal bool option15;
    internal bool option16;
    internal bool option17;
    internal bool option18;
    internal bool option19;
    internal bool option20;
    internal bool option21;
    internal int[] orderA;
    internal int[] orderB;
    internal int[] orderC;
    internal int[] orderD;
    internal int[] orderE;
    internal int[] orderF;
    /// <summary>
    /// Raw bytes written after the six order arrays. Like items and rules, this is not a
    /// constructor parameter, so SetBlob must be called before WriteTo if the bytes should be
    /// stored.
    /// </summary>
    internal byte[] blob;
    /// <summary>
    /// Leaves every field at its default value; ReadFrom relies on this and then overwrites all
    /// fields from the stream.
    /// </summary>
    public CatalogItemData() { }
    /// <summary>
    /// Copies each argument into the field of the same name and passes SL and payload to the base
    /// constructor. The parameter order matches neither the field order nor the wire order in
    /// WriteTo, so bind arguments carefully. items, rules and blob stay null here.
    /// </summary>
    public CatalogItemData(int SL, byte[] payload, int version, string title,
        string description, bool isActive, bool isVisible, bool isLocked,
        bool isRequired, bool isMultiline, bool isSearchable, ViewMode kind,
        bool isHidden, ViewMode category, bool isSealed, EditMode2 mode,
        ViewMode status, EditMode2 scope, bool isReadOnly, bool isEnabled,
        bool isShared, ViewMode type, bool option01, bool isExported,
        bool option02, bool option03, bool option04, bool option05,
        bool option06, bool option07, bool option08, bool option09,
        bool option10, bool option11, bool option12, bool option13,
        bool option14, bool option15, bool option16, bool option17,
        bool option18, bool option19, bool option20, bool option21,
        int[] orderA, int[] orderB, int[] orderC, int[] orderD,
        int[] orderE, int[] orderF)
        : base(SL, payload)
    {
        this.version = version;
        this.title = title;
        this.description = description;
        this.isActive = isActive;
        this.isVisible = isVisible;
        this.isLocked = isLocked;
        this.isReadOnly = isReadOnly;
        this.isEnabled = isEnabled;
        this.isRequired = isRequired;
        this.isMultiline = isMultiline;
        this.isSearchable = isSearchable;
        this.kind = kind;
        this.isHidden = isHidden;
        this.category = category;
        this.isSealed = isSealed;
        this.mode = mode;
        this.status = status;
        this.scope = scope;
        this.isShared = isShared;
        this.type = type;
        this.option01 = option01;
        this.isExported = isExported;
        this.option02 = option02;
        this.option03 = option03;
        this.option04 = option04;
        this.option05 = option05;
        this.option06 = option06;
        this.option07 = option07;
        this.option08 = option08;
        this.option09 = option09;
        this.option10 = option10;
        this.option11 = option11;
        this.option12 = option12;
        this.option13 = option13;
        this.option14 = option14;
        this.option15 = option15;
        this.option16 = option16;
        this.option17 = option17;
        this.option18 = option18;
        this.option19 = option19;
        this.option20 = option20;
        this.option21 = option21;
        this.orderA = orderA;
        this.orderB = orderB;
        this.orderC = orderC;
        this.orderD = orderD;
        this.orderE = orderE;
        this.orderF = orderF;
    }
    /// <summary>
    /// Returns the stored array itself, so changes the caller makes to it show up in the next
    /// WriteTo.
    /// </summary>
    public byte[] GetBlob() { return blob; }
    public void SetBlob(byte[] Item) { this.blob = Item; }
    public int[] GetOrderB() { return orderB; }
    public int[] GetOrderA() { return orderA; }
    public int[] GetOrderC() { return orderC; }
    public int[] GetOrderE() { return orderE; }
    public int[] GetOrderD() { return orderD; }
    public int[] GetOrderF() { return orderF; }
    public int GetVersion() { return version; }
    public string GetTitle() { return title; }
    /// <summary>
    /// Hides object.GetType with new. It returns the type field only when called through a
    /// CatalogItemData reference; through an object or base reference the runtime System.Type is
    /// returned instead.
    /// </summary>
    public new ViewMode GetType() { return type; }
    public SlotRange[] GetItems() { return items; }
    public void SetItems(SlotRange[] Item) { this.items = Item; }
    public FlagRecord[] GetRules() { return rules; }
    public void SetRules(FlagRecord[] Item) { this.rules = Item; }
    public string GetDescription() { return description; }
    public bool GetIsActive() { return isActive; }
    public bool GetIsVisible() { return isVisible; }
    public bool GetIsLocked() { return isLocked; }
    public bool GetOption01() { return option01; }
    public bool GetIsRequired() { return isRequired; }
    public bool GetIsMultiline() { return isMultiline; }
    public bool GetIsSearchable() { return isSearchable; }
    public ViewMode GetKind() { return kind; }
    public bool GetIsHidden() { return isHidden; }
    public ViewMode GetCategory() { return category; }
    public bool GetIsSealed() { return isSealed; }
    public bool GetIsShared() { return isShared; }
    public EditMode2 GetMode() { return mode; }
    public ViewMode GetStatus() { return status; }
    public EditMode2 GetScope() { return scope; }
    public bool GetIsReadOnly() { return isReadOnly; }
    public bool GetIsEnabled() { return isEnabled; }
    public bool GetIsExported() { return isExported; }
    public bool GetOption02() { return option02; }
    public bool GetOption03() { return option03; }
    public bool GetOption04() { return option04; }
    public bool GetOption05() { return option05; }
    public bool GetOption06() { return option06; }
    public bool GetOption07() { return option07; }
    public bool GetOption08() { return option08; }
    public bool GetOption09() { return option09; }
    public bool GetOption10() { return option10; }
    public bool GetOption11() { return option11; }
    public bool GetOption12() { return option12; }
    public bool GetOption13() { return option13; }
    public bool GetOption14() { return option14; }
    public bool GetOption15() { return option15; }
    public bool GetOption16() { return option16; }
    public bool GetOption17() { return option17; }
    public bool GetOption18() { return option18; }
    public bool GetOption19() { return option19; }
    public bool GetOption20() { return option20; }
    public bool GetOption21() { return option21; }
    /// <summary>
    /// Writes the fields in a fixed order with no names or tags, so position alone identifies each
    /// value, and RestoreDataFrom must read them back in exactly this sequence.
    /// </summary>
    public void WriteTo(BinaryWriter bw)
    {
        bw.Write(version);
        // A leading byte of 0 marks a null string and 1 marks a present one, so null and empty
        // strings can be told apart on read.
        if (title == null)
            bw.Write((byte)0);
        else
        {
            bw.Write((byte)1);
            bw.Write(title);
        }
        if (description == null)
            bw.Write((byte)0);
        else
        {
            bw.Write((byte)1);
            bw.Write(description);
        }
        // Each bool takes one byte. isReadOnly and isEnabled are written at this point even though
        // they come later in the constructor's parameter list.
        bw.Write(isActive);
        bw.Write(isVisible);
        bw.Write(isLocked);
        bw.Write(isReadOnly);
        bw.Write(isEnabled);
        bw.Write(isRequired);
        bw.Write(isMultiline);
        bw.Write(isSearchable);
        bw.Write(isShared);
        // Enum values are written as their underlying int, so renumbering a ViewMode or EditMode2
        // member changes what old records decode to.
        bw.Write((int)kind);
        bw.Write(isHidden);
        bw.Write((int)category);
        bw.Write(isSealed);
        bw.Write(isExported);
        bw.Write((int)mode);
        bw.Write((int)status);
        bw.Write((int)scope);
        // A length of -1 stands for a null array, while an empty array writes 0 and no elements.
        if (items == null)
            bw.Write((int)(-1));
        else
        {
            // The length is written before the elements so the reader can allocate the array at
            // the right size.
            bw.Write(items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                // Each element has its own presence byte; a present element is followed by Index,
                // Start and End, matching the three ReadInt32 calls in RestoreDataFrom.
                if (items[i] == null)
                    bw.Write((byte)0);
                else
                {
                    bw.Write((byte)1);
                    bw.Write(items[i].Index);
                    bw.Write((int)(items[i].Start));
                    bw.Write((int)(items[i].End));
                }
            }
        }
        // type sits between items and rules in the stream, not in its place in the field list; the
        // reader uses the same position.
        bw.Write((int)type);
        if (rules == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(rules.Length);
            for (int i = 0; i < rules.Length; i++)
            {
                if (rules[i] == null)
                    bw.Write((byte)0);
                else
                {
                    bw.Write((byte)1);
                    bw.Write(rules[i].FieldID);
                    bw.Write(rules[i].Checked);
                }
            }
        }
        bw.Write(option01);
        bw.Write(option02);
        bw.Write(option03);
        bw.Write(option04);
        bw.Write(option05);
        bw.Write(option06);
        bw.Write(option07);
        bw.Write(option08);
        bw.Write(option09);
        bw.Write(option10);
        bw.Write(option11);
        bw.Write(option12);
        bw.Write(option13);
        bw.Write(option14);
        bw.Write(option15);
        bw.Write(option16);
        bw.Write(option17);
        bw.Write(option18);
        bw.Write(option19);
        bw.Write(option20);
        bw.Write(option21);
        // Each order array is written as a length followed by raw ints. Null writes -1 (4 bytes),
        // an empty array writes 0, and {5, 7} writes 2, 5, 7 as 12 bytes.
        if (orderA == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(orderA.Length);
            for (int i = 0; i < orderA.Length; i++)
                bw.Write(orderA[i]);
        }
        if (orderB == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(orderB.Length);
            for (int i = 0; i < orderB.Length; i++)
                bw.Write(orderB[i]);
        }
        if (orderC == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(orderC.Length);
            for (int i = 0; i < orderC.Length; i++)
                bw.Write(orderC[i]);
        }
        if (orderD == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(orderD.Length);
            for (int i = 0; i < orderD.Length; i++)
                bw.Write(orderD[i]);
        }
        if (orderE == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(orderE.Length);
            for (int i = 0; i < orderE.Length; i++)
                bw.Write(orderE[i]);
        }
        if (orderF == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(orderF.Length);
            for (int i = 0; i < orderF.Length; i++)
                bw.Write(orderF[i]);
        }

        // The blob is written as its length followed by the bytes verbatim, with -1 for null.
        if (blob == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(blob.Length);
            bw.Write(blob, 0, blob.Length);
        }
        // The inherited revision and payload close the record, so after WriteTo the writer is
        // positioned right after the payload bytes.
        bw.Write(revision);
        if (payload == null)
            bw.Write((int)(-1));
        else
        {
            bw.Write(payload.Length);
            bw.Write(payload, 0, payload.Length);
        }
    }
    /// <summary>
    /// Static factory: it builds an empty instance and lets RestoreDataFrom fill it. The reader is
    /// left just after this record, so several records can be read back to back.
    /// </summary>
    public static CatalogItemData ReadFrom(BinaryReader br)
    {
        CatalogItemData ToReturn = new CatalogItemData();
        ToReturn.RestoreDataFrom(br);
        return ToReturn;
    }
    /// <summary>
    /// Mirrors WriteTo step by step. On a truncated stream, the BinaryReader read calls throw
    /// EndOfStreamException, which passes through ReadFrom, so no partly filled object is returned.
    /// </summary>
    void RestoreDataFrom(BinaryReader br)
    {
        this.version = br.ReadInt32();
        // Any nonzero marker byte is treated as present, not only 1.
        if (br.ReadByte() == 0)
            this.title = null;
        else
            this.title = br.ReadString();
        if (br.ReadByte() == 0)
            this.description = null;
        else
            this.description = br.ReadString();
        this.isActive = br.ReadBoolean();
        this.isVisible = br.ReadBoolean();
        this.isLocked = br.ReadBoolean();
        this.isReadOnly = br.ReadBoolean();
        this.isEnabled = br.ReadBoolean();
        this.isRequired = br.ReadBoolean();
        this.isMultiline = br.ReadBoolean();
        this.isSearchable = br.ReadBoolean();
        this.isShared = br.ReadBoolean();
        // Casting an int to an enum does not check it against the defined members, so unknown
        // values from the stream are kept as they are.
        this.kind = (ViewMode)br.ReadInt32();
        this.isHidden = br.ReadBoolean();
        this.category = (ViewMode)br.ReadInt32();
        this.isSealed = br.ReadBoolean();
        this.isExported = br.ReadBoolean();
        this.mode = (EditMode2)br.ReadInt32();
        this.status = (ViewMode)br.ReadInt32();
        this.scope = (EditMode2)br.ReadInt32();
        int ItemsLength = br.ReadInt32();
        // Any negative length, not only -1, is read as a null array.
        if (ItemsLength < 0)
            this.items = null;
        else
        {
            this.items = new SlotRange[ItemsLength];
            for (int i = 0; i < ItemsLength; i++)
            {
                if (br.ReadByte() == 0)
                    items[i] = null;
                else
                {
                    this.items[i] = new SlotRange();
                    this.items[i].Index = br.ReadInt32();
                    // Start and End are rebuilt as EditMode2 values from the Int32s WriteTo
                    // produced.
                    this.items[i].Start = (EditMode2)br.ReadInt32();
                    this.items[i].End = (EditMode2)br.ReadInt32();
                }
            }
        }
        // Read at the same position WriteTo wrote it, between items and rules.
        this.type = (ViewMode)br.ReadInt32();
        int RulesLength = br.ReadInt32();
        if (RulesLength < 0)
            this.rules = null;
        else
        {
            // Each present FlagRecord is rebuilt from an Int32 FieldID and a Boolean Checked.
            this.rules = new FlagRecord[RulesLength];
            for (int i = 0; i < RulesLength; i++)
            {
                if (br.ReadByte() == 0)
                    rules[i] = null;
                else
                {
                    this.rules[i] = new FlagRecord();
                    this.rules[i].FieldID = br.ReadInt32();
                    this.rules[i].Checked = br.ReadBoolean();
                }
            }
        }
        // The 21 option flags are read in numeric order, matching WriteTo.
        this.option01 = br.ReadBoolean();
        this.option02 = br.ReadBoolean();
        this.option03 = br.ReadBoolean();
        this.option04 = br.ReadBoolean();
        this.option05 = br.ReadBoolean();
        this.option06 = br.ReadBoolean();
        this.option07 = br.ReadBoolean();
        this.option08 = br.ReadBoolean();
        this.option09 = br.ReadBoolean();
        this.option10 = br.ReadBoolean();
        this.option11 = br.ReadBoolean();
        this.option12 = br.ReadBoolean();
        this.option13 = br.ReadBoolean();
        this.option14 = br.ReadBoolean();
        this.option15 = br.ReadBoolean();
        this.option16 = br.ReadBoolean();
        this.option17 = br.ReadBoolean();
        this.option18 = br.ReadBoolean();
        this.option19 = br.ReadBoolean();
        this.option20 = br.ReadBoolean();
        this.option21 = br.ReadBoolean();
        // The six order arrays follow in A to F order, each as a length where a negative value
        // means null.
        int OrderALength = br.ReadInt32();
        if (OrderALength < 0)
            this.orderA = null;
        else
        {
            this.orderA = new int[OrderALength];
            for (int i = 0; i < OrderALength; i++)
            {
                this.orderA[i] = br.ReadInt32();
            }
        }
        int OrderBLength = br.ReadInt32();
        if (OrderBLength < 0)
            this.orderB = null;
        else
        {
            this.orderB = new int[OrderBLength];
            for (int i = 0; i < OrderBLength; i++)
            {
                this.orderB[i] = br.ReadInt32();
            }
        }
        int OrderCLength = br.ReadInt32();
        if (OrderCLength < 0)
            this.orderC = null;
        else
        {
            this.orderC = new int[OrderCLength];
            for (int i = 0; i < OrderCLength; i++)
            {
                this.orderC[i] = br.ReadInt32();
            }
        }
        int OrderDLength = br.ReadInt32();
        if (OrderDLength < 0)
            this.orderD = null;
        else
        {
            this.orderD = new int[OrderDLength];
            for (int i = 0; i < OrderDLength; i++)
            {
                this.orderD[i] = br.ReadInt32();
            }
        }
        int OrderELength = br.ReadInt32();
        if (OrderELength < 0)
            this.orderE = null;
        else
        {
            this.orderE = new int[OrderELength];
            for (int i = 0; i < OrderELength; i++)
            {
                this.orderE[i] = br.ReadInt32();
            }
        }
        int OrderFLength = br.ReadInt32();
        if (OrderFLength < 0)
            this.orderF = null;
        else
        {
            this.orderF = new int[OrderFLength];
            for (int i = 0; i < OrderFLength; i++)
            {
                this.orderF[i] = br.ReadInt32();
            }
        }

        // BinaryReader.ReadBytes returns a shorter array if the stream ends early, so blob can end
        // up shorter than BlobLength instead of the read throwing.
        int BlobLength = br.ReadInt32();
        if (BlobLength < 0)
            this.blob = null;
        else
        {
            this.blob = new byte[BlobLength];
            this.blob = br.ReadBytes(BlobLength);
        }
        // revision and payload belong to the base class and are restored last, matching the tail
        // of WriteTo.
        this.revision = br.ReadInt32();
        int PayloadLength = br.ReadInt32();
        if (PayloadLength < 0)
            this.payload = null;
        else
        {
            this.payload = new byte[PayloadLength];
            this.payload = br.ReadBytes(PayloadLength);
        }
    }
}
