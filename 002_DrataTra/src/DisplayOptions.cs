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
}
