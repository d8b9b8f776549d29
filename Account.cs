/// <summary>
/// A user account with its rights, as the store loads it and as the login reply carries it
/// (VersionedBlob writes and reads the fields directly). Rights that the service asks for under
/// several names are one member each.
/// </summary>
internal sealed class Account
{
    internal byte[] ownerId;
    internal byte[] passwordData;
    internal bool enabled;
    internal string alias;
    internal int id;
    internal string login;
    internal string fullName;
    internal bool administrator;
    internal bool grouped;
    internal bool superUser;
    internal bool viewReports;
    internal bool buildReports;
    internal bool operatorRights;
    internal bool editRights;
    internal bool editAll;
    internal bool listReferences;
    internal ViewMode viewMode;
    internal bool manageParameters;
    internal ViewMode categoryMode;
    internal bool editRecords;
    internal EditMode2 incomeRights;
    internal EditMode2 expenseRights;
    internal ViewMode condition;
    internal SlotRange[] slotRanges;
    internal ViewMode settingsMode;
    internal FlagRecord[] parts;
    internal bool editEntries;
    internal bool viewEntries;
    internal bool editGroups;
    internal bool editProducts;
    internal bool editContractors;
    internal bool editClients;
    internal bool viewClients;
    internal bool editProjects;
    internal bool viewProjects;
    internal bool editProperties;
    internal bool viewProperties;
    internal bool editTemplates;
    internal bool viewTemplates;
    internal bool editPayments;
    internal bool viewPayments;
    internal bool editBudget;
    internal bool viewBalanceChange;
    internal bool editExpenditures;
    internal bool viewExpenditure;
    internal bool editReceipts;
    internal bool editRefunds;
    internal bool editCorrections;
    internal int[] allowedGroupIds;
    internal int[] allowedContractorIds;
    internal int[] filterPrivilegesGroup;
    internal int[] filterDistributionGroup;
    internal int[] allowedIds;
    internal int[] accessibleIds;

    public Account()
    {
    }

    public Account(bool enabled, string alias, int id, string login, string fullName, bool administrator, bool grouped, bool superUser, bool operatorRights, bool editRights, bool editAll, ViewMode viewMode, bool manageParameters, ViewMode categoryMode, bool editRecords, EditMode2 incomeRights, ViewMode condition, EditMode2 expenseRights, bool viewReports, bool buildReports, bool listReferences, byte[] ownerId, ViewMode settingsMode, bool editEntries, bool viewEntries, bool editGroups, bool editProducts, bool editContractors, bool editClients, bool viewClients, bool editProjects, bool viewProjects, bool editProperties, bool viewProperties, bool editTemplates, bool viewTemplates, bool editPayments, bool viewPayments, bool editBudget, bool viewBalanceChange, bool editExpenditures, bool viewExpenditure, bool editReceipts, bool editRefunds, bool editCorrections)
    {
        this.enabled = enabled;
        this.alias = alias;
        this.id = id;
        this.login = login;
        this.fullName = fullName;
        this.administrator = administrator;
        this.grouped = grouped;
        this.superUser = superUser;
        this.operatorRights = operatorRights;
        this.editRights = editRights;
        this.editAll = editAll;
        this.viewMode = viewMode;
        this.manageParameters = manageParameters;
        this.categoryMode = categoryMode;
        this.editRecords = editRecords;
        this.incomeRights = incomeRights;
        this.condition = condition;
        this.expenseRights = expenseRights;
        this.viewReports = viewReports;
        this.buildReports = buildReports;
        this.listReferences = listReferences;
        this.ownerId = ownerId;
        this.settingsMode = settingsMode;
        this.editEntries = editEntries;
        this.viewEntries = viewEntries;
        this.editGroups = editGroups;
        this.editProducts = editProducts;
        this.editContractors = editContractors;
        this.editClients = editClients;
        this.viewClients = viewClients;
        this.editProjects = editProjects;
        this.viewProjects = viewProjects;
        this.editProperties = editProperties;
        this.viewProperties = viewProperties;
        this.editTemplates = editTemplates;
        this.viewTemplates = viewTemplates;
        this.editPayments = editPayments;
        this.viewPayments = viewPayments;
        this.editBudget = editBudget;
        this.viewBalanceChange = viewBalanceChange;
        this.editExpenditures = editExpenditures;
        this.viewExpenditure = viewExpenditure;
        this.editReceipts = editReceipts;
        this.editRefunds = editRefunds;
        this.editCorrections = editCorrections;
    }

    /// <summary>
    /// Keeps the password hash last set for this account in this session.
    /// </summary>
    public void SetPasswordData(byte[] value)
    {
        passwordData = value;
    }

    /// <summary>
    /// In the store, the salt of the account's password hash (see RecordLocks); in the client's
    /// session, the token that every request carries.
    /// </summary>
    public byte[] GetOwnerId()
    {
        return ownerId;
    }

    /// <summary>
    /// Account id; requests carry it as revision.
    /// </summary>
    public int GetLimit()
    {
        return id;
    }

    /// <summary>
    /// Login name, also shown as the holder of a lock.
    /// </summary>
    public string GetLogin()
    {
        return login;
    }

    /// <summary>
    /// Full name of the user.
    /// </summary>
    public string GetFullName()
    {
        return fullName;
    }

    /// <summary>
    /// True for an administrator, who passes every rights check.
    /// </summary>
    public bool IsAdministrator()
    {
        return administrator;
    }

    public bool GetIsGrouped()
    {
        return grouped;
    }

    /// <summary>
    /// True for a user who sees and manages everything without being administrator.
    /// </summary>
    public bool IsSuperUser()
    {
        return superUser;
    }

    public bool CanViewReports()
    {
        return viewReports;
    }

    public bool CanBuildReports()
    {
        return buildReports;
    }

    public bool IsOperator()
    {
        return operatorRights;
    }

    public bool GetHasEditRights()
    {
        return editRights;
    }

    public bool GetCanEditAll()
    {
        return editAll;
    }

    public bool CanListReferences()
    {
        return listReferences;
    }

    public ViewMode GetViewMode()
    {
        return viewMode;
    }

    public bool CanManageParameters()
    {
        return manageParameters;
    }

    public ViewMode GetCategoryMode()
    {
        return categoryMode;
    }

    public bool CanEditRecords()
    {
        return editRecords;
    }

    /// <summary>
    /// Rights on receipts (income).
    /// </summary>
    public EditMode2 GetIncomeRights()
    {
        return incomeRights;
    }

    /// <summary>
    /// Rights on expenditure.
    /// </summary>
    public EditMode2 GetExpenseRights()
    {
        return expenseRights;
    }

    /// <summary>
    /// Rights on user accounts.
    /// </summary>
    public ViewMode GetCondition()
    {
        return condition;
    }

    /// <summary>
    /// Rights per direction: Index is the direction id, Start and End the two rights.
    /// </summary>
    public SlotRange[] GetSlotRanges()
    {
        return slotRanges;
    }

    public ViewMode GetSettingsMode()
    {
        return settingsMode;
    }

    public bool CanEditEntries()
    {
        return editEntries;
    }

    public bool CanViewEntries()
    {
        return viewEntries;
    }

    public bool CanEditGroups()
    {
        return editGroups;
    }

    public bool CanEditProducts()
    {
        return editProducts;
    }

    public bool CanEditContractors()
    {
        return editContractors;
    }

    public bool CanEditClients()
    {
        return editClients;
    }

    public bool CanViewClients()
    {
        return viewClients;
    }

    public bool CanEditProjects()
    {
        return editProjects;
    }

    public bool CanViewProjects()
    {
        return viewProjects;
    }

    public bool CanEditProperties()
    {
        return editProperties;
    }

    public bool CanViewProperties()
    {
        return viewProperties;
    }

    public bool CanEditTemplates()
    {
        return editTemplates;
    }

    public bool CanViewTemplates()
    {
        return viewTemplates;
    }

    public bool CanEditPayments()
    {
        return editPayments;
    }

    public bool CanViewPayments()
    {
        return viewPayments;
    }

    public bool CanEditBudget()
    {
        return editBudget;
    }

    public bool CanViewBalanceChange()
    {
        return viewBalanceChange;
    }

    public bool CanEditExpenditures()
    {
        return editExpenditures;
    }

    public bool CanViewExpenditure()
    {
        return viewExpenditure;
    }

    public bool CanEditReceipts()
    {
        return editReceipts;
    }

    public bool CanEditRefunds()
    {
        return editRefunds;
    }

    public bool CanEditCorrections()
    {
        return editCorrections;
    }

    /// <summary>
    /// Contractor groups a restricted user sees.
    /// </summary>
    public int[] GetAllowedGroupIds()
    {
        return allowedGroupIds;
    }

    public void SetIndexes(int[] value)
    {
        allowedGroupIds = value;
    }

    /// <summary>
    /// Contractors a restricted user sees.
    /// </summary>
    public int[] GetAllowedContractorIds()
    {
        return allowedContractorIds;
    }

    public void SetOffsets(int[] value)
    {
        allowedContractorIds = value;
    }

    /// <summary>
    /// Relation groups a restricted user sees.
    /// </summary>
    public int[] GetFilterPrivilegesGroup()
    {
        return filterPrivilegesGroup;
    }

    public void SetLengths(int[] value)
    {
        filterPrivilegesGroup = value;
    }

    /// <summary>
    /// Relations a restricted user sees.
    /// </summary>
    public int[] GetFilterDistributionGroup()
    {
        return filterDistributionGroup;
    }

    public void SetWeights(int[] value)
    {
        filterDistributionGroup = value;
    }

    /// <summary>
    /// Records a restricted user sees.
    /// </summary>
    public int[] GetAllowedIds()
    {
        return allowedIds;
    }

    public void SetRanks(int[] value)
    {
        allowedIds = value;
    }

    public void SetKeys(int[] value)
    {
        accessibleIds = value;
    }

    public void SetItems(SlotRange[] value)
    {
        slotRanges = value;
    }

    public void SetParts(FlagRecord[] value)
    {
        parts = value;
    }

    /// <summary>
    /// Rights on the direction (budget item) with the given id, from the slot ranges; None when no
    /// range names it.
    /// </summary>
    public EditMode2 GetDirectionRights(int directionId)
    {
        if (slotRanges != null)
        {
            foreach (SlotRange range in slotRanges)
            {
                if (range != null && range.GetIndex() == directionId)
                {
                    return range.GetEnd();
                }
            }
        }
        return EditMode2.None;
    }

    /// <summary>
    /// True when the profile or list with the given id is among those the user may open.
    /// </summary>
    public bool CanAccess(int id)
    {
        return accessibleIds != null && System.Array.IndexOf(accessibleIds, id) >= 0;
    }
}
