/// <summary>
/// Login dialog, querying user name and password
/// </summary>
public sealed class LoginForm : System.Windows.Forms.Form
{
private LoginInfo loginInfo;
private System.ComponentModel.IContainer components;
private System.Windows.Forms.Label userLabel;
private System.Windows.Forms.Label passwordLabel;
private System.Windows.Forms.Button cancelButton;
private System.Windows.Forms.Button okButton;
private System.Windows.Forms.TextBox userTextBox;
private System.Windows.Forms.TextBox passwordTextBox;
private System.Windows.Forms.CheckBox savePasswordCheckBox;

private LoginForm()
{
InitializeComponent();
passwordTextBox.PasswordChar = '●';
AlignControls();
} // LoginForm

private void AlignControls()
{
this.SuspendLayout();
ControlBinding[] bindings = new ControlBinding[3];
ControlBinding userBinding = new ControlBinding();
userBinding.SetLabel(userLabel);
userBinding.SetControl(userTextBox);
bindings[0] = userBinding;
ControlBinding passwordBinding = new ControlBinding();
passwordBinding.SetLabel(passwordLabel);
passwordBinding.SetControl(passwordTextBox);
bindings[1] = passwordBinding;
ControlBinding savePasswordBinding = new ControlBinding();
savePasswordBinding.SetLabel(null);
savePasswordBinding.SetControl(savePasswordCheckBox);
bindings[2] = savePasswordBinding;
ControlLayout.AlignLabels(bindings);
this.ResumeLayout(true);
} // AlignControls

private void OkButtonClick(object sender, System.EventArgs e)
{
loginInfo = new LoginInfo();
loginInfo.UserName = userTextBox.Text;
loginInfo.Password = passwordTextBox.Text;
System.Security.Cryptography.SHA1Managed sha = new System.Security.Cryptography.SHA1Managed();
byte[] passwordBytes = System.Text.Encoding.Unicode.GetBytes(passwordTextBox.Text);
loginInfo.PasswordHash = sha.ComputeHash(passwordBytes);
DialogResult = System.Windows.Forms.DialogResult.OK;
AppContext.SetSavePassword(savePasswordCheckBox.Checked);
Close();
} // OkButtonClick

/// <summary>
/// Application-level modal dialog for querying
/// user's password
/// </summary>
/// <returns>
/// null, if password entering was canceled by user. Otherwise, the structure
/// with query result
/// </returns>
public static LoginInfo ShowLogin()
{
using (LoginForm form = new LoginForm())
{
if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
{
return null;
}
return form.loginInfo;
}
} // ShowLogin

private void LoginFormLoad(object sender, System.EventArgs e)
{
userTextBox.Text = TortaRo.Presentation.Properties.Settings.Default.LastLogginedUser;
this.ActiveControl = passwordTextBox;
savePasswordCheckBox.Checked = TortaRo.Presentation.Properties.Settings.Default.SavePassword;
string storedPassword = AppContext.GetStoredPassword();
if (storedPassword != null)
{
passwordTextBox.Text = storedPassword;
OkButtonClick(sender, e);
}
} // LoginFormLoad

protected override void Dispose(bool disposing)
{
if (disposing && components != null)
{
components.Dispose();
}
base.Dispose(disposing);
} // Dispose

private void InitializeComponent()
{
System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
userLabel = new System.Windows.Forms.Label();
passwordLabel = new System.Windows.Forms.Label();
cancelButton = new System.Windows.Forms.Button();
okButton = new System.Windows.Forms.Button();
userTextBox = new System.Windows.Forms.TextBox();
passwordTextBox = new System.Windows.Forms.TextBox();
savePasswordCheckBox = new System.Windows.Forms.CheckBox();
this.SuspendLayout();
userLabel.AutoSize = true;
userLabel.Location = new System.Drawing.Point(12, 9);
userLabel.Name = ResourceStore.ResolveString(-415538653);
userLabel.Size = new System.Drawing.Size(41, 13);
userLabel.TabIndex = 0;
userLabel.Text = UiText.UserLabel() + ResourceStore.ResolveString(-415535698);
passwordLabel.AutoSize = true;
passwordLabel.Location = new System.Drawing.Point(5, 37);
passwordLabel.Name = ResourceStore.ResolveString(-415538640);
passwordLabel.Size = new System.Drawing.Size(48, 13);
passwordLabel.TabIndex = 1;
passwordLabel.Text = UiText.PasswordLabel() + ResourceStore.ResolveString(-415535698);
cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
cancelButton.Image = (System.Drawing.Image)Images.CancelIcon();
cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
cancelButton.Location = new System.Drawing.Point(240, 81);
cancelButton.Name = ResourceStore.ResolveString(-415536299);
cancelButton.Size = new System.Drawing.Size(86, 23);
cancelButton.TabIndex = 3;
cancelButton.Text = UiText.CancelText();
cancelButton.UseVisualStyleBackColor = true;
cancelButton.Click += (sender, e) =>
{
DialogResult = System.Windows.Forms.DialogResult.Cancel;
Close();
};
okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
okButton.Image = (System.Drawing.Image)Images.OkIcon();
okButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
okButton.Location = new System.Drawing.Point(147, 81);
okButton.Name = ResourceStore.ResolveString(-415536728);
okButton.Size = new System.Drawing.Size(87, 23);
okButton.TabIndex = 2;
okButton.Text = UiText.OkText();
okButton.UseVisualStyleBackColor = true;
okButton.Click += new System.EventHandler(OkButtonClick);
userTextBox.Location = new System.Drawing.Point(59, 6);
userTextBox.Name = ResourceStore.ResolveString(-415536486);
userTextBox.Size = new System.Drawing.Size(245, 20);
userTextBox.TabIndex = 0;
passwordTextBox.Location = new System.Drawing.Point(59, 34);
passwordTextBox.Name = ResourceStore.ResolveString(-415536019);
passwordTextBox.PasswordChar = '*';
passwordTextBox.Size = new System.Drawing.Size(245, 20);
passwordTextBox.TabIndex = 1;
savePasswordCheckBox.AutoSize = true;
savePasswordCheckBox.Location = new System.Drawing.Point(59, 60);
savePasswordCheckBox.Name = ResourceStore.ResolveString(-415540051);
savePasswordCheckBox.Size = new System.Drawing.Size(118, 17);
savePasswordCheckBox.TabIndex = 4;
savePasswordCheckBox.Text = UiText.SavePasswordText();
savePasswordCheckBox.UseVisualStyleBackColor = true;
AcceptButton = okButton;
this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
CancelButton = cancelButton;
ClientSize = new System.Drawing.Size(338, 116);
this.Controls.Add(savePasswordCheckBox);
this.Controls.Add(passwordTextBox);
this.Controls.Add(userTextBox);
this.Controls.Add(okButton);
this.Controls.Add(cancelButton);
this.Controls.Add(passwordLabel);
this.Controls.Add(userLabel);
FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
Icon = (System.Drawing.Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
MaximizeBox = false;
MinimizeBox = false;
this.Name = ResourceStore.ResolveString(-415540048);
StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
this.Text = UiText.LoginTitle();
Load += new System.EventHandler(LoginFormLoad);
this.ResumeLayout(false);
this.PerformLayout();
} // InitializeComponent
} // LoginForm

internal sealed class ErrorCodeException : ResultBase
{
private int errorCode = -1;

public ErrorCodeException(DatabaseErrorCode code, System.Exception inner) : base(code, inner)
{
} // ErrorCodeException

public ErrorCodeException(int errorCode) : base(DatabaseErrorCode.NoError, null)
{
this.errorCode = errorCode;
} // ErrorCodeException

public int GetId()
{
return errorCode;
} // GetId

public override object GetData()
{
return errorCode;
} // GetData

public override object[] GetParameters()
{
return null;
} // GetParameters

public override ViewMode2 GetViewMode()
{
return ViewMode2.Single;
} // GetViewMode

public override AccessPermission GetOperation()
{
return AccessPermission.ReportRequestInsert;
} // GetOperation

public override PermissionTarget GetChangeScope()
{
return PermissionTarget.ReportAdd;
} // GetChangeScope
} // ErrorCodeException

/// <summary>
/// Toolstrip item, hosting tree view
/// </summary>
public sealed class TreeViewHost : System.Windows.Forms.ToolStripControlHost
{
public TreeViewHost() : base(new System.Windows.Forms.TreeView())
{
} // TreeViewHost

public System.Windows.Forms.TreeView GetTreeView()
{
return Control as System.Windows.Forms.TreeView;
} // GetTreeView
} // TreeViewHost

internal sealed class DefaultMessage : ResourceStrings2
{
public DefaultMessage()
{
} // DefaultMessage
} // DefaultMessage

internal sealed class CommandRequest : NodeBase
{
public CommandRequest()
{
} // CommandRequest
} // CommandRequest

public sealed class ReportDefinition : NodeBase
{
internal int Kind;
internal string Title;
internal System.Nullable<int> ParentId;
internal string Caption;
internal string Code;
internal ColumnOptions DefaultRule;
internal ColumnOptions ActiveRule;
internal ColumnOptions FallbackRule;
internal ColumnOptions OverrideRule;
internal ColumnOptions ExtraRule;
internal ColumnOptions OwnerRule;
internal ColumnOptions ReferenceRule;
internal ColumnInfo[] Blocks;
internal ReportColumnInfo[] Entries;
internal int[] Indexes;
internal int[] Offsets;
internal int[] Lengths;
internal int[] Widths;
internal int[] Heights;
internal int[] Flags;
internal int[] Marks;
internal int[] Orders;
internal int[] Sizes;
internal int[] Counts;
internal int[] Keys;
internal int[] Groups;
internal int[] Tags;
internal int[] Weights;
internal SelectionMode2 PrimaryLevel;
internal SelectionMode2 SecondaryLevel;
internal SelectionMode Status;
internal TotalMode Mode;
internal bool IsEnabled;

public ReportDefinition()
{
} // ReportDefinition

public ReportDefinition(int kind, string title, System.Nullable<int> parentId, string caption, string code, ColumnOptions defaultRule, ColumnOptions activeRule, ColumnOptions fallbackRule, ColumnOptions overrideRule, ColumnOptions extraRule, ColumnInfo[] blocks, ReportColumnInfo[] entries, int[] indexes, int[] offsets, int[] lengths, int[] widths, int[] heights, int[] flags, int[] marks, int[] orders, int[] sizes, int[] counts, ColumnOptions ownerRule, int[] keys, int[] groups, SelectionMode2 primaryLevel, SelectionMode2 secondaryLevel, SelectionMode status, TotalMode mode, int[] tags, int[] weights, ColumnOptions referenceRule, bool isEnabled)
{
Kind = kind;
Title = title;
ParentId = parentId;
Caption = caption;
Code = code;
DefaultRule = defaultRule;
ActiveRule = activeRule;
FallbackRule = fallbackRule;
OverrideRule = overrideRule;
ExtraRule = extraRule;
Blocks = blocks;
Entries = entries;
Indexes = indexes;
Offsets = offsets;
Lengths = lengths;
Widths = widths;
Heights = heights;
Flags = flags;
Marks = marks;
Orders = orders;
Sizes = sizes;
Counts = counts;
OwnerRule = ownerRule;
Keys = keys;
Groups = groups;
PrimaryLevel = primaryLevel;
SecondaryLevel = secondaryLevel;
Status = status;
Mode = mode;
Tags = tags;
Weights = weights;
ReferenceRule = referenceRule;
IsEnabled = isEnabled;
} // ReportDefinition

public static bool IsValidMode(TotalMode mode)
{
int value = (int)mode;
if (value < 0)
{
return false;
}
if (value > 2)
{
return false;
}
return true;
} // IsValidMode

public static bool IsValidLevel(SelectionMode2 level)
{
int value = (int)level;
if (value < 0)
{
return false;
}
if (value > 2)
{
return false;
}
return true;
} // IsValidLevel

public static bool IsValidStatus(SelectionMode status)
{
int value = (int)status;
if (value < 0)
{
return false;
}
if (value > 4)
{
return false;
}
return true;
} // IsValidStatus

public int[] GetIndexes()
{
return Indexes;
} // GetIndexes

public int[] GetOffsets()
{
return Offsets;
} // GetOffsets

public int[] GetLengths()
{
return Lengths;
} // GetLengths

public int[] GetWidths()
{
return Widths;
} // GetWidths

public int[] GetHeights()
{
return Heights;
} // GetHeights

public int[] GetFlags()
{
return Flags;
} // GetFlags

public int[] GetMarks()
{
return Marks;
} // GetMarks

public int[] GetOrders()
{
return Orders;
} // GetOrders

public int[] GetSizes()
{
return Sizes;
} // GetSizes

public int[] GetCounts()
{
return Counts;
} // GetCounts

public int[] GetKeys()
{
return Keys;
} // GetKeys

public int[] GetGroups()
{
return Groups;
} // GetGroups

public int[] GetTags()
{
return Tags;
} // GetTags

public int[] GetWeights()
{
return Weights;
} // GetWeights

public ReportColumnInfo[] GetEntries()
{
return Entries;
} // GetEntries

public ColumnInfo[] GetBlocks()
{
return Blocks;
} // GetBlocks

public ColumnOptions GetDefaultRule()
{
return DefaultRule;
} // GetDefaultRule

public ColumnOptions GetActiveRule()
{
return ActiveRule;
} // GetActiveRule

public ColumnOptions GetFallbackRule()
{
return FallbackRule;
} // GetFallbackRule

public ColumnOptions GetOverrideRule()
{
return OverrideRule;
} // GetOverrideRule

public ColumnOptions GetExtraRule()
{
return ExtraRule;
} // GetExtraRule

public ColumnOptions GetOwnerRule()
{
return OwnerRule;
} // GetOwnerRule

public ColumnOptions GetReferenceRule()
{
return ReferenceRule;
} // GetReferenceRule

public int GetKind()
{
return Kind;
} // GetKind

public string GetTitle()
{
return Title;
} // GetTitle

public System.Nullable<int> GetParentId()
{
return ParentId;
} // GetParentId

public string GetCaption()
{
return Caption;
} // GetCaption

public string GetCode()
{
return Code;
} // GetCode

public SelectionMode2 GetPrimaryLevel()
{
return PrimaryLevel;
} // GetPrimaryLevel

public SelectionMode2 GetSecondaryLevel()
{
return SecondaryLevel;
} // GetSecondaryLevel

public SelectionMode GetStatus()
{
return Status;
} // GetStatus

public TotalMode GetMode()
{
return Mode;
} // GetMode

public bool GetIsEnabled()
{
return IsEnabled;
} // GetIsEnabled
} // ReportDefinition

internal sealed class ItemRecord : ItemBase
{
internal PlaceholderRecord Item;
internal string Text;

public ItemRecord()
{
} // ItemRecord

public ItemRecord(ResultCode code, string description, PlaceholderRecord item) : base(code, description)
{
Item = item;
} // ItemRecord

public ItemRecord(ResultCode code, string description, PlaceholderRecord item, string text) : base(code, description)
{
Item = item;
Text = text;
} // ItemRecord

public string GetText()
{
return Text;
} // GetText

public override ViewMode2 Cardinality
{
get
{
return ViewMode2.Single;
}
} // Cardinality

public override object Content
{
get
{
return Item;
}
} // Content

public PlaceholderRecord GetItem()
{
return Item;
} // GetItem

public void Write(System.IO.BinaryWriter writer)
{
if (Item == null)
{
writer.Write((byte)0);
}
else
{
writer.Write((byte)1);
}
if (Text == null)
{
writer.Write((byte)0);
}
else
{
writer.Write((byte)1);
writer.Write(Text);
}
writer.Write((int)Mode2);
if (Description == null)
{
writer.Write((byte)0);
return;
}
writer.Write((byte)1);
writer.Write(Description);
} // Write

public static ItemRecord Read(System.IO.BinaryReader reader)
{
ItemRecord record = new ItemRecord();
record.ReadFrom(reader);
return record;
} // Read

private void ReadFrom(System.IO.BinaryReader reader)
{
if (reader.ReadByte() == 0)
{
Item = null;
}
else
{
Item = new PlaceholderRecord();
}
if (reader.ReadByte() == 0)
{
Text = null;
}
else
{
Text = reader.ReadString();
}
Mode2 = (ResultCode)reader.ReadInt32();
if (reader.ReadByte() == 0)
{
Description = null;
return;
}
Description = reader.ReadString();
} // ReadFrom
} // ItemRecord

internal sealed class RecordEntry : ItemBase
{
internal QueryRequest2 Record;

public RecordEntry()
{
} // RecordEntry

public RecordEntry(ResultCode code, string description, QueryRequest2 record) : base(code, description)
{
Record = record;
} // RecordEntry

public override ViewMode2 Cardinality
{
get
{
return ViewMode2.Single;
}
} // Cardinality

public override object Content
{
get
{
return Record;
}
} // Content

public QueryRequest2 GetRecord()
{
return Record;
} // GetRecord

public void Write(System.IO.BinaryWriter writer)
{
if (Record == null)
{
writer.Write((byte)0);
}
else
{
writer.Write((byte)1);
writer.Write(Record.includeArchived);
if (Record.searchText == null)
{
writer.Write((byte)0);
}
else
{
writer.Write((byte)1);
writer.Write(Record.searchText);
}
writer.Write(Record.pageIndex);
if (Record.sortField == null)
{
writer.Write((byte)0);
}
else
{
writer.Write((byte)1);
writer.Write(Record.sortField);
}
if (Record.parentId.HasValue)
{
writer.Write((byte)1);
writer.Write(Record.parentId.Value);
}
else
{
writer.Write((byte)0);
}
if (Record.filterValue == null)
{
writer.Write((byte)0);
}
else
{
writer.Write((byte)1);
writer.Write(Record.filterValue);
}
writer.Write((int)Record.criteria);
}
writer.Write((int)Mode2);
if (Description == null)
{
writer.Write((byte)0);
return;
}
writer.Write((byte)1);
writer.Write(Description);
} // Write

public static RecordEntry Read(System.IO.BinaryReader reader)
{
RecordEntry entry = new RecordEntry();
entry.ReadFrom(reader);
return entry;
} // Read

private void ReadFrom(System.IO.BinaryReader reader)
{
if (reader.ReadByte() == 0)
{
Record = null;
}
else
{
Record = new QueryRequest2();
Record.includeArchived = reader.ReadBoolean();
if (reader.ReadByte() == 0)
{
Record.searchText = null;
}
else
{
Record.searchText = reader.ReadString();
}
Record.pageIndex = reader.ReadInt32();
if (reader.ReadByte() == 0)
{
Record.sortField = null;
}
else
{
Record.sortField = reader.ReadString();
}
if (reader.ReadByte() != 0)
{
Record.parentId = reader.ReadInt32();
}
else
{
Record.parentId = null;
}
if (reader.ReadByte() == 0)
{
Record.filterValue = null;
}
else
{
Record.filterValue = reader.ReadString();
}
Record.criteria = (CatalogKind)reader.ReadInt32();
}
Mode2 = (ResultCode)reader.ReadInt32();
if (reader.ReadByte() == 0)
{
Description = null;
return;
}
Description = reader.ReadString();
} // ReadFrom
} // RecordEntry

internal sealed class FlaggedPayload : BinaryPayload2
{
internal byte Level;
internal bool IsActive;
internal short Code = -1;

public FlaggedPayload()
{
} // FlaggedPayload

public FlaggedPayload(int id, byte[] payload, short code, byte level, bool isActive) : base(id, payload)
{
Code = code;
Level = level;
IsActive = isActive;
} // FlaggedPayload

public short GetCode()
{
return Code;
} // GetCode

public byte GetLevel()
{
return Level;
} // GetLevel

public bool GetIsActive()
{
return IsActive;
} // GetIsActive

public void Write(System.IO.BinaryWriter writer)
{
writer.Write(Code);
writer.Write(Level);
writer.Write(IsActive);
writer.Write(revision);
if (payload == null)
{
writer.Write(-1);
return;
}
writer.Write(payload.Length);
writer.Write(payload, 0, payload.Length);
} // Write

public static FlaggedPayload Read(System.IO.BinaryReader reader)
{
FlaggedPayload result = new FlaggedPayload();
result.ReadFrom(reader);
return result;
} // Read

private void ReadFrom(System.IO.BinaryReader reader)
{
Code = reader.ReadInt16();
Level = reader.ReadByte();
IsActive = reader.ReadBoolean();
revision = reader.ReadInt32();
int length = reader.ReadInt32();
if (length < 0)
{
payload = null;
return;
}
payload = reader.ReadBytes(length);
} // ReadFrom
} // FlaggedPayload

internal sealed class QueryRequest : NodeBase
{
public QueryRequest()
{
} // QueryRequest
} // QueryRequest

public sealed class ValuePicker : System.Windows.Forms.UserControl
{
private event System.EventHandler valueChanged;
private bool suppressClick;
private event System.EventHandler browseRequested;
private System.ComponentModel.IContainer components;
private System.Windows.Forms.Button browseButton;
private System.Windows.Forms.TextBox valueTextBox;
private System.Nullable<int> selectedId = null;

public ValuePicker()
{
InitializeComponent();
} // ValuePicker

public void AddValueChanged(System.EventHandler handler)
{
valueChanged += handler;
} // AddValueChanged

public void RemoveValueChanged(System.EventHandler handler)
{
valueChanged -= handler;
} // RemoveValueChanged

public void AddBrowseRequested(System.EventHandler handler)
{
browseRequested += handler;
} // AddBrowseRequested

public void RemoveBrowseRequested(System.EventHandler handler)
{
browseRequested -= handler;
} // RemoveBrowseRequested

public string GetText()
{
return valueTextBox.Text;
} // GetText

public void SetText(string text)
{
valueTextBox.Text = text;
} // SetText

public System.Nullable<int> GetSelectedId()
{
return selectedId;
} // GetSelectedId

public void SetSelectedId(System.Nullable<int> id)
{
selectedId = id;
System.EventHandler handler = valueChanged;
if (handler != null)
{
handler(this, System.EventArgs.Empty);
}
} // SetSelectedId

public bool GetSuppressClick()
{
return suppressClick;
} // GetSuppressClick

public void SetSuppressClick(bool suppress)
{
suppressClick = suppress;
} // SetSuppressClick

protected override void Dispose(bool disposing)
{
if (disposing && components != null)
{
components.Dispose();
}
base.Dispose(disposing);
} // Dispose

private void InitializeComponent()
{
browseButton = new System.Windows.Forms.Button();
valueTextBox = new System.Windows.Forms.TextBox();
this.SuspendLayout();
browseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
browseButton.Location = new System.Drawing.Point(123, 0);
browseButton.Name = ResourceStore.ResolveString(-415535922);
browseButton.Size = new System.Drawing.Size(27, 20);
browseButton.TabIndex = 1;
browseButton.Text = ResourceStore.ResolveString(-415535911);
browseButton.UseVisualStyleBackColor = true;
browseButton.Click += (sender, e) =>
{
if (suppressClick)
{
return;
}
System.EventHandler handler = browseRequested;
if (handler != null)
{
handler(sender, e);
}
};
valueTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
valueTextBox.Location = new System.Drawing.Point(0, 0);
valueTextBox.Name = ResourceStore.ResolveString(-415535917);
valueTextBox.ReadOnly = true;
valueTextBox.Size = new System.Drawing.Size(117, 20);
valueTextBox.TabIndex = 0;
valueTextBox.TabStop = false;
this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.Controls.Add(valueTextBox);
this.Controls.Add(browseButton);
this.Name = ResourceStore.ResolveString(-415535874);
this.Size = new System.Drawing.Size(150, 20);
this.ResumeLayout(false);
this.PerformLayout();
} // InitializeComponent
} // ValuePicker

internal sealed class SessionScope : GridTotals
{
private TableDefinition3 session;

public SessionScope(TableDefinition3 session, TreeGridRow row) : base(row)
{
this.session = session;
} // SessionScope

public TableDefinition3 GetSession()
{
return session;
} // GetSession
} // SessionScope

internal sealed class BinaryBlob : BinaryPayload2
{
public BinaryBlob()
{
} // BinaryBlob

public BinaryBlob(int id, byte[] payload) : base(id, payload)
{
} // BinaryBlob

public void Write(System.IO.BinaryWriter writer)
{
writer.Write(revision);
if (payload == null)
{
writer.Write(-1);
return;
}
writer.Write(payload.Length);
writer.Write(payload, 0, payload.Length);
} // Write

public static BinaryBlob Read(System.IO.BinaryReader reader)
{
BinaryBlob blob = new BinaryBlob();
blob.ReadFrom(reader);
return blob;
} // Read

private void ReadFrom(System.IO.BinaryReader reader)
{
revision = reader.ReadInt32();
int length = reader.ReadInt32();
if (length < 0)
{
payload = null;
return;
}
payload = reader.ReadBytes(length);
} // ReadFrom
} // BinaryBlob

internal sealed class ResponseEnvelope : NodeBase
{
public ResponseEnvelope()
{
} // ResponseEnvelope
} // ResponseEnvelope

internal sealed class IndexedBlob : BinaryPayload2
{
internal int Index;

public IndexedBlob()
{
} // IndexedBlob

public IndexedBlob(int id, byte[] payload, int index) : base(id, payload)
{
Index = index;
} // IndexedBlob

public int GetIndex()
{
return Index;
} // GetIndex

public void Write(System.IO.BinaryWriter writer)
{
writer.Write(Index);
writer.Write(revision);
if (payload == null)
{
writer.Write(-1);
return;
}
writer.Write(payload.Length);
writer.Write(payload, 0, payload.Length);
} // Write

public static IndexedBlob Read(System.IO.BinaryReader reader)
{
IndexedBlob blob = new IndexedBlob();
blob.ReadFrom(reader);
return blob;
} // Read

private void ReadFrom(System.IO.BinaryReader reader)
{
Index = reader.ReadInt32();
revision = reader.ReadInt32();
int length = reader.ReadInt32();
if (length < 0)
{
payload = null;
return;
}
payload = reader.ReadBytes(length);
} // ReadFrom
} // IndexedBlob

internal sealed class DetailedBlob : BinaryPayload2
{
internal int Number;
internal string Label;
internal System.Nullable<int> OptionalId;
internal bool IsLocked;
internal string Note;

public DetailedBlob()
{
} // DetailedBlob

public DetailedBlob(int id, byte[] payload, int number, string label, System.Nullable<int> optionalId, bool isLocked, string note) : base(id, payload)
{
Number = number;
Label = label;
OptionalId = optionalId;
IsLocked = isLocked;
Note = note;
} // DetailedBlob

public int GetNumber()
{
return Number;
} // GetNumber

public string GetLabel()
{
return Label;
} // GetLabel

public System.Nullable<int> GetOptionalId()
{
return OptionalId;
} // GetOptionalId

public bool GetIsLocked()
{
return IsLocked;
} // GetIsLocked

public string GetNote()
{
return Note;
} // GetNote

public void Write(System.IO.BinaryWriter writer)
{
writer.Write(Number);
if (Label == null)
{
writer.Write((byte)0);
}
else
{
writer.Write((byte)1);
writer.Write(Label);
}
if (OptionalId.HasValue)
{
writer.Write((byte)1);
writer.Write(OptionalId.Value);
}
else
{
writer.Write((byte)0);
}
writer.Write(IsLocked);
if (Note == null)
{
writer.Write((byte)0);
}
else
{
writer.Write((byte)1);
writer.Write(Note);
}
writer.Write(revision);
if (payload == null)
{
writer.Write(-1);
return;
}
writer.Write(payload.Length);
writer.Write(payload, 0, payload.Length);
} // Write

public static DetailedBlob Read(System.IO.BinaryReader reader)
{
DetailedBlob blob = new DetailedBlob();
blob.ReadFrom(reader);
return blob;
} // Read

private void ReadFrom(System.IO.BinaryReader reader)
{
Number = reader.ReadInt32();
if (reader.ReadByte() == 0)
{
Label = null;
}
else
{
Label = reader.ReadString();
}
if (reader.ReadByte() != 0)
{
OptionalId = reader.ReadInt32();
}
else
{
OptionalId = null;
}
IsLocked = reader.ReadBoolean();
if (reader.ReadByte() == 0)
{
Note = null;
}
else
{
Note = reader.ReadString();
}
revision = reader.ReadInt32();
int length = reader.ReadInt32();
if (length < 0)
{
payload = null;
return;
}
payload = reader.ReadBytes(length);
} // ReadFrom
} // DetailedBlob

internal sealed class CodeMessage : NodeBase
{
internal int Ordinal;

public CodeMessage()
{
} // CodeMessage

public CodeMessage(int ordinal)
{
Ordinal = ordinal;
} // CodeMessage

public int GetOrdinal()
{
return Ordinal;
} // GetOrdinal
} // CodeMessage

internal sealed class TemplateGroupException : ResultBase
{
private CategoryNode2[] columns;

public TemplateGroupException(DatabaseErrorCode code, System.Exception inner) : base(code, inner)
{
columns = null;
} // TemplateGroupException

public TemplateGroupException(CategoryNode2[] columns) : base(DatabaseErrorCode.NoError, null)
{
this.columns = columns;
} // TemplateGroupException

public TemplateGroupException(CategoryNode2[] columns, DatabaseErrorCode code, System.Exception inner) : base(code, inner)
{
this.columns = columns;
} // TemplateGroupException

public CategoryNode2[] GetColumns()
{
return columns;
} // GetColumns

public override object GetData()
{
return columns;
} // GetData

public override object[] GetParameters()
{
return columns;
} // GetParameters

public override ViewMode2 GetViewMode()
{
return ViewMode2.Table;
} // GetViewMode

public override AccessPermission GetOperation()
{
return AccessPermission.BudgetTemplateGroupView;
} // GetOperation

public override PermissionTarget GetChangeScope()
{
return PermissionTarget.BudgetTemplateGroupView;
} // GetChangeScope
} // TemplateGroupException

internal sealed class AmountTable
{
private System.Data.DataTable table;
private int ownerId;
private string ownerName;
private int firstIndex = -1;
private int lastIndex = -1;

public AmountTable(int firstIndex, int lastIndex, int ownerId, string ownerName)
{
this.firstIndex = firstIndex;
this.lastIndex = lastIndex;
this.ownerId = ownerId;
this.ownerName = ownerName;
} // AmountTable

public int GetFirstIndex()
{
return firstIndex;
} // GetFirstIndex

public int GetLastIndex()
{
return lastIndex;
} // GetLastIndex

public bool HasTable()
{
return table != null;
} // HasTable

public decimal SumAmounts(out bool overflow)
{
overflow = false;
if (!HasTable())
{
return 0m;
}
decimal sum = 0m;
foreach (System.Data.DataRow row in table.Rows)
{
if (row.RowState != System.Data.DataRowState.Deleted)
{
decimal amount = (decimal)row[ResourceStore.ResolveString(-415535447)];
try
{
sum += amount;
}
catch (System.OverflowException)
{
overflow = true;
return 0m;
}
}
}
return sum;
} // SumAmounts

public void CommitChanges()
{
if (HasTable())
{
table.AcceptChanges();
}
} // CommitChanges

public static System.Data.DataTable CreateTable(int ownerId, string ownerName)
{
System.Data.DataTable result = new System.Data.DataTable();
result.Columns.Add(ResourceStore.ResolveString(-415531255), typeof(int));
System.Data.DataColumn parentColumn = result.Columns.Add(ResourceStore.ResolveString(-415531220), typeof(int));
parentColumn.DefaultValue = -1;
parentColumn.AllowDBNull = false;
System.Data.DataColumn nameColumn = result.Columns.Add(ResourceStore.ResolveString(-415611920), typeof(string));
nameColumn.DefaultValue = string.Empty;
nameColumn.AllowDBNull = false;
System.Data.DataColumn ownerIdColumn = result.Columns.Add(ResourceStore.ResolveString(-415531201), typeof(int));
ownerIdColumn.DefaultValue = ownerId;
ownerIdColumn.AllowDBNull = false;
System.Data.DataColumn ownerNameColumn = result.Columns.Add(ResourceStore.ResolveString(-415602088), typeof(string));
ownerNameColumn.DefaultValue = ownerName;
ownerNameColumn.AllowDBNull = false;
System.Data.DataColumn typeColumn = result.Columns.Add(ResourceStore.ResolveString(-415531057), typeof(int));
typeColumn.DefaultValue = -1;
typeColumn.AllowDBNull = false;
System.Data.DataColumn typeNameColumn = result.Columns.Add(ResourceStore.ResolveString(-415539141), typeof(string));
typeNameColumn.DefaultValue = string.Empty;
typeNameColumn.AllowDBNull = false;
System.Data.DataColumn rateColumn = result.Columns.Add(ResourceStore.ResolveString(-415531041), typeof(decimal));
rateColumn.DefaultValue = 1m;
rateColumn.AllowDBNull = false;
System.Data.DataColumn quantityColumn = result.Columns.Add(ResourceStore.ResolveString(-415531031), typeof(decimal));
quantityColumn.DefaultValue = 0m;
quantityColumn.AllowDBNull = false;
System.Data.DataColumn amountColumn = result.Columns.Add(ResourceStore.ResolveString(-415535447), typeof(decimal));
amountColumn.DefaultValue = 0m;
amountColumn.AllowDBNull = false;
System.Data.DataColumn noteColumn = result.Columns.Add(ResourceStore.ResolveString(-415593741), typeof(string));
noteColumn.DefaultValue = string.Empty;
System.Data.DataColumn commentColumn = result.Columns.Add(ResourceStore.ResolveString(-415535375), typeof(string));
commentColumn.DefaultValue = string.Empty;
System.Data.DataColumn extraColumn = result.Columns.Add(ResourceStore.ResolveString(-415531013), typeof(string));
extraColumn.DefaultValue = string.Empty;
return result;
} // CreateTable

public System.Data.DataTable GetTable()
{
if (table == null)
{
table = CreateTable(ownerId, ownerName);
}
return table;
} // GetTable
} // AmountTable
