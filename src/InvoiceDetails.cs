/*
 * Gathers customer, address, tax-code, payment, date and amount values for one record into a
 * single object; every member only stores and returns what it is given, and none reads another.
 */
using System;

class InvoiceDetails
{
    private string _Reference;
    private string _Causale;
    private string _Customer;
    private string _Street;
    private string _City;
    private string _Province;
    private string _PostalCode;
    /// <summary>
    /// _Qta and _Importo are decimal and _Conf is an int; all start at zero, so a zero can mean
    /// either unset or a real zero.
    /// </summary>
    private decimal _Qta;
    private int _Conf;
    private string _VatNumber;
    private string _FiscalCode;
    private string _PaymentTerms;
    /// <summary>
    /// _Data, _DueDate and _DataConsegna each read as DateTime.MinValue when never set, and no rule
    /// keeps them in any order, so a DueDate earlier than Data is accepted.
    /// </summary>
    private DateTime _Data;
    private string _Memo;
    private decimal _Importo;
    /// <summary>
    /// An int, so it reads 0 until assigned.
    /// </summary>
    private int _PrgMovimento;
    private DateTime _DueDate;
    private DateTime _DataConsegna;
    private string _Signature;
    /// <summary>
    /// Starts false; nothing links it to _Importo or _DueDate.
    /// </summary>
    private bool _IsPaid;
    public string Reference
    {
        get { return _Reference; }
        set { _Reference = value; }
    }
    public string Causale
    {
        get { return _Causale; }
        set { _Causale = value; }
    }
    public string Customer
    {
        get { return _Customer; }
        set { _Customer = value; }
    }
    public string Street
    {
        get { return _Street; }
        set { _Street = value; }
    }
    public string City
    {
        get { return _City; }
        set { _City = value; }
    }
    public string Province
    {
        get { return _Province; }
        set { _Province = value; }
    }
    public string PostalCode
    {
        get { return _PostalCode; }
        set { _PostalCode = value; }
    }
    public decimal Qta
    {
        get { return _Qta; }
        set { _Qta = value; }
    }
    public int Conf
    {
        get { return _Conf; }
        set { _Conf = value; }
    }
    public string VatNumber
    {
        get { return _VatNumber; }
        set { _VatNumber = value; }
    }
    public string FiscalCode
    {
        get { return _FiscalCode; }
        set { _FiscalCode = value; }
    }
    public string PaymentTerms
    {
        get { return _PaymentTerms; }
        set { _PaymentTerms = value; }
    }
    public DateTime Data
    {
        get { return _Data; }
        set { _Data = value; }
    }
    public string Memo
    {
        get { return _Memo; }
        set { _Memo = value; }
    }
    public decimal Importo
    {
        get { return _Importo; }
        set { _Importo = value; }
    }
    public int PrgMovimento
    {
        get { return _PrgMovimento; }
        set { _PrgMovimento = value; }
    }
    public DateTime DueDate
    {
        get { return _DueDate; }
        set { _DueDate = value; }
    }
    public DateTime DataConsegna
    {
        get { return _DataConsegna; }
        set { _DataConsegna = value; }
    }
    public string Signature
    {
        get { return _Signature; }
        set { _Signature = value; }
    }
    public bool IsPaid
    {
        get { return _IsPaid; }
        set { _IsPaid = value; }
    }

    /// <summary>
    /// Unlike the members above, these are auto-properties; TotalQuantity and TotalMinutes are
    /// plain stored values, not computed from Qta or Minutes, so whoever fills them must keep them
    /// consistent.
    /// </summary>
    public string Kind { get; set; }
    public string Description { get; set; }
    public int Minutes { get; set; }
    public decimal TotalQuantity { get; set; }
    public int TotalMinutes { get; set; }
}
