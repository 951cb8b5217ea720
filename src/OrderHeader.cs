/*
 * Holds an order's code, customer, address, date and integer ID, each kept in a private field and
 * returned unchanged.
 */
using System;

class OrderHeader
{
    private string _OrderCode;
    private string _Customer;
    private string _Address;
    /// <summary>
    /// Left unset, DocDate reads as DateTime.MinValue and ID as 0.
    /// </summary>
    private DateTime _DocDate;
    private int _ID;
    public string OrderCode
    {
        get { return _OrderCode; }
        set { _OrderCode = value; }
    }
    public string Customer
    {
        get { return _Customer; }
        set { _Customer = value; }
    }
    public string Address
    {
        get { return _Address; }
        set { _Address = value; }
    }
    public DateTime DocDate
    {
        get { return _DocDate; }
        set { _DocDate = value; }
    }
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

}
