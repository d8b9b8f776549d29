using System;

#region Classe GroupErrorResult

// Cette classe gère les messages envoyés par le serveur lors de l'ajout d'un groupe à un projet

/// <summary>
/// Message contenant l'enregistrement suite à la demande d'ajout de groupe de projet sur le serveur
/// </summary>
internal sealed class GroupErrorResult : ResultBase
{
    /// <summary>
    /// This is null only when the error-only constructor was used. On failure it may still hold the
    /// submitted group.
    /// </summary>
    private IndexHolder groupProject;                                       // l'enregistrement du groupe ajouté au projet

    ///Constructeur par défaut
    public GroupErrorResult(DatabaseErrorCode nMsgError, Exception nMsgException) : base(nMsgError, nMsgException) { groupProject = null; }

    /// <summary>
    /// Constructeur utilisé lors de la demande réussie sur le serveur
    /// </summary>
    /// <param name="nGroupProj"></param>
    public GroupErrorResult(IndexHolder nGroupProj) : base(DatabaseErrorCode.NoError, null) { groupProject = nGroupProj; }

    /// <summary>
    /// Constructeur utilisé lorsqu'un problème a eu lieu sur le serveur pendant le traitement de la requête
    /// </summary>
    /// <param name="nGroupProj"></param>
    /// <param name="nMsgError"></param>
    /// <param name="nMsgException"></param>
    public GroupErrorResult(IndexHolder nGroupProj, DatabaseErrorCode nMsgError, Exception nMsgException) : base(nMsgError, nMsgException) { groupProject = nGroupProj; }

    /// <summary>
    /// Retourne l'enregistrement du groupe soumis à une demande d'ajout sur le serveur
    /// </summary>
    /// <returns></returns>
    public IndexHolder GetGroup() { return groupProject; }

    #region Implémentation des membres virtuels de la classe de base

    public override object GetData() { return groupProject; }

    public override object[] GetParameters() { return null; }

    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }

    /// <summary>
    /// The operation value and the operation code value are different members,
    /// ProjectGroupRequestInsert and ProjectGroupAdd.
    /// </summary>
    public override AccessPermission GetOperation() { return AccessPermission.ProjectGroupRequestInsert; }

    public override PermissionTarget GetChangeScope() { return PermissionTarget.ProjectGroupAdd; }

    #endregion
}

#endregion
