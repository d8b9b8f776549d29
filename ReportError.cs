using System;

/// <summary>
/// Результат сохранения отчета.
/// </summary>
internal sealed class ReportError : ResultBase
{
    /// <summary>
    /// Отчет.
    /// </summary>
    private Contact _report;


    #region Конструкторы

    /// <summary>
    /// Конструктор варианта при возникновении исключения
    /// без данных отчета.
    /// </summary>
    /// <param name="endState">Результирующее состояние.</param>
    /// <param name="ex">Исключение.</param>
    public ReportError(DatabaseErrorCode endState, Exception ex) : base(endState, ex)
    {
        // With no report, GetData returns null for this failure result.
        _report = null;
    }

    /// <summary>
    /// Конструктор.
    /// Генерация результата при успешной операции.
    /// </summary>
    /// <param name="acc">Отчет.</param>
    public ReportError(Contact acc) : base(DatabaseErrorCode.NoError, null)
    {
        // Success always carries NoError and no exception.
        _report = acc;
    }

	/// <summary>
	/// Конструктор варианта при возникновении исключения.
	/// </summary>
	/// <param name="acc">Отчет.</param>
	/// <param name="endState">Результирующее состояние.</param>
	/// <param name="ex">Исключение.</param>
    public ReportError(Contact acc, DatabaseErrorCode endState,
        Exception ex)  : base(endState, ex)
	{
		// Keeps the report even on failure, so callers can see what was being saved.
		_report = acc;
	}

    #endregion



	#region Методы доступа к вспомогательным данным

    /// <summary>
    /// Возвращает данные результата.
    /// </summary>
    /// <returns>Отчет.</returns>
    public Contact GetReport()
	{
		return _report;
	}

	#region Реализация абстрактных методов

    /// <summary>
    /// Получение данных.
    /// </summary>
    /// <returns>Отчет.</returns>
    public override Object GetData() { return _report; }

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
		// A single report is the result content, unlike the table result of CodeError.
		return ViewMode2.Single;
	}

	/// <summary>
	/// Возвращает источник события.
	/// </summary>
	/// <returns>Источник события.</returns>
	public override AccessPermission GetOperation()
	{
		return AccessPermission.ReportSave;
	}

	/// <summary>
	/// Возвращает тип события.
	/// </summary>
	/// <returns>Тип события.</returns>
	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.ReportEdit;
	}

	#endregion
}
