using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DisplayOptions
{
    internal int id;
    internal bool visibleLocked;
    internal bool visibleHidden;
    internal bool visibleTarget;
    internal bool visibleTag;
    internal bool visibleHeader;
    internal bool visiblePrefix;
    internal bool visibleSuffix;
    internal bool visibleColor;
    internal bool invisibleLocked;
    internal bool invisibleHidden;
    internal bool invisibleTarget;
    internal bool invisibleTag;
    internal bool invisibleHeader;
    internal bool invisiblePrefix;
    internal bool invisibleSuffix;
    internal bool invisibleColor;
    internal bool includetxrbathistollcurrentamtdue_big;
    internal bool includetxrbanoncapitaltollscurrentamtdue_big;
    internal bool includetxrbaoverallcurrentamtdue;
    internal bool includetxrbacapitaltollscurrentamtdue_byevent;
    internal bool includetxrbacapitaltollscurrentamtdue_byevent_big;
    internal bool includetxrbanoncapitaltollscurrentamtdue;
    internal bool includetxrbthistollpaybackbalfrompayments;
    internal bool includetxrbthistollpaybackbalfrompayments_big;
    internal bool includetxrbaoverallcurrentamtdue_big;
    internal bool includetxallappliedamtreceived;
    internal bool includetxallappliedamtreceived_big;
    internal bool includetxrbcapitaltollspaybackbalfrompayments_byevent;
    internal bool includetxrbcapitaltollspaybackbalfrompayments_byevent_big;
    internal bool includetxrbnoncaptollspaybackbalfrompayments;
    internal bool includetxrbnoncaptollspaybackbalfrompayments_big;
    internal bool includetxrboverallpaybackbalfrompayments;
    internal bool includetxrboverallpayabackbalfrompayments_big;
    internal bool includetotalpaymentsamtpaid;
    internal bool includetotalpaymentsamtpaid_big;
    internal bool includetxreportcolumn21;
    internal bool includetxreportcolumn22;
    internal bool includetxreportcolumn23;
    internal bool includetxreportcolumn24;
    internal bool includetxreportcolumn25;
    internal bool includetxreportcolumn26;
    internal bool calcbalanceamtdue_noncapitaltollba_big;
    internal bool calcbalanceamtdue_overallba;
    internal bool calcbalanceamtdue_overallba_big;
    internal bool calcreportoption1;
    internal bool calcreportoption2;
    internal bool includetxreportcolumn27;
    internal bool calcreportoption3;
    internal bool calcreportoption4;
    internal bool includetxreportcolumn28;
    internal bool includetxreportcolumn29;
    internal bool includetxreportcolumn30;
    internal bool includetxreportcolumn31;
    internal bool includetxreportcolumn32;
    internal bool calcreportoption5;
    internal bool includetxreportcolumn33;
    internal bool includetxreportcolumn34;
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
        this.id = id;
        this.visibleLocked = visibleLocked;
        this.visibleHidden = visibleHidden;
        this.visibleTarget = visibleTarget;
        this.visibleTag = visibleTag;
        this.visibleHeader = visibleHeader;
        this.visiblePrefix = visiblePrefix;
        this.visibleSuffix = visibleSuffix;
        this.visibleColor = visibleColor;
        this.invisibleLocked = invisibleLocked;
        this.invisibleHidden = invisibleHidden;
        this.invisibleTarget = invisibleTarget;
        this.invisibleTag = invisibleTag;
        this.invisibleHeader = invisibleHeader;
        this.invisiblePrefix = invisiblePrefix;
        this.invisibleSuffix = invisibleSuffix;
        this.invisibleColor = invisibleColor;
        this.includetxrbathistollcurrentamtdue_big = includetxrbathistollcurrentamtdue_big;
        this.includetxrbanoncapitaltollscurrentamtdue_big = includetxrbanoncapitaltollscurrentamtdue_big;
        this.includetxrbaoverallcurrentamtdue = includetxrbaoverallcurrentamtdue;
        this.includetxrbacapitaltollscurrentamtdue_byevent = includetxrbacapitaltollscurrentamtdue_byevent;
        this.includetxrbacapitaltollscurrentamtdue_byevent_big = includetxrbacapitaltollscurrentamtdue_byevent_big;
        this.includetxrbanoncapitaltollscurrentamtdue = includetxrbanoncapitaltollscurrentamtdue;
        this.includetxrbthistollpaybackbalfrompayments = includetxrbthistollpaybackbalfrompayments;
        this.includetxrbthistollpaybackbalfrompayments_big = includetxrbthistollpaybackbalfrompayments_big;
        this.includetxrbaoverallcurrentamtdue_big = includetxrbaoverallcurrentamtdue_big;
        this.includetxallappliedamtreceived = includetxallappliedamtreceived;
        this.includetxallappliedamtreceived_big = includetxallappliedamtreceived_big;
        this.includetxrbcapitaltollspaybackbalfrompayments_byevent = includetxrbcapitaltollspaybackbalfrompayments_byevent;
        this.includetxrbcapitaltollspaybackbalfrompayments_byevent_big = includetxrbcapitaltollspaybackbalfrompayments_byevent_big;
        this.includetxrbnoncaptollspaybackbalfrompayments = includetxrbnoncaptollspaybackbalfrompayments;
        this.includetxrbnoncaptollspaybackbalfrompayments_big = includetxrbnoncaptollspaybackbalfrompayments_big;
        this.includetxrboverallpaybackbalfrompayments = includetxrboverallpaybackbalfrompayments;
        this.includetxrboverallpayabackbalfrompayments_big = includetxrboverallpayabackbalfrompayments_big;
        this.includetotalpaymentsamtpaid = includetotalpaymentsamtpaid;
        this.includetotalpaymentsamtpaid_big = includetotalpaymentsamtpaid_big;
        this.includetxreportcolumn21 = includetxreportcolumn21;
        this.includetxreportcolumn22 = includetxreportcolumn22;
        this.includetxreportcolumn23 = includetxreportcolumn23;
        this.includetxreportcolumn24 = includetxreportcolumn24;
        this.includetxreportcolumn25 = includetxreportcolumn25;
        this.includetxreportcolumn26 = includetxreportcolumn26;
        this.calcbalanceamtdue_noncapitaltollba_big = calcbalanceamtdue_noncapitaltollba_big;
        this.calcbalanceamtdue_overallba = calcbalanceamtdue_overallba;
        this.calcbalanceamtdue_overallba_big = calcbalanceamtdue_overallba_big;
        this.calcreportoption1 = calcreportoption1;
        this.calcreportoption2 = calcreportoption2;
        this.includetxreportcolumn27 = includetxreportcolumn27;
        this.calcreportoption3 = calcreportoption3;
        this.calcreportoption4 = calcreportoption4;
        this.includetxreportcolumn28 = includetxreportcolumn28;
        this.includetxreportcolumn29 = includetxreportcolumn29;
        this.includetxreportcolumn30 = includetxreportcolumn30;
        this.includetxreportcolumn31 = includetxreportcolumn31;
        this.includetxreportcolumn32 = includetxreportcolumn32;
        this.calcreportoption5 = calcreportoption5;
        this.includetxreportcolumn33 = includetxreportcolumn33;
        this.includetxreportcolumn34 = includetxreportcolumn34;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the visible locked.
    /// </summary>
    public bool GetVisibleLocked()
    {
        return this.visibleLocked;
    }

    /// <summary>
    /// Sets the visible locked.
    /// </summary>
    public void SetVisibleLocked(bool value)
    {
        this.visibleLocked = value;
    }

    /// <summary>
    /// Returns the visible hidden.
    /// </summary>
    public bool GetVisibleHidden()
    {
        return this.visibleHidden;
    }

    /// <summary>
    /// Sets the visible hidden.
    /// </summary>
    public void SetVisibleHidden(bool value)
    {
        this.visibleHidden = value;
    }

    /// <summary>
    /// Returns the visible target.
    /// </summary>
    public bool GetVisibleTarget()
    {
        return this.visibleTarget;
    }

    /// <summary>
    /// Sets the visible target.
    /// </summary>
    public void SetVisibleTarget(bool value)
    {
        this.visibleTarget = value;
    }

    /// <summary>
    /// Returns the visible tag.
    /// </summary>
    public bool GetVisibleTag()
    {
        return this.visibleTag;
    }

    /// <summary>
    /// Sets the visible tag.
    /// </summary>
    public void SetVisibleTag(bool value)
    {
        this.visibleTag = value;
    }

    /// <summary>
    /// Returns the visible header.
    /// </summary>
    public bool GetVisibleHeader()
    {
        return this.visibleHeader;
    }

    /// <summary>
    /// Sets the visible header.
    /// </summary>
    public void SetVisibleHeader(bool value)
    {
        this.visibleHeader = value;
    }

    /// <summary>
    /// Returns the visible prefix.
    /// </summary>
    public bool GetVisiblePrefix()
    {
        return this.visiblePrefix;
    }

    /// <summary>
    /// Sets the visible prefix.
    /// </summary>
    public void SetVisiblePrefix(bool value)
    {
        this.visiblePrefix = value;
    }

    /// <summary>
    /// Returns the visible suffix.
    /// </summary>
    public bool GetVisibleSuffix()
    {
        return this.visibleSuffix;
    }

    /// <summary>
    /// Sets the visible suffix.
    /// </summary>
    public void SetVisibleSuffix(bool value)
    {
        this.visibleSuffix = value;
    }

    /// <summary>
    /// Returns the visible color.
    /// </summary>
    public bool GetVisibleColor()
    {
        return this.visibleColor;
    }

    /// <summary>
    /// Sets the visible color.
    /// </summary>
    public void SetVisibleColor(bool value)
    {
        this.visibleColor = value;
    }

    /// <summary>
    /// Returns the invisible locked.
    /// </summary>
    public bool GetInvisibleLocked()
    {
        return this.invisibleLocked;
    }

    /// <summary>
    /// Sets the invisible locked.
    /// </summary>
    public void SetInvisibleLocked(bool value)
    {
        this.invisibleLocked = value;
    }

    /// <summary>
    /// Returns the invisible hidden.
    /// </summary>
    public bool GetInvisibleHidden()
    {
        return this.invisibleHidden;
    }

    /// <summary>
    /// Sets the invisible hidden.
    /// </summary>
    public void SetInvisibleHidden(bool value)
    {
        this.invisibleHidden = value;
    }

    /// <summary>
    /// Returns the invisible target.
    /// </summary>
    public bool GetInvisibleTarget()
    {
        return this.invisibleTarget;
    }

    /// <summary>
    /// Sets the invisible target.
    /// </summary>
    public void SetInvisibleTarget(bool value)
    {
        this.invisibleTarget = value;
    }

    /// <summary>
    /// Returns the invisible tag.
    /// </summary>
    public bool GetInvisibleTag()
    {
        return this.invisibleTag;
    }

    /// <summary>
    /// Sets the invisible tag.
    /// </summary>
    public void SetInvisibleTag(bool value)
    {
        this.invisibleTag = value;
    }

    /// <summary>
    /// Returns the invisible header.
    /// </summary>
    public bool GetInvisibleHeader()
    {
        return this.invisibleHeader;
    }

    /// <summary>
    /// Sets the invisible header.
    /// </summary>
    public void SetInvisibleHeader(bool value)
    {
        this.invisibleHeader = value;
    }

    /// <summary>
    /// Returns the invisible prefix.
    /// </summary>
    public bool GetInvisiblePrefix()
    {
        return this.invisiblePrefix;
    }

    /// <summary>
    /// Sets the invisible prefix.
    /// </summary>
    public void SetInvisiblePrefix(bool value)
    {
        this.invisiblePrefix = value;
    }

    /// <summary>
    /// Returns the invisible suffix.
    /// </summary>
    public bool GetInvisibleSuffix()
    {
        return this.invisibleSuffix;
    }

    /// <summary>
    /// Sets the invisible suffix.
    /// </summary>
    public void SetInvisibleSuffix(bool value)
    {
        this.invisibleSuffix = value;
    }

    /// <summary>
    /// Returns the invisible color.
    /// </summary>
    public bool GetInvisibleColor()
    {
        return this.invisibleColor;
    }

    /// <summary>
    /// Sets the invisible color.
    /// </summary>
    public void SetInvisibleColor(bool value)
    {
        this.invisibleColor = value;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        writer.Write(this.visibleLocked);
        writer.Write(this.visibleHidden);
        writer.Write(this.visibleTarget);
        writer.Write(this.visibleTag);
        writer.Write(this.visibleHeader);
        writer.Write(this.visiblePrefix);
        writer.Write(this.visibleSuffix);
        writer.Write(this.visibleColor);
        writer.Write(this.invisibleLocked);
        writer.Write(this.invisibleHidden);
        writer.Write(this.invisibleTarget);
        writer.Write(this.invisibleTag);
        writer.Write(this.invisibleHeader);
        writer.Write(this.invisiblePrefix);
        writer.Write(this.invisibleSuffix);
        writer.Write(this.invisibleColor);
        writer.Write(this.includetxrbathistollcurrentamtdue_big);
        writer.Write(this.includetxrbanoncapitaltollscurrentamtdue_big);
        writer.Write(this.includetxrbaoverallcurrentamtdue);
        writer.Write(this.includetxrbacapitaltollscurrentamtdue_byevent);
        writer.Write(this.includetxrbacapitaltollscurrentamtdue_byevent_big);
        writer.Write(this.includetxrbanoncapitaltollscurrentamtdue);
        writer.Write(this.includetxrbthistollpaybackbalfrompayments);
        writer.Write(this.includetxrbthistollpaybackbalfrompayments_big);
        writer.Write(this.includetxrbaoverallcurrentamtdue_big);
        writer.Write(this.includetxallappliedamtreceived);
        writer.Write(this.includetxallappliedamtreceived_big);
        writer.Write(this.includetxrbcapitaltollspaybackbalfrompayments_byevent);
        writer.Write(this.includetxrbcapitaltollspaybackbalfrompayments_byevent_big);
        writer.Write(this.includetxrbnoncaptollspaybackbalfrompayments);
        writer.Write(this.includetxrbnoncaptollspaybackbalfrompayments_big);
        writer.Write(this.includetxrboverallpaybackbalfrompayments);
        writer.Write(this.includetxrboverallpayabackbalfrompayments_big);
        writer.Write(this.includetotalpaymentsamtpaid);
        writer.Write(this.includetotalpaymentsamtpaid_big);
        writer.Write(this.includetxreportcolumn21);
        writer.Write(this.includetxreportcolumn22);
        writer.Write(this.includetxreportcolumn23);
        writer.Write(this.includetxreportcolumn24);
        writer.Write(this.includetxreportcolumn25);
        writer.Write(this.includetxreportcolumn26);
        writer.Write(this.calcbalanceamtdue_noncapitaltollba_big);
        writer.Write(this.calcbalanceamtdue_overallba);
        writer.Write(this.calcbalanceamtdue_overallba_big);
        writer.Write(this.calcreportoption1);
        writer.Write(this.calcreportoption2);
        writer.Write(this.includetxreportcolumn27);
        writer.Write(this.calcreportoption3);
        writer.Write(this.calcreportoption4);
        writer.Write(this.includetxreportcolumn28);
        writer.Write(this.includetxreportcolumn29);
        writer.Write(this.includetxreportcolumn30);
        writer.Write(this.includetxreportcolumn31);
        writer.Write(this.includetxreportcolumn32);
        writer.Write(this.calcreportoption5);
        writer.Write(this.includetxreportcolumn33);
        writer.Write(this.includetxreportcolumn34);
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
        result.id = reader.ReadInt32();
        result.visibleLocked = reader.ReadBoolean();
        result.visibleHidden = reader.ReadBoolean();
        result.visibleTarget = reader.ReadBoolean();
        result.visibleTag = reader.ReadBoolean();
        result.visibleHeader = reader.ReadBoolean();
        result.visiblePrefix = reader.ReadBoolean();
        result.visibleSuffix = reader.ReadBoolean();
        result.visibleColor = reader.ReadBoolean();
        result.invisibleLocked = reader.ReadBoolean();
        result.invisibleHidden = reader.ReadBoolean();
        result.invisibleTarget = reader.ReadBoolean();
        result.invisibleTag = reader.ReadBoolean();
        result.invisibleHeader = reader.ReadBoolean();
        result.invisiblePrefix = reader.ReadBoolean();
        result.invisibleSuffix = reader.ReadBoolean();
        result.invisibleColor = reader.ReadBoolean();
        result.includetxrbathistollcurrentamtdue_big = reader.ReadBoolean();
        result.includetxrbanoncapitaltollscurrentamtdue_big = reader.ReadBoolean();
        result.includetxrbaoverallcurrentamtdue = reader.ReadBoolean();
        result.includetxrbacapitaltollscurrentamtdue_byevent = reader.ReadBoolean();
        result.includetxrbacapitaltollscurrentamtdue_byevent_big = reader.ReadBoolean();
        result.includetxrbanoncapitaltollscurrentamtdue = reader.ReadBoolean();
        result.includetxrbthistollpaybackbalfrompayments = reader.ReadBoolean();
        result.includetxrbthistollpaybackbalfrompayments_big = reader.ReadBoolean();
        result.includetxrbaoverallcurrentamtdue_big = reader.ReadBoolean();
        result.includetxallappliedamtreceived = reader.ReadBoolean();
        result.includetxallappliedamtreceived_big = reader.ReadBoolean();
        result.includetxrbcapitaltollspaybackbalfrompayments_byevent = reader.ReadBoolean();
        result.includetxrbcapitaltollspaybackbalfrompayments_byevent_big = reader.ReadBoolean();
        result.includetxrbnoncaptollspaybackbalfrompayments = reader.ReadBoolean();
        result.includetxrbnoncaptollspaybackbalfrompayments_big = reader.ReadBoolean();
        result.includetxrboverallpaybackbalfrompayments = reader.ReadBoolean();
        result.includetxrboverallpayabackbalfrompayments_big = reader.ReadBoolean();
        result.includetotalpaymentsamtpaid = reader.ReadBoolean();
        result.includetotalpaymentsamtpaid_big = reader.ReadBoolean();
        result.includetxreportcolumn21 = reader.ReadBoolean();
        result.includetxreportcolumn22 = reader.ReadBoolean();
        result.includetxreportcolumn23 = reader.ReadBoolean();
        result.includetxreportcolumn24 = reader.ReadBoolean();
        result.includetxreportcolumn25 = reader.ReadBoolean();
        result.includetxreportcolumn26 = reader.ReadBoolean();
        result.calcbalanceamtdue_noncapitaltollba_big = reader.ReadBoolean();
        result.calcbalanceamtdue_overallba = reader.ReadBoolean();
        result.calcbalanceamtdue_overallba_big = reader.ReadBoolean();
        result.calcreportoption1 = reader.ReadBoolean();
        result.calcreportoption2 = reader.ReadBoolean();
        result.includetxreportcolumn27 = reader.ReadBoolean();
        result.calcreportoption3 = reader.ReadBoolean();
        result.calcreportoption4 = reader.ReadBoolean();
        result.includetxreportcolumn28 = reader.ReadBoolean();
        result.includetxreportcolumn29 = reader.ReadBoolean();
        result.includetxreportcolumn30 = reader.ReadBoolean();
        result.includetxreportcolumn31 = reader.ReadBoolean();
        result.includetxreportcolumn32 = reader.ReadBoolean();
        result.calcreportoption5 = reader.ReadBoolean();
        result.includetxreportcolumn33 = reader.ReadBoolean();
        result.includetxreportcolumn34 = reader.ReadBoolean();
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
