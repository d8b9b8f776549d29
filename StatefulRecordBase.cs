/*
 * Abstract KeyedItem whose subclasses supply get and set for an optional row limit and a TreeItem
 * source.
 */
using System;

public abstract class StatefulRecordBase : KeyedItem
{
    public abstract Int32? GetMaxRows();

    public abstract void SetMaxRows(Int32? value);

    public abstract TreeItem GetSource();

    public abstract void SetSource(TreeItem source);

    protected StatefulRecordBase()
    {

    }
}
