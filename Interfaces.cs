/*
 * Contracts for objects that expose a date period or a display name.
 */
using System;

internal interface IPeriodProvider
{
    DateTime GetFromDate();

    DateTime GetToDate();

    bool HasPeriod();

    DateRange2 GetPeriodOwner();
}

internal interface IDisplayable
{
    string GetDisplayName();
}
