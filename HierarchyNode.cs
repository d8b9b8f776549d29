#region Classe HierarchyNode

/// <summary>
/// Noeud d'une arborescence avec son parent, ses enfants et ses attributs
/// </summary>
public sealed class HierarchyNode : ColumnSetBase, IValidatable
{
    /// <summary>
    /// The parent reference and parentId are stored separately, and nothing here keeps them in
    /// sync.
    /// </summary>
    internal HierarchyNode parent;                                          // noeud parent
    internal HierarchyNode[] children;                                      // noeuds enfants
    internal ValidatedValue[] attributes;                                   // attributs du noeud
    internal int id;                                                        // identifiant
    internal string code;                                                   // code
    internal int? parentId;                                                 // identifiant du parent
    internal string label;                                                  // libellé
    internal bool isHidden;

    ///Constructeur par défaut
    public HierarchyNode() { }

    /// <summary>
    /// Constructeur
    /// </summary>
    /// <param name="id"></param>
    /// <param name="code"></param>
    /// <param name="parentId"></param>
    /// <param name="label"></param>
    /// <param name="isHidden"></param>
    public HierarchyNode(int id, string code, int? parentId, string label, bool isHidden)
    {
        this.id = id;
        this.code = code;
        this.parentId = parentId;
        this.label = label;
        this.isHidden = isHidden;
    }

    /// <summary>
    /// This returns the isHidden field passed to the constructor.
    /// </summary>
    public bool GetIsHidden() { return this.isHidden; }

    /// <summary>
    /// Retourne le noeud parent
    /// </summary>
    /// <returns></returns>
    public HierarchyNode GetParent() { return this.parent; }

    /// <summary>
    /// Assigne le noeud parent
    /// </summary>
    /// <param name="parent"></param>
    public void SetParent(HierarchyNode parent) { this.parent = parent; }

    /// <summary>
    /// Retourne les noeuds enfants
    /// </summary>
    /// <returns></returns>
    public HierarchyNode[] GetChildren5() { return this.children; }

    /// <summary>
    /// Assigne les noeuds enfants
    /// </summary>
    /// <param name="subrecords"></param>
    public void SetChildren(HierarchyNode[] subrecords) { this.children = subrecords; }

    public int GetId() { return this.id; }

    public string GetCode() { return this.code; }

    public int? GetParentId3() { return this.parentId; }

    public string GetLabel() { return this.label; }

    #region Implémentation des membres virtuels de la classe de base

    /// <summary>
    /// This returns the same id as GetId.
    /// </summary>
    public override int GetIdentifier() { return this.id; }

    public override int? GetParentId() { return this.parentId; }

    public override void SetParentId(int? id) { this.parentId = id; }

    public override TreeItem GetParentNode() { return this.parent; }

    /// <summary>
    /// The value is cast to HierarchyNode, so any other TreeItem throws InvalidCastException. A
    /// null value is accepted.
    /// </summary>
    public override void SetParentNode(TreeItem value) { this.parent = (HierarchyNode)value; }

    public override TreeItem[] GetChildren() { return this.children; }

    /// <summary>
    /// This needs an actual HierarchyNode[] instance. A TreeItem[] that contains only HierarchyNode
    /// items still fails the cast.
    /// </summary>
    public override void SetChildren(TreeItem[] value) { this.children = (HierarchyNode[])value; }

    public ValidatedValue[] GetAttributes() { return this.attributes; }

    public void SetAttributes(ValidatedValue[] value) { this.attributes = value; }

    public override StatefulRecordBase[] GetColumns() { return this.attributes; }

    /// <summary>
    /// The same array rule applies here: the runtime type must be ValidatedValue[].
    /// </summary>
    public override void SetColumns(StatefulRecordBase[] value) { this.attributes = (ValidatedValue[])value; }

    #endregion

}

#endregion
