using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DisplayOptions
{
    internal int aagk;
    internal bool aagl;
    internal bool aagm;
    internal bool aagn;
    internal bool aago;
    internal bool aagp;
    internal bool aagq;
    internal bool aagr;
    internal bool aags;
    internal bool aagt;
    internal bool aagu;
    internal bool aagv;
    internal bool aagw;
    internal bool aagx;
    internal bool aagy;
    internal bool aagz;
    internal bool aaha;
    internal bool aahb;
    internal bool aahc;
    internal bool aahd;
    internal bool aahe;
    internal bool aahf;
    internal bool aahg;
    internal bool aahh;
    internal bool aahi;
    internal bool aahj;
    internal bool aahk;
    internal bool aahl;
    internal bool aahm;
    internal bool aahn;
    internal bool aaho;
    internal bool aahp;
    internal bool aahq;
    internal bool aahr;
    internal bool aahs;
    internal bool aaht;
    internal bool aahu;
    internal bool aahv;
    internal bool aahw;
    internal bool aahx;
    internal bool aahy;
    internal bool aahz;
    internal bool aaia;
    internal bool aaib;
    internal bool aaic;
    internal bool aaid;
    internal bool aaie;
    internal bool aaif;
    internal bool aaig;
    internal bool aaih;
    internal bool aaii;
    internal bool aaij;
    internal bool aaik;
    internal bool aail;
    internal bool aaim;
    internal bool aain;
    internal bool aaio;
    internal bool aaip;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DisplayOptions()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DisplayOptions(int id, bool visibleLocked, bool visibleHidden, bool visibleTarget, bool visibleTag, bool visibleHeader, bool visiblePrefix, bool visibleSuffix, bool visibleColor, bool invisibleLocked, bool invisibleHidden, bool invisibleTarget, bool invisibleTag, bool invisibleHeader, bool invisiblePrefix, bool invisibleSuffix, bool invisibleColor, bool includetxrbathistollcurrentamtdue_big, bool includetxrbanoncapitaltollscurrentamtdue_big, bool includetxrbaoverallcurrentamtdue, bool includetxrbacapitaltollscurrentamtdue_byevent, bool includetxrbacapitaltollscurrentamtdue_byevent_big, bool includetxrbanoncapitaltollscurrentamtdue, bool includetxrbthistollpaybackbalfrompayments, bool includetxrbthistollpaybackbalfrompayments_big, bool includetxrbaoverallcurrentamtdue_big, bool includetxallappliedamtreceived, bool includetxallappliedamtreceived_big, bool includetxrbcapitaltollspaybackbalfrompayments_byevent, bool includetxrbcapitaltollspaybackbalfrompayments_byevent_big, bool includetxrbnoncaptollspaybackbalfrompayments, bool includetxrbnoncaptollspaybackbalfrompayments_big, bool includetxrboverallpaybackbalfrompayments, bool includetxrboverallpayabackbalfrompayments_big, bool includetotalpaymentsamtpaid, bool includetotalpaymentsamtpaid_big, bool includetxreportcolumn21, bool includetxreportcolumn22, bool includetxreportcolumn23, bool includetxreportcolumn24, bool includetxreportcolumn25, bool includetxreportcolumn26, bool calcbalanceamtdue_noncapitaltollba_big, bool calcbalanceamtdue_overallba, bool calcbalanceamtdue_overallba_big, bool calcreportoption1, bool calcreportoption2, bool includetxreportcolumn27, bool calcreportoption3, bool calcreportoption4, bool includetxreportcolumn28, bool includetxreportcolumn29, bool includetxreportcolumn30, bool includetxreportcolumn31, bool includetxreportcolumn32, bool calcreportoption5, bool includetxreportcolumn33, bool includetxreportcolumn34)
    {
        this.aagk = id;
        this.aagl = visibleLocked;
        this.aagm = visibleHidden;
        this.aagn = visibleTarget;
        this.aago = visibleTag;
        this.aagp = visibleHeader;
        this.aagq = visiblePrefix;
        this.aagr = visibleSuffix;
        this.aags = visibleColor;
        this.aagt = invisibleLocked;
        this.aagu = invisibleHidden;
        this.aagv = invisibleTarget;
        this.aagw = invisibleTag;
        this.aagx = invisibleHeader;
        this.aagy = invisiblePrefix;
        this.aagz = invisibleSuffix;
        this.aaha = invisibleColor;
        this.aahb = includetxrbathistollcurrentamtdue_big;
        this.aahc = includetxrbanoncapitaltollscurrentamtdue_big;
        this.aahd = includetxrbaoverallcurrentamtdue;
        this.aahe = includetxrbacapitaltollscurrentamtdue_byevent;
        this.aahf = includetxrbacapitaltollscurrentamtdue_byevent_big;
        this.aahg = includetxrbanoncapitaltollscurrentamtdue;
        this.aahh = includetxrbthistollpaybackbalfrompayments;
        this.aahi = includetxrbthistollpaybackbalfrompayments_big;
        this.aahj = includetxrbaoverallcurrentamtdue_big;
        this.aahk = includetxallappliedamtreceived;
        this.aahl = includetxallappliedamtreceived_big;
        this.aahm = includetxrbcapitaltollspaybackbalfrompayments_byevent;
        this.aahn = includetxrbcapitaltollspaybackbalfrompayments_byevent_big;
        this.aaho = includetxrbnoncaptollspaybackbalfrompayments;
        this.aahp = includetxrbnoncaptollspaybackbalfrompayments_big;
        this.aahq = includetxrboverallpaybackbalfrompayments;
        this.aahr = includetxrboverallpayabackbalfrompayments_big;
        this.aahs = includetotalpaymentsamtpaid;
        this.aaht = includetotalpaymentsamtpaid_big;
        this.aahu = includetxreportcolumn21;
        this.aahv = includetxreportcolumn22;
        this.aahw = includetxreportcolumn23;
        this.aahx = includetxreportcolumn24;
        this.aahy = includetxreportcolumn25;
        this.aahz = includetxreportcolumn26;
        this.aaia = calcbalanceamtdue_noncapitaltollba_big;
        this.aaib = calcbalanceamtdue_overallba;
        this.aaic = calcbalanceamtdue_overallba_big;
        this.aaid = calcreportoption1;
        this.aaie = calcreportoption2;
        this.aaif = includetxreportcolumn27;
        this.aaig = calcreportoption3;
        this.aaih = calcreportoption4;
        this.aaii = includetxreportcolumn28;
        this.aaij = includetxreportcolumn29;
        this.aaik = includetxreportcolumn30;
        this.aail = includetxreportcolumn31;
        this.aaim = includetxreportcolumn32;
        this.aain = calcreportoption5;
        this.aaio = includetxreportcolumn33;
        this.aaip = includetxreportcolumn34;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.aagk;
    }

    /// <summary>
    /// Returns the visible locked.
    /// </summary>
    public bool GetVisibleLocked()
    {
        return this.aagl;
    }

    /// <summary>
    /// Sets the visible locked.
    /// </summary>
    public void SetVisibleLocked(bool value)
    {
        this.aagl = value;
    }

    /// <summary>
    /// Returns the visible hidden.
    /// </summary>
    public bool GetVisibleHidden()
    {
        return this.aagm;
    }

    /// <summary>
    /// Sets the visible hidden.
    /// </summary>
    public void SetVisibleHidden(bool value)
    {
        this.aagm = value;
    }

    /// <summary>
    /// Returns the visible target.
    /// </summary>
    public bool GetVisibleTarget()
    {
        return this.aagn;
    }

    /// <summary>
    /// Sets the visible target.
    /// </summary>
    public void SetVisibleTarget(bool value)
    {
        this.aagn = value;
    }

    /// <summary>
    /// Returns the visible tag.
    /// </summary>
    public bool GetVisibleTag()
    {
        return this.aago;
    }

    /// <summary>
    /// Sets the visible tag.
    /// </summary>
    public void SetVisibleTag(bool value)
    {
        this.aago = value;
    }

    /// <summary>
    /// Returns the visible header.
    /// </summary>
    public bool GetVisibleHeader()
    {
        return this.aagp;
    }

    /// <summary>
    /// Sets the visible header.
    /// </summary>
    public void SetVisibleHeader(bool value)
    {
        this.aagp = value;
    }

    /// <summary>
    /// Returns the visible prefix.
    /// </summary>
    public bool GetVisiblePrefix()
    {
        return this.aagq;
    }

    /// <summary>
    /// Sets the visible prefix.
    /// </summary>
    public void SetVisiblePrefix(bool value)
    {
        this.aagq = value;
    }

    /// <summary>
    /// Returns the visible suffix.
    /// </summary>
    public bool GetVisibleSuffix()
    {
        return this.aagr;
    }

    /// <summary>
    /// Sets the visible suffix.
    /// </summary>
    public void SetVisibleSuffix(bool value)
    {
        this.aagr = value;
    }

    /// <summary>
    /// Returns the visible color.
    /// </summary>
    public bool GetVisibleColor()
    {
        return this.aags;
    }

    /// <summary>
    /// Sets the visible color.
    /// </summary>
    public void SetVisibleColor(bool value)
    {
        this.aags = value;
    }

    /// <summary>
    /// Returns the invisible locked.
    /// </summary>
    public bool GetInvisibleLocked()
    {
        return this.aagt;
    }

    /// <summary>
    /// Sets the invisible locked.
    /// </summary>
    public void SetInvisibleLocked(bool value)
    {
        this.aagt = value;
    }

    /// <summary>
    /// Returns the invisible hidden.
    /// </summary>
    public bool GetInvisibleHidden()
    {
        return this.aagu;
    }

    /// <summary>
    /// Sets the invisible hidden.
    /// </summary>
    public void SetInvisibleHidden(bool value)
    {
        this.aagu = value;
    }

    /// <summary>
    /// Returns the invisible target.
    /// </summary>
    public bool GetInvisibleTarget()
    {
        return this.aagv;
    }

    /// <summary>
    /// Sets the invisible target.
    /// </summary>
    public void SetInvisibleTarget(bool value)
    {
        this.aagv = value;
    }

    /// <summary>
    /// Returns the invisible tag.
    /// </summary>
    public bool GetInvisibleTag()
    {
        return this.aagw;
    }

    /// <summary>
    /// Sets the invisible tag.
    /// </summary>
    public void SetInvisibleTag(bool value)
    {
        this.aagw = value;
    }

    /// <summary>
    /// Returns the invisible header.
    /// </summary>
    public bool GetInvisibleHeader()
    {
        return this.aagx;
    }

    /// <summary>
    /// Sets the invisible header.
    /// </summary>
    public void SetInvisibleHeader(bool value)
    {
        this.aagx = value;
    }

    /// <summary>
    /// Returns the invisible prefix.
    /// </summary>
    public bool GetInvisiblePrefix()
    {
        return this.aagy;
    }

    /// <summary>
    /// Sets the invisible prefix.
    /// </summary>
    public void SetInvisiblePrefix(bool value)
    {
        this.aagy = value;
    }

    /// <summary>
    /// Returns the invisible suffix.
    /// </summary>
    public bool GetInvisibleSuffix()
    {
        return this.aagz;
    }

    /// <summary>
    /// Sets the invisible suffix.
    /// </summary>
    public void SetInvisibleSuffix(bool value)
    {
        this.aagz = value;
    }

    /// <summary>
    /// Returns the invisible color.
    /// </summary>
    public bool GetInvisibleColor()
    {
        return this.aaha;
    }

    /// <summary>
    /// Sets the invisible color.
    /// </summary>
    public void SetInvisibleColor(bool value)
    {
        this.aaha = value;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.aagk);
        writer.Write(this.aagl);
        writer.Write(this.aagm);
        writer.Write(this.aagn);
        writer.Write(this.aago);
        writer.Write(this.aagp);
        writer.Write(this.aagq);
        writer.Write(this.aagr);
        writer.Write(this.aags);
        writer.Write(this.aagt);
        writer.Write(this.aagu);
        writer.Write(this.aagv);
        writer.Write(this.aagw);
        writer.Write(this.aagx);
        writer.Write(this.aagy);
        writer.Write(this.aagz);
        writer.Write(this.aaha);
        writer.Write(this.aahb);
        writer.Write(this.aahc);
        writer.Write(this.aahd);
        writer.Write(this.aahe);
        writer.Write(this.aahf);
        writer.Write(this.aahg);
        writer.Write(this.aahh);
        writer.Write(this.aahi);
        writer.Write(this.aahj);
        writer.Write(this.aahk);
        writer.Write(this.aahl);
        writer.Write(this.aahm);
        writer.Write(this.aahn);
        writer.Write(this.aaho);
        writer.Write(this.aahp);
        writer.Write(this.aahq);
        writer.Write(this.aahr);
        writer.Write(this.aahs);
        writer.Write(this.aaht);
        writer.Write(this.aahu);
        writer.Write(this.aahv);
        writer.Write(this.aahw);
        writer.Write(this.aahx);
        writer.Write(this.aahy);
        writer.Write(this.aahz);
        writer.Write(this.aaia);
        writer.Write(this.aaib);
        writer.Write(this.aaic);
        writer.Write(this.aaid);
        writer.Write(this.aaie);
        writer.Write(this.aaif);
        writer.Write(this.aaig);
        writer.Write(this.aaih);
        writer.Write(this.aaii);
        writer.Write(this.aaij);
        writer.Write(this.aaik);
        writer.Write(this.aail);
        writer.Write(this.aaim);
        writer.Write(this.aain);
        writer.Write(this.aaio);
        writer.Write(this.aaip);
    }

    /// <summary>
    /// Reads a DisplayOptions written by WriteTo.
    /// </summary>
    public static DisplayOptions ReadFrom(BinaryReader reader)
    {
        DisplayOptions result = new DisplayOptions();
        result.aagk = reader.ReadInt32();
        result.aagl = reader.ReadBoolean();
        result.aagm = reader.ReadBoolean();
        result.aagn = reader.ReadBoolean();
        result.aago = reader.ReadBoolean();
        result.aagp = reader.ReadBoolean();
        result.aagq = reader.ReadBoolean();
        result.aagr = reader.ReadBoolean();
        result.aags = reader.ReadBoolean();
        result.aagt = reader.ReadBoolean();
        result.aagu = reader.ReadBoolean();
        result.aagv = reader.ReadBoolean();
        result.aagw = reader.ReadBoolean();
        result.aagx = reader.ReadBoolean();
        result.aagy = reader.ReadBoolean();
        result.aagz = reader.ReadBoolean();
        result.aaha = reader.ReadBoolean();
        result.aahb = reader.ReadBoolean();
        result.aahc = reader.ReadBoolean();
        result.aahd = reader.ReadBoolean();
        result.aahe = reader.ReadBoolean();
        result.aahf = reader.ReadBoolean();
        result.aahg = reader.ReadBoolean();
        result.aahh = reader.ReadBoolean();
        result.aahi = reader.ReadBoolean();
        result.aahj = reader.ReadBoolean();
        result.aahk = reader.ReadBoolean();
        result.aahl = reader.ReadBoolean();
        result.aahm = reader.ReadBoolean();
        result.aahn = reader.ReadBoolean();
        result.aaho = reader.ReadBoolean();
        result.aahp = reader.ReadBoolean();
        result.aahq = reader.ReadBoolean();
        result.aahr = reader.ReadBoolean();
        result.aahs = reader.ReadBoolean();
        result.aaht = reader.ReadBoolean();
        result.aahu = reader.ReadBoolean();
        result.aahv = reader.ReadBoolean();
        result.aahw = reader.ReadBoolean();
        result.aahx = reader.ReadBoolean();
        result.aahy = reader.ReadBoolean();
        result.aahz = reader.ReadBoolean();
        result.aaia = reader.ReadBoolean();
        result.aaib = reader.ReadBoolean();
        result.aaic = reader.ReadBoolean();
        result.aaid = reader.ReadBoolean();
        result.aaie = reader.ReadBoolean();
        result.aaif = reader.ReadBoolean();
        result.aaig = reader.ReadBoolean();
        result.aaih = reader.ReadBoolean();
        result.aaii = reader.ReadBoolean();
        result.aaij = reader.ReadBoolean();
        result.aaik = reader.ReadBoolean();
        result.aail = reader.ReadBoolean();
        result.aaim = reader.ReadBoolean();
        result.aain = reader.ReadBoolean();
        result.aaio = reader.ReadBoolean();
        result.aaip = reader.ReadBoolean();
        return result;
    }
}
