/*
 * Serializes a kind, revision and byte payload, carries error details or a duplicate-key entity
 * with a database error code, and runs a modal dialog that creates or edits a record with
 * description, parent, code, caption and notes fields. Static entry points build the dialog, show
 * it, read back the saved id and dispose it. When the user saves, SaveChanges validates every
 * field and then sends an insert or an update through DelegateBridge. A nonzero result mode shows
 * the error and makes SaveChanges return false. The createdId field links the save step to the
 * entry points that report the id.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Adds a CatalogKind to the id and data held by the base type; the base fields revision and
/// payload are written and read here in one fixed order.
/// </summary>
internal sealed class PayloadEnvelope	:	BinaryPayload2
{
	//
	//	Mumber variables.
	private CatalogKind kind;
	//
	//	Constructors.
	public	PayloadEnvelope	()
	{ }
	public					 			 PayloadEnvelope	(
														int			id,
														byte[]		data,
														CatalogKind	kind
													)
			:base	(	id, data	)
    {
		this.kind	=	kind; 
    }
	//
	//	Static methods.
	//
    public static bool	IsKindValid	(	CatalogKind kind	)
	{
		{
			// Only the integer form is tested, so 0 through 6 pass and (CatalogKind)7 or
			// (CatalogKind)-1 return false; an undefined value inside that range still passes.
			int value	=	(int)kind;
			if	(	value < 0 || value > 6	)
			{
				return false;
			}
		}
		return true;
	}
	//
	//	Methods.
	public	CatalogKind		GetKind	()
	{ 
		return kind;
	}
	public void 	WriteTo	(	BinaryWriter writer	)
	{
		// Three Int32 values (kind, revision, length) come before the raw bytes, and ReadFields
		// reads them back in exactly this order; the base id is not written.
		writer.Write	(	(int)kind					);
		writer.Write	(	revision						);
		if	(	payload	==	null	)
		{
			// A length of -1 marks a null payload, so a reader can tell null from an empty array,
			// which is written as length 0 with no bytes; a null payload takes 12 bytes in all, a
			// 3-byte payload 15.
			writer.Write	(-1							);
		}
		else
		{
			writer.Write	(	payload.Length				);
			writer.Write	(	payload, 0, payload.Length	);
		}
	}
	public static PayloadEnvelope	ReadFrom	(	BinaryReader reader	)	
	{
		// The envelope is built with the parameterless constructor because the stream carries no
		// id; only kind, revision and payload are restored from it.
		PayloadEnvelope	envelope	=	new PayloadEnvelope	(	);
		{
			envelope.ReadFields	(	reader	);
		}
		return envelope;
	}

	private void	ReadFields	(	BinaryReader reader	)
	{
		// The kind is cast straight from the stream and is not checked against IsKindValid here.
		kind	=	(CatalogKind)reader.ReadInt32	(	);
		revision=	reader.ReadInt32	(	);
		int length	=	reader.ReadInt32	(	);
		// Any negative length, not only -1, is read back as a null payload.
		if	(	length < 0	)
		{
			payload	=	null;
			return	;
		}
		payload	=	new byte[length];
		// BinaryReader.ReadBytes returns fewer bytes than requested when the stream ends early, so
		// the payload can be shorter than the length read.
		payload	=	reader.ReadBytes	(	length	);
    } 
	
}
/// <summary>
/// A result that holds an array of ErrorDetail entries; the constructor taking only items reports
/// NoError, so the error code alone does not show whether items were sent.
/// </summary>
internal sealed class ItemsServiceException			:	ResultBase
{
	//
	//	Mumber variables.
	private ErrorDetail[] items;
	//
	//	Constructors.
	public				ItemsServiceException	(
								DatabaseErrorCode	code,
								Exception			exception
							)
			:base			(
								code,
								exception
							)
    {
		// Results built from a code and exception carry no items, so GetItems, GetData and
		// GetParameters all return null for them.
		items	=	null;
    }
	public				ItemsServiceException	(
								ErrorDetail[]		items
							)
			:base			(
								DatabaseErrorCode.NoError,
								null
							)
    {
		this.items	=	items;
    }
	public				ItemsServiceException	(
								ErrorDetail[]		items,
								DatabaseErrorCode	code,
								Exception			exception
							)
			:base			(
								code,
								exception
							)
    {
		this.items	=	items;
    }
	//
	//	Methods.
	//
	public ErrorDetail[]		GetItems (	)
	{
		return items;
	}
	//
	//	Overridden methods.
	//
	public override object	GetData	(	)
	{
		return items;
	}
	public override object[]	GetParameters	(	)
	{
		// The ErrorDetail array is handed out as object[] through array covariance, so it is the
		// same array GetItems returns.
		return items;
	}
	public override ViewMode2	GetViewMode	(	)
	{
		// These overrides return fixed values: every such result is shown as a table and tied to
		// the PaymentRegisterTemplateView permission and target, whatever items it holds.
		return	ViewMode2	.	Table;	
	}
	public override AccessPermission	GetOperation	(	)
	{
		return AccessPermission	.	PaymentRegisterTemplateView;	
	}
	public override PermissionTarget	GetChangeScope	(	)
	{
		return PermissionTarget	.	PaymentRegisterTemplateView;	
	}
	  
}
/// <summary>
/// A result about one LimitMessage entity, which GetData returns; a result built from a display
/// name carries no entity but marks itself as an expected duplicate-key error.
/// </summary>
internal sealed	class	UniqueKeyViolationException							:	ResultBase, IDisplayable
{
	//
	//	Member classes.
	private LimitMessage				entity;
	/// <summary>
	/// Set only by the constructor that takes a display name; it stays null for the other three.
	/// </summary>
	private string displayName;
	//
	//	Constructors.
	public	UniqueKeyViolationException	(	DatabaseErrorCode code, Exception exception	) : base	(code, exception	)
    {
		entity	=	null;
    }
	public			UniqueKeyViolationException	(	LimitMessage entity	) : base	(DatabaseErrorCode.NoError, null	)
    {
		this.entity	=	entity;
    }
	public			UniqueKeyViolationException	(	LimitMessage entity, DatabaseErrorCode code, Exception exception	) : base	(code, exception	)
    {
		this.entity	=	entity;
    }
	public			UniqueKeyViolationException	(	string displayName, Exception exception	) : base	(DatabaseErrorCode.DuplicateUniqueKeyExpectedError, exception	)
    {
		entity	=	null;
		this.displayName	=	displayName;
    }
	//
	//	Methods.
	//
	public string	GetDisplayName	(	)
	{ 
		return displayName;
	}
	public LimitMessage		GetEntity	(	)
	{ 
		return entity;
	}
	//
	//	Overridden methods.
	//
	public override object GetData	(	)
	{
		return entity;
	}
	public override object[] GetParameters	(	)
	{
		return null;
	}
	public override ViewMode2 GetViewMode	(	)
	{
		return	ViewMode2.Single;	
	}
	public override AccessPermission GetOperation	(	)
	{
		return AccessPermission.FMARequestInsert;	
	}
	public override PermissionTarget GetChangeScope	(	)
	{
		return PermissionTarget.FMAAdd;	
	}
	public override bool IsExpectedError	(	)
	{
		// True for results built from a display name, or when a caller passes
		// DuplicateUniqueKeyExpectedError to another constructor.
		return (	DatabaseErrorCode.DuplicateUniqueKeyExpectedError	==	GetErrorCode	(	)	);
	}
}
/// <summary>
/// A create-or-edit dialog opened only through its static methods, because both constructors are
/// private.
/// </summary>
internal sealed	class	EditItemDialog								:	DialogBase
{
	//
	//	Member variables.
	private ReportFilter				filter;
	/// <summary>
	/// Stays -1 until a save succeeds; in Create mode it becomes the inserted reference's position,
	/// in Edit mode the filter's priority.
	/// </summary>
	private int createdId		=	-1;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label descriptionLabel;
	private System.Windows.Forms.TextBox descriptionTextBox;
	private System.Windows.Forms.Label parentLabel;
	private ValuePicker parentPicker;
	private System.Windows.Forms.Label codeLabel;
	private System.Windows.Forms.MaskedTextBox codeTextBox;
	private System.Windows.Forms.Label captionLabel;
	private System.Windows.Forms.TextBox captionTextBox;
	private System.Windows.Forms.Label notesLabel;
	private System.Windows.Forms.TextBox notesTextBox;
	//
	//	Constructors.
	private		EditItemDialog	(
						ReportFilter	filter,
						EditMode		mode
					)
	{
		
		// The filter is null in Create mode; HasChanges, the Edit branch of SaveChanges and
		// DeleteRecord read it.
		this.filter	=	filter;
		// The mode is set before the fields are filled, so the later test on GetEditMode sees it.
		SetEditMode	(	mode	);
		InitializeComponent	(	);
		TitleText	=	UiText	.	EditItemTitle	(	);
		Text=	TitleText;
		OnComponentsInitialized	(	);
		// Once the form loads, FormLoaded puts focus in the description box.
		Load+=		new EventHandler(	FormLoaded	);
		// In Edit mode every field is copied from the filter, and the parent picker gets both the
		// id and its display text.
		if	(	GetEditMode	(	)	==	EditMode	.	Edit	)
		{
			descriptionTextBox	.	Text	=	this.filter	.	GetDescription	(	);
			parentPicker	.	SetSelectedId	(	this.filter	.	GetLimit	(	)	);
			parentPicker	.	SetText	(	this.filter	.	GetTitle	(	)	);
			codeTextBox	.	Text	=	this.filter	.	GetPrefix	(	);
			captionTextBox	.	Text=	this.filter	.	GetSuffix	(	);
			notesTextBox	.	Text	=	this.filter	.	GetNotes	(	);
		}
		else
		{
			// A new record starts with a code reserved from the server, or the zero fallback.
			codeTextBox	.	Text=	GetDefaultCode	(	);
		}
	}
	/// <summary>
	/// Fills a Create-mode dialog from a listing, so saving inserts a new record instead of
	/// updating the listing.
	/// </summary>
	private		EditItemDialog	(
						Listing			listing
					)
	{
		
		filter	=	null;
		SetEditMode	(	EditMode.Create	);
		InitializeComponent	(	);
		TitleText	=	UiText	.	EditItemTitle	(	);
		Text=	TitleText;
		OnComponentsInitialized	(	);
		Load+=		new EventHandler(	FormLoaded	);
		descriptionTextBox	.	Text	=	listing	.	GetTitle	(	);
		parentPicker	.	SetSelectedId	(	listing	.	GetParentId	(	)	);
		parentPicker	.	SetText	(	listing	.	GetNote	(	)	);
		codeTextBox	.	Text	=	listing	.	GetCode	(	);
		captionTextBox	.	Text=	listing	.	GetLabel	(	);
		notesTextBox	.	Text	=	listing	.	GetReference	(	);
	}
	//
	//	Methods.
	private string	GetDefaultCode	(	)
	{
		// The fallback is a run of '0' characters as long as SystemDefaults.GetMaxEntries, so a
		// value of 5 gives "00000".
		string			defaultCode	=	new string	(	'0',	SystemDefaults	.	GetMaxEntries	(	)	);
		CallResult		result	=	DelegateBridge	.	ConvertLockRequestToCallResult			(	new LockRequest	(	AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()	)	);
		// A nonzero mode means the reservation request failed, and the fallback is returned
		// instead of the reserved text.
		if	(	(int)result.GetMode	(	)	!=	0	)
		{
			return	defaultCode;
		}
		return	result.GetReservation().GetText();
	}
	//
	//	Overridden methods.
	//
	protected override bool HasChanges	(	)
	{
		// Fields are compared with the loaded filter in tab order, and the first difference
		// returns true.
		if	(	descriptionTextBox.Text!=	filter.GetDescription	(	)	)
		{	
			return true;
		}
		int? selectedId	=	parentPicker.GetSelectedId	(	);
		int? storedId	=	filter.GetLimit	(	);
		// A null selection and a stored 0 both give 0 from GetValueOrDefault, so the HasValue
		// check is what counts null against 0 as a change.
		if	(	selectedId.GetValueOrDefault	(	)!=	storedId.	GetValueOrDefault		(	)||(selectedId.HasValue!=storedId.HasValue	)	)
		{
			return true;
		} 
		if	(	codeTextBox.Text	!=	filter.GetPrefix	(	)	)
		{	
			return true;
		}
		if	(	captionTextBox.Text	!=	filter.GetSuffix	(	)	)
		{	
			return true;
		}
		if	(	notesTextBox.Text	!=	filter.GetNotes	(	)	)
		{	
			return true;
		}
		return false;
	}
	private void FormLoaded (Object sender, EventArgs e)
	{
		ActiveControl=	descriptionTextBox;
	}
	private bool ValidateDescription	(	)
	{
		// The description is required; the template name header names the field in the validation
		// message.
		return ValidateRequired	(	descriptionTextBox, UiText	.	TemplateNameHeader			(	)	);
	}
	private bool ValidateParent	(	)
	{
		// The parent, caption and notes fields are optional and always pass.
		return true;
	}
	private bool ValidateCode	(	)
	{
		// The code must pass ValidateNumber, and the code column header names it in any message.
		return	ValidateNumber	(	codeTextBox, UiText	.	CodeColumnHeader			(	)	);
	}
	private bool ValidateCaption	(	)
	{
		return true;
	}
	private bool ValidateNotes	(	)
	{
		return true;
	}
	private bool ValidateAll	(	)
	{
		// The BeginValidation check runs first and stops validation before any field is marked.
		if	(	BeginValidation	(	)	==	false	)
		{
			return false;
		}
		// Every validator runs even after one fails, so all invalid fields are flagged at once
		// rather than only the first; the combined outcome is read afterwards through EndValidation and HasErrors.
		ValidateDescription	(	);
		ValidateParent	(	);
		ValidateCode	(	);
		ValidateCaption	(	);
		ValidateNotes	(	);
		if	(	!EndValidation	(	)	)
		{
			return	false;
		}
		return	!HasErrors	(	);
	}
	protected override bool SaveChanges	(	)
	{
		// Nothing is sent to the server unless every field passes validation.
		if	(	!ValidateAll	(	)	)
		{
			return	false;
		}
		if	(	GetEditMode	(	)	==	EditMode.Create	)
		{
			// The parent id may be null when no parent was chosen; the session limit and owner id
			// identify the caller.
			ReferenceResponse	insertResult	=	DelegateBridge	.	ConvertExtendedBlobRecordToReferenceResponse			(	new ExtendedBlobRecord	(	AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()	, descriptionTextBox.Text	,parentPicker	.	GetSelectedId	(	),codeTextBox.Text	,	captionTextBox.Text	,	notesTextBox.Text	,	null	)	);
			if	(	(int)insertResult.GetMode	(	)	!=	0	)
			{
				AppContext.ShowError	(	insertResult.GetDescription	(	)	);
				return	false;
			}
			// The new record's id is the position of the reference returned by the insert.
			createdId	=	insertResult.GetReference	(	).GetPosition	(	)	;
			// DataModified is cleared only after a successful save.
			DataModified	=	false;
			return	true;
		}
		if	(	GetEditMode	(	)	==	EditMode	.	Edit	)
		{
			// The update names the record by filter.GetPriority and sends the same field values as
			// the insert.
			ObjectResponse		updateResult	=	DelegateBridge	.	ConvertExtendedRecordPacketToObjectResponse			(	new ExtendedRecordPacket	(	AppContext.GetSession().GetLimit(),AppContext.GetSession().GetOwnerId()	,filter.GetPriority(		),	descriptionTextBox.Text	,parentPicker	.	GetSelectedId	(	),codeTextBox.Text	,	captionTextBox.Text	,	notesTextBox.Text	,false	,	null)	);
			if	(	(int)updateResult	.	GetMode	(	)	!=	0	)
			{
				AppContext	.	ShowError	(	updateResult.GetDescription	(	)	);
				return	false;
			}
			createdId	=	filter	.	GetPriority			(	);
			DataModified	=	false;
			return	true;
		}
		// Reached only when the mode is neither Create nor Edit, and then nothing is saved.
		return	false;
	} 	 
	private void ParentBrowseRequested	(	object sender, EventArgs e	)
	{
		bool		selected	=	false;
		// SelectParty reports through selected whether the user confirmed; if not, the picker
		// stays unchanged.
		GroupNode	node	=	LookupService	.	SelectParty	(	parentPicker	.	GetSelectedId	(	), null, out selected	);
		if	(	selected	)
		{
			// A confirmed choice with no node clears both the parent id and its text.
			if	(	node	==	null	)
			{
				parentPicker	.	SetSelectedId	(	null	);
				parentPicker	.	SetText	(	string.Empty	);
				return;
			}
			// The node's level is stored as the parent id, matching what SelectItem does with a
			// preset parent.
			parentPicker	.	SetSelectedId	(	node.GetLevel	(	)	);
			parentPicker	.	SetText	(	node.GetName	(	)	);
		}
	}
	public static bool SelectItem	(	GroupNode parent, out int id	)
	{
		
		// The id stays -1 whenever the method returns false.
		id=	-1;
		// The cast to ReportFilter selects the filter constructor instead of the Listing one.
		EditItemDialog		dialog	=	new EditItemDialog	(	(	ReportFilter	)null	,EditMode.Create);
		try
		{
			// With a parent given, the picker is preset before showing, and the user can still
			// change it.
			if	(	parent != null	)
			{
				dialog	.	parentPicker	.	SetSelectedId	(	parent.GetLevel		(	)	);
				dialog	.	parentPicker	.	SetText	(	parent.GetName		(	)	);
			}
			{
				if	(	dialog	.	ShowDialog	(	)	==	DialogResult.OK	)
				{
					// createdId is set by SaveChanges, so it holds the new id only after a successful
					// save.
					id	=	dialog.createdId;
					return	true;
				}
			}
		}
		finally
		{
			((IDisposable)dialog).Dispose();
		}
		return false;
	}
	public static bool EditItem	(	Listing listing,out int id	)
	{
		
		id=	-1;
		// The listing constructor always uses Create mode, so saving makes a new record and id
		// gets its new id.
		EditItemDialog		dialog=	new EditItemDialog	(	listing	);
		try
		{
			{
				if	(	dialog.ShowDialog	(	)	==	DialogResult.OK	)
				{
					id	=	dialog.createdId;
					return	true;
				}
			}
		}
		finally
		{
			((IDisposable)dialog).Dispose();
		}
		return false;
	}
	public static bool CreateItem	(		out int id	)
	{ 
		// Same as SelectItem with no preset parent.
		return	SelectItem	(	null,out id	);
	}
	
	public static bool EditItemById	(	int			id	)
	{
		// The record is fetched by id first; if that fails the error is shown and no dialog opens.
		FetchResult			result	=	DelegateBridge	.	ConvertBlobRecord2ToFetchResult			(	new BlobRecord2	(	AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()	, id	)	);
		if	(	(int)result.GetMode	(	)	!=	0	)
		{
			AppContext	.	ShowError	(	result.GetDescription	(	)	);
			return false;
		}
		EditItemDialog		dialog	=	new EditItemDialog	(	result.GetFilter()	,	EditMode	.	Edit);
		try
		{
			{
				if	(	dialog.ShowDialog	(	)	==	DialogResult.OK	)
				{
					// Only whether the user saved is reported, since the caller already has the
					// id.
					return true;
				}
			}
		}
		finally
		{
			((IDisposable)dialog).Dispose();
		}
		return false;
	}
	//
	//	Overridden methods.
	//
	protected override void DeleteRecord	(	)
	{
		// Only Edit mode has a stored record to delete, named by the filter's priority; the call's
		// result is discarded.
		if	(	GetEditMode	(	)	==	EditMode	.	Edit	)
		{
				DelegateBridge	.	ConvertBlobRecord2ToKeyedTextEntry			(	new BlobRecord2	(	AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()	, filter.GetPriority(	)	)	);
		}
	}
	protected override void Dispose	(	bool					disposing	)
	{
		// The designer container is disposed only on an explicit Dispose and not from a finalizer.
		if	(	disposing && components != null	)
		{
			components.Dispose	(	);
		}
		base	.	Dispose	(		disposing	);
	} 
	private void			InitializeComponent		(	)
	{
		descriptionLabel								=	new Label		(	);
		descriptionTextBox								=	new TextBox		(	);
		parentLabel								=	new Label		(	);
		parentPicker								=	new ValuePicker		(	);
		codeLabel								=	new Label		(	);
		codeTextBox								=	new MaskedTextBox	(	);
		captionLabel								=	new Label		(	);
		captionTextBox								=	new TextBox		(	);
		notesLabel								=	new Label		(	);
		notesTextBox								=	new TextBox		(	);
		SuspendLayout					(	);
		// The first layout column is fixed at 122 pixels for the labels.
		layoutTable	.	ColumnStyles[0].Width		=	122;
		descriptionLabel	.	AutoSize					=	true					;
		descriptionLabel	.	Name						=	ResourceStore.ResolveString		(	-415591759		)			;
		descriptionLabel	.	Text						=	UiText	.	TemplateNameHeader			(	)		+		ResourceStore.ResolveString		(	-415594195		)		;
		descriptionLabel	.	Location					=	new System	.	Drawing	.	Point	(	28,	13	)					;
		descriptionLabel	.	Size						=	new System	.	Drawing	.	Size	(	100,	23	)					;
		descriptionTextBox	.	Anchor						=	AnchorStyles	.	Top		|		AnchorStyles	.	Left		|		AnchorStyles	.	Right				;
		descriptionTextBox	.	Location					=	new System	.	Drawing	.	Point	(	5,	10	)					;
		descriptionTextBox	.	Name						=	ResourceStore.ResolveString		(	-415589031		)			;
		descriptionTextBox	.	Size						=	new System	.	Drawing	.	Size	(	84	,	20	)				;
		descriptionTextBox	.	TabIndex					=	0						;
		// Every input feeds OnInputChanged, including the parent picker through AddValueChanged.
		descriptionTextBox	.	TextChanged					+=		new EventHandler	(	OnInputChanged					);
		descriptionTextBox	.	MaxLength					=	100;
		parentLabel	.	AutoSize					=	true					;
		parentLabel	.	Name						=	ResourceStore.ResolveString		(	-415589018		)			;
		parentLabel	.	Text						=	UiText	.	GroupLabel			(	)					;
		parentLabel	.	Location					=	new System	.	Drawing	.	Point	(	77,	43				)		;
		parentLabel	.	Size						=	new System	.	Drawing	.	Size	(	100	,	23	)				;
		parentPicker	.	Anchor						=	AnchorStyles	.	Top		|		AnchorStyles	.	Left		|		AnchorStyles	.	Right				;
		parentPicker	.	Location					=	new System	.	Drawing	.	Point	(	5,	40	)					;
		parentPicker	.	Name						=	ResourceStore.ResolveString		(	-415589114		)			;
		parentPicker	.	Size						=	new System	.	Drawing	.	Size	(	84	,	20	)				;
		parentPicker	.	TabIndex					=	1						;
		parentPicker.AddValueChanged	(	new EventHandler	(	OnInputChanged	)	)	;
		parentPicker.AddBrowseRequested	(	new EventHandler	(	ParentBrowseRequested	)	)	;
		codeLabel	.	AutoSize					=	true					;
		codeLabel	.	Name						=	ResourceStore.ResolveString		(	-415589077		)			;
		codeLabel	.	Text						=	UiText	.	CodeColumnHeader			(	)		+		ResourceStore.ResolveString		(	-415594195		)		;
		codeLabel	.	Location					=	new System	.	Drawing	.	Point	(	89,	73				)		;
		codeLabel	.	Size						=	new System	.	Drawing	.	Size	(	100	,	23	)				;
		codeTextBox	.	Anchor						=	AnchorStyles	.	Top		|		AnchorStyles	.	Left		|		AnchorStyles	.	Right				;
		codeTextBox	.	Location					=	new System	.	Drawing	.	Point	(	5,	70	)					;
		codeTextBox	.	Name						=	ResourceStore.ResolveString		(	-415589069		)			;
		codeTextBox	.	Size						=	new System	.	Drawing	.	Size	(	84	,	20	)				;
		codeTextBox	.	TabIndex					=	2						;
		codeTextBox	.	TextChanged					+=		new EventHandler	(	OnInputChanged					);
		// The code box accepts at most 10 characters under its mask.
		codeTextBox	.	MaxLength					=	10;
		codeTextBox	.	Mask						=	ResourceStore.ResolveString		(	-415592200		)			;
		codeTextBox	.	CutCopyMaskFormat			=	MaskFormat	.	IncludePromptAndLiterals;
		// With prompt and literals included and '0' as the prompt, unfilled positions read as '0'
		// in Text, and that text is what HasChanges compares and SaveChanges sends.
		codeTextBox	.	TextMaskFormat				=	MaskFormat	.	IncludePromptAndLiterals;
		codeTextBox	.	PromptChar					=			'0';
		captionLabel	.	AutoSize					=	true					;
		captionLabel	.	Name						=	ResourceStore.ResolveString		(	-415588904		)			;
		captionLabel	.	Text						=	UiText	.	gyr			(	)					;
		captionLabel	.	Location					=	new System	.	Drawing	.	Point	(	5,	103				)		;
		captionLabel	.	Size						=	new System	.	Drawing	.	Size	(	100	,	23	)				;
		captionTextBox	.	Anchor						=	AnchorStyles	.	Top		|		AnchorStyles	.	Left		|		AnchorStyles	.	Right				;
		captionTextBox	.	Location					=	new System	.	Drawing	.	Point	(	5,	100				)		;
		captionTextBox	.	Name						=	ResourceStore.ResolveString		(	-415588880		)			;
		captionTextBox	.	Size						=	new System	.	Drawing	.	Size	(	84	,	20	)				;
		captionTextBox	.	TabIndex					=	3						;
		captionTextBox	.	TextChanged					+=		new EventHandler	(	OnInputChanged					);
		captionTextBox	.	MaxLength					=	100;
		notesLabel	.	AutoSize					=	true					;
		notesLabel	.	Name						=	ResourceStore.ResolveString		(	-415594104		)			;
		notesLabel	.	Text						=	UiText	.	CommentHeader			(	)					;
		notesLabel	.	Location					=	new System	.	Drawing	.	Point	(	42,	133				)		;
		notesLabel	.	Size						=	new System	.	Drawing	.	Size	(	100	,	23	)				;
		notesTextBox	.	Anchor						=	AnchorStyles	.	Top		|		AnchorStyles	.	Left		|		AnchorStyles	.	Right				;
		notesTextBox	.	Location					=	new System	.	Drawing	.	Point	(	5,	130				)		;
		notesTextBox	.	Name						=	ResourceStore.ResolveString		(	-415594085		)			;
		notesTextBox	.	Size						=	new System	.	Drawing	.	Size	(	84	,	45	)				;
		notesTextBox	.	TabIndex					=	4						;
		notesTextBox	.	TextChanged					+=		new EventHandler	(	OnInputChanged					);
		notesTextBox	.	MaxLength					=	1024;
		// Only the notes box is multiline, which fits its 45-pixel height and 1024-character
		// limit.
		notesTextBox	.	Multiline					=	true;
		// Each label goes into labelPanel and its input into inputPanel in the same order, five
		// pairs in all.
		labelPanel	.	Controls.Add			(	descriptionLabel										);
		inputPanel	.	Controls.Add			(	descriptionTextBox										);
		labelPanel	.	Controls.Add			(	parentLabel										);
		inputPanel	.	Controls.Add			(	parentPicker										);
		labelPanel	.	Controls.Add			(	codeLabel										);
		inputPanel	.	Controls.Add			(	codeTextBox										);
		labelPanel	.	Controls.Add			(	captionLabel										);
		inputPanel	.	Controls.Add			(	captionTextBox										);
		labelPanel	.	Controls.Add			(	notesLabel										);
		inputPanel	.	Controls.Add			(	notesTextBox										);
		AutoScaleDimensions			=	new System.Drawing.SizeF			(	6	,	13	)			;
		okButton							.	TabIndex							=	4;
		cancelButton							.	TabIndex							=	5;
		AutoScaleMode				=	AutoScaleMode		.	Font		;
		ClientSize					=	new Size	(	450	,	235			)	;
		Name						=	ResourceStore	.	ResolveString			(	-415588947						)			;
		Text						=	ResourceStore	.	ResolveString			(	-415588947						)			;
		ArrangeRows						(	)	;
		// All five inputs are registered in tab order after the rows are arranged.
		RegisterInput						(	descriptionTextBox	);
		RegisterInput						(	parentPicker	);
		RegisterInput						(	codeTextBox	);
		RegisterInput						(	captionTextBox	);
		RegisterInput						(	notesTextBox	);
		ResumeLayout				(	false	)	;
	}
	/// <summary>
	/// An empty hook that both constructors call right after InitializeComponent.
	/// </summary>
	private void OnComponentsInitialized (){}
}
