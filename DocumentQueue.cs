using System.Collections.Generic;

/// <summary>
/// The payment documents waiting for confirmation, as the server lists them, and the entry lines
/// of one month that an entry document takes over.
/// </summary>
internal static class DocumentQueue
{
    /// <summary>
    /// Returns the first document waiting for confirmation, opened for editing; null when there
    /// is none or the list could not be read (the error is shown).
    /// </summary>
    public static OpenRequest GetCurrent()
    {
        AppointmentRecord[] documents = LoadDocuments();
        if (documents == null || documents.Length == 0)
        {
            return null;
        }
        return new OpenRequest(documents[0], true, null);
    }

    /// <summary>
    /// Returns the most recent (by date) document waiting for confirmation, opened for editing;
    /// null when there is none or the list could not be read.
    /// </summary>
    public static OpenRequest GetLatest()
    {
        AppointmentRecord[] documents = LoadDocuments();
        if (documents == null || documents.Length == 0)
        {
            return null;
        }
        AppointmentRecord latest = documents[0];
        foreach (AppointmentRecord document in documents)
        {
            if (document.GetDate() > latest.GetDate())
            {
                latest = document;
            }
        }
        return new OpenRequest(latest, true, null);
    }

    private static AppointmentRecord[] LoadDocuments()
    {
        EntryListResponse response = DelegateBridge.ConvertSizedMessageToEntryListResponse(new SizedMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), 0, int.MaxValue));
        if (response.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(response.GetDescription());
            return null;
        }
        return response.GetEntries();
    }

    /// <summary>
    /// Returns the entry lines of one month in one pay direction; with an owner only that
    /// document's lines. Null when the month could not be read (the error is shown).
    /// </summary>
    public static ItemList LoadMonth(int year, int month, bool isFirstDirection, int? ownerId)
    {
        DataModel model = DelegateBridge.ConvertPrioritizedRecordToDataModelAlt(new PrioritizedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), (short)year, (byte)month, isFirstDirection, false));
        if (model.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(model.GetDescription());
            return null;
        }
        List<ExtendedRecord2> lines = new List<ExtendedRecord2>();
        if (model.GetColumns() != null)
        {
            foreach (ItemRecord2 column in model.GetColumns())
            {
                ExtendedRecord2 line = column as ExtendedRecord2;
                if (line != null && (!ownerId.HasValue || line.GetPosition() == ownerId.Value))
                {
                    lines.Add(line);
                }
            }
        }
        return new ItemList(lines.ToArray());
    }
}
