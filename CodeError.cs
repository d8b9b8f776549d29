using System;

/// <summary>
/// Результат операции с набором кодов.
/// </summary>
internal sealed class CodeError : ResultBase
{
    /// <summary>
    /// Коды.
    /// </summary>
    private int[] _codes;


    #region Конструкторы

    /// <summary>
    /// Конструктор варианта при возникновении исключения.
    /// </summary>
    /// <param name="endState">Результирующее состояние.</param>
    /// <param name="ex">Исключение.</param>
    public CodeError(DatabaseErrorCode endState, Exception ex) : base(endState, ex)
    {
    }

    /// <summary>
    /// Конструктор.
    /// Генерация результата при успешной операции.
    /// </summary>
    /// <param name="codes">Коды.</param>
    public CodeError(int[] codes) : base(DatabaseErrorCode.NoError, null)
    {
        // Codes are kept only on success; the failure constructor leaves _codes null.
        _codes = codes;
    }

    #endregion


    #region Методы доступа к вспомогательным данным

    /// <summary>
    /// Возвращает коды.
    /// </summary>
    /// <returns>Коды.</returns>
    public int[] GetCodes()
    {
        return _codes;
    }

    /// <summary>
    /// Получение данных.
    /// </summary>
    /// <returns>Нет данных.</returns>
    public override Object GetData() { return null; }

    /// <summary>
    /// Получение артефактов.
    /// </summary>
    /// <returns>Нет артефактов.</returns>
    public override Object[] GetParameters() { return null; }

    /// <summary>
    /// Тип элемента.
    /// </summary>
    /// <returns>Тип элемента.</returns>
    public override ViewMode2 GetViewMode()
    {
        // The result is a set of codes, so it reports Table.
        return ViewMode2.Table;
    }

    /// <summary>
    /// Возвращает источник события.
    /// </summary>
    /// <returns>Источник события.</returns>
    public override AccessPermission GetOperation()
    {
        // The Internal kinds keep this result apart from the report and group saves.
        return AccessPermission.Iternal;
    }

    /// <summary>
    /// Возвращает тип события.
    /// </summary>
    /// <returns>Тип события.</returns>
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    #endregion
}
