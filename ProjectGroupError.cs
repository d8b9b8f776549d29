using System;

/// <summary>
/// Результат сохранения группы проектов.
/// </summary>
internal sealed class ProjectGroupError : ResultBase
{
    /// <summary>
    /// Группа.
    /// </summary>
    private EmptyValue _group;



    #region Конструкторы

    /// <summary>
    /// Конструктор варианта при возникновении исключения
    /// без данных группы.
    /// </summary>
    /// <param name="endState">Результирующее состояние.</param>
    /// <param name="ex">Исключение.</param>
    public ProjectGroupError(DatabaseErrorCode endState, Exception ex) : base(endState, ex)
    {
        // Without a group, GetData and GetProjectGroup both return null.
        _group = null;
    }

    /// <summary>
    /// Конструктор.
    /// Генерация результата при успешной операции.
    /// </summary>
    /// <param name="gr">Группа.</param>
    public ProjectGroupError(EmptyValue gr): base(DatabaseErrorCode.NoError, null)
    {
        // Success always uses NoError and a null exception.
        _group = gr;
    }

    /// <summary>
    /// Конструктор варианта при возникновении исключения.
    /// </summary>
    /// <param name="gr">Группа.</param>
    /// <param name="endState">Результирующее состояние.</param>
    /// <param name="ex">Исключение.</param>
    public ProjectGroupError(EmptyValue gr, DatabaseErrorCode endState,
        Exception ex)  : base(endState, ex)
    {
        // The group is kept alongside the error so that a failed save still exposes its data.
        _group = gr;
    }

    #endregion



    #region Методы доступа к вспомогательным данным

    /// <summary>
    /// Возвращает данные результата.
    /// </summary>
    /// <returns>Группа.</returns>
    public EmptyValue GetProjectGroup()
    {
        return _group;
    }


    #region Реализация абстрактных методов

    /// <summary>
    /// Получение данных.
    /// </summary>
    /// <returns>Группа.</returns>
    public override Object GetData() { return _group; }

    /// <summary>
    /// Получение артефактов.
    /// </summary>
    /// <returns>Нет артефактов.</returns>
    public override Object[] GetParameters() { return null; }
    #endregion

    /// <summary>
    /// Добавление данных о типах элементов
    /// в структуру результата.
    /// </summary>
    /// <returns>Тип элемента.</returns>
    public override ViewMode2 GetViewMode()
    {
        // The result describes one group, so it reports Single.
        return ViewMode2.Single;
    }

    /// <summary>
    /// Возвращает источник события.
    /// </summary>
    /// <returns>Источник события.</returns>
    public override AccessPermission GetOperation()
    {
        // Save and edit kinds name the project group, so the result can be routed separately from
        // report results.
        return AccessPermission.ProjectGroupSave;
    }

    /// <summary>
    /// Возвращает тип события.
    /// </summary>
    /// <returns>Тип события.</returns>
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ProjectGroupEdit;
    }
    #endregion

}
