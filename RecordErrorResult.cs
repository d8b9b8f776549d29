using System;

// Cette classe gère les messages envoyés par le serveur pour l'import des sources CSV

/// <summary>
/// Message contenant le résultat de l'importation d'un fichier CSV ou le fichier listant les enregistrements supprimés encore référencés
/// </summary>
internal sealed class RecordErrorResult : ResultBase
{
    /// <summary>
    /// This is null for the error-only constructor and for the referenced-records constructor.
    /// </summary>
    private ImportRecord importResult;                  // résultat de l'importation
    /// <summary>
    /// This is set only by the referenced-records constructor and is null otherwise.
    /// </summary>
    private string fileName;                            // identifiant du fichier avec la liste des enregistrements invalides

    ///Constructeur par défaut
    public RecordErrorResult(DatabaseErrorCode nMsgError, Exception nMsgException) : base(nMsgError, nMsgException) { importResult = null; }

    /// <summary>
    /// Constructeur utilisé lors de la réussite de l'importation du fichier CSV
    /// </summary>
    /// <param name="nResultCSV"></param>
    public RecordErrorResult(ImportRecord nResultCSV) : base(DatabaseErrorCode.NoError, null) { importResult = nResultCSV; }

    /// <summary>
    /// Constructeur utilisé lorsqu'un problème a eu lieu au cours de l'importation du fichier CSV
    /// </summary>
    /// <param name="nResultCSV"></param>
    /// <param name="nMsgError"></param>
    /// <param name="nMsgException"></param>
    public RecordErrorResult(ImportRecord nResultCSV, DatabaseErrorCode nMsgError, Exception nMsgException) : base(nMsgError, nMsgException) { importResult = nResultCSV; }

    /// <summary>
    /// Constructeur utilisé lorsque des enregistrements supprimés sont encore utilisés dans les autres tables
    /// </summary>
    /// <param name="nFileName"></param>
    /// <param name="nMsgException"></param>
    public RecordErrorResult(string nFileName, Exception nMsgException) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, nMsgException) { importResult = null; fileName = nFileName; }

    /// <summary>
    /// Retourne le résultat de l'importation du fichier CSV
    /// </summary>
    /// <returns></returns>
    public ImportRecord GetErrorItem() { return importResult; }

    /// <summary>
    /// Retourne l'identifiant du fichier avec la liste des enregistrements perturbant l'intégrité de la base
    /// Retourne null s'il n'a pas été renseigné
    /// </summary>
    /// <returns></returns>
    public string GetErrorText() { return fileName; }

    #region Implémentation des membres virtuels de la classe de base

    /// <summary>
    /// The message object is the import result, not the file name. A caller handling referenced
    /// records must use GetErrorText.
    /// </summary>
    public override object GetData() { return importResult; }

    public override object[] GetParameters() { return null; }

    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }

    public override AccessPermission GetOperation() { return AccessPermission.CSVImportDataDelete; }

    public override PermissionTarget GetChangeScope() { return PermissionTarget.CSVImportDataDelete; }

    /// <summary>
    /// True only when the result code is DeletedRecordHaveReferenced, which is the code the string
    /// constructor passes.
    /// </summary>
    public override bool IsExpectedError() { return (base.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced); }

    #endregion

}
