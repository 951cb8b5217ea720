/*
 * Holds four dispatch values in private fields behind get/set properties, with no checks between
 * them.
 */
using System;

class DeliveryNote
{
    private string _CodMaster;
    private string _Carrier;
    private string _TrackingCode;
    /// <summary>
    /// Left unset, DispatchDate reads as DateTime.MinValue rather than null, since DateTime is a
    /// value type.
    /// </summary>
    private DateTime _DispatchDate;

    public string CodMaster
    {
        get { return _CodMaster; }
        set { _CodMaster = value; }
    }
    public string Carrier
    {
        get { return _Carrier; }
        set { _Carrier = value; }
    }
    public string TrackingCode
    {
        get { return _TrackingCode; }
        set { _TrackingCode = value; }
    }
    public DateTime DispatchDate
    {
        get { return _DispatchDate; }
        set { _DispatchDate = value; }
    }
}
