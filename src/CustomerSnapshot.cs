/*
 * Holds a flat set of customer data as read-write properties over private fields. It shares most
 * field names with CustomerRecord but stands alone, adds LineType and has no HARDCOPYSIGN. It also
 * carries auto-properties for composed texts and counts. No member validates or converts anything,
 * and nothing here copies to or from CustomerRecord, so any mapping between the two has to assign
 * each property.
 */
using System;

class CustomerSnapshot
{
	/// <summary>
	/// Unset fields keep the language defaults: 0 for the ints and the decimal, false for the
	/// bools, null for the strings, and DateTime.MinValue for the dates.
	/// </summary>
	int _ID;
	string _REFNO;	
	string _ITEMNO;
	string _AREACD;
	string _LOCCD;
	string _PICCD;
	string _SALEMANCD;
    string _REMARKS;
    string _DEPTCD;
	string _DOCATTACH;
	string _AREAADDRESS;
	string _HEADERIMAGE;
    string _CUSTCD;
    string _CUSTNAME;
    string _SIGNATURE;

    /// <summary>
    /// A plain int with no set of values checked here; it is the one field that CustomerRecord
    /// lacks.
    /// </summary>
    int _LineType;

    bool _POSTED;    
    bool _CALLLOGS;
	    
    string _REFDOC;
	string _REFDOCTYPE;
    string _REFDOCREMARKS;
    
	/// <summary>
	/// The two dates are independent; neither is kept earlier than the other.
	/// </summary>
	DateTime _CREATEDATETIME;
	string _CREATEUSER;
	DateTime _MODIFYDATETIME;

    /// <summary>
    /// Stored as given, with no range check, negatives included.
    /// </summary>
    int _JobType;
    int _Progress;
    int _StatusSelesai;

    string _EXTRA1;
    string _EXTRA2;
    string _EXTRA3;
    string _EXTRA4;
    string _EXTRA5;
    string _EXTRA6;
    /// <summary>
    /// Being decimal, AMOUNT keeps exact fractional digits without rounding.
    /// </summary>
    decimal _AMOUNT;
    int _SEQUENCE;

    /// <summary>
    /// Each property below passes straight through to its field, so a read returns exactly the last
    /// value set.
    /// </summary>
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    public string REFNO
    {
        get { return _REFNO; }
        set { _REFNO = value; }
    }

    public string ITEMNO
    {
        get { return _ITEMNO; }
        set { _ITEMNO = value; }
    }

    public string AREACD
    {
        get { return _AREACD; }
        set { _AREACD = value; }
    }

    public string LOCCD
    {
        get { return _LOCCD; }
        set { _LOCCD = value; }
    }

    public string PICCD
    {
        get { return _PICCD; }
        set { _PICCD = value; }
    }

    public string SALEMANCD
    {
        get { return _SALEMANCD;}
        set { _SALEMANCD = value; }
    }

    public string REMARKS
    {
        get { return _REMARKS; }
        set { _REMARKS = value; }
    }

    public string DEPTCD
    {
        get { return _DEPTCD; }
        set { _DEPTCD = value; }
    }

    public string DOCATTACH
    {
        get { return _DOCATTACH; }
        set { _DOCATTACH = value; }
    }

    public string AREAADDRESS
    {
        get { return _AREAADDRESS; }
        set { _AREAADDRESS = value; }
    }

    public string HEADERIMAGE
    {
        get { return _HEADERIMAGE;}
        set { _HEADERIMAGE = value;}
    }

    public string CUSTCD
    {
        get { return _CUSTCD; }
        set { _CUSTCD = value; }
    }

    public string CUSTNAME
    {
        get { return _CUSTNAME; }
        set { _CUSTNAME = value; }
    }

    public string SIGNATURE
    {
        get { return _SIGNATURE; }
        set { _SIGNATURE = value; }
    }

    public int LineType
    {
        get { return _LineType; }
        set { _LineType = value; }
    }

    public bool POSTED
    {
        get { return _POSTED; }
        set { _POSTED = value; }
    }

    public bool CALLLOGS
    {
        get { return _CALLLOGS; }
        set { _CALLLOGS = value; }
    }

    public string REFDOC
    {
        get {return _REFDOC; }
        set { _REFDOC = value; }
    }

    public string REFDOCTYPE
    {
        get { return _REFDOCTYPE; }
        set {_REFDOCTYPE = value;}
    }


    public string REFDOCREMARKS
    {
        get {return _REFDOCREMARKS;}
        set {_REFDOCREMARKS = value;}
    }
    

    public DateTime CREATEDATETIME
    {
        get { return _CREATEDATETIME; }
        set { _CREATEDATETIME = value; }
    }

    public string CREATEUSER
    {
        get { return _CREATEUSER; }
        set { _CREATEUSER = value; }
    }

    public DateTime MODIFYDATETIME
    {
        get { return _MODIFYDATETIME; }
        set { _MODIFYDATETIME = value; }
    }

    public int JobType
    {
        get { return _JobType; }
        set { _JobType = value; }
    }

    public int Progress
    {
        get { return _Progress; }
        set { _Progress = value; }
    }

    public int StatusSelesai
    {
        get { return _StatusSelesai; }
        set { _StatusSelesai = value; }
    }

    public string EXTRA1
    {
        get { return _EXTRA1; }
        set { _EXTRA1 = value; }
    }

    public string EXTRA2
    {
        get { return _EXTRA2; }
        set { _EXTRA2 = value; }
    }

    public string EXTRA3
    {
        get { return _EXTRA3; }
        set { _EXTRA3 = value; }
    }

    public string EXTRA4
    {
        get { return _EXTRA4; }
        set { _EXTRA4 = value; }
    }

    public string EXTRA5
    {
        get { return _EXTRA5; }
        set { _EXTRA5 = value; }
    }

    public string EXTRA6
    {
        get { return _EXTRA6; }
        set { _EXTRA6 = value; }
    }

    public decimal AMOUNT
    {
        get { return _AMOUNT; }
        set { _AMOUNT = value; }
    }

    public int SEQUENCE
    {
        get { return _SEQUENCE; }
        set { _SEQUENCE = value; }
    }

    // The list's composed texts and counts, which the declared fields have no place for.
    public string LocationDetail { get; set; }
    /// <summary>
    /// These start as null and are not derived from the fields above, so they hold only what a
    /// caller assigns.
    /// </summary>
    public string AreaDetail { get; set; }
    public string AreaExtra { get; set; }
    public string DisplayName { get; set; }
    public string SecondAddress { get; set; }
    public string Location { get; set; }
    public string Area { get; set; }
    public string Notes { get; set; }
    public string Label { get; set; }
    public string Measurements { get; set; }
    public string Summary { get; set; }
    /// <summary>
    /// The counts start at 0 and accept any int; nothing links them to SEQUENCE or LineType.
    /// </summary>
    public int ItemCount { get; set; }
    public int LineCount { get; set; }
    public int PackageCount { get; set; }
}
