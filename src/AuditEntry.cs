/*
 * Carries one audit row as nine independent values, each stored in a private field and returned
 * unchanged by its property; the class holds no logic that links one value to another.
 */
using System;

class AuditEntry
{
    private string _MovCode;
    private int _Id;
    private DateTime _CreatedAt;
    private string _Kind;
    private string _Origin;
    private string _Detail;
    private bool _IsKeyRow;
    private string _Comment;
    /// <summary>
    /// DateTo and CreatedAt follow no ordering rule, and either one left unset reads as
    /// DateTime.MinValue, so an unset date cannot be told apart from that value.
    /// </summary>
    private DateTime _DateTo;

    public string MovCode
    {
        get { return _MovCode; }
        set { _MovCode = value; }
    }
    public int Id
    {
        get { return _Id; }
        set { _Id = value; }
    }
    public DateTime CreatedAt
    {
        get { return _CreatedAt; }
        set { _CreatedAt = value; }
    }
    public string Kind
    {
        get { return _Kind; }
        set { _Kind = value; }
    }
    public string Origin
    {
        get { return _Origin; }
        set { _Origin = value; }
    }
    public string Detail
    {
        get { return _Detail; }
        set { _Detail = value; }
    }
    public bool IsKeyRow
    {
        get { return _IsKeyRow; }
        set { _IsKeyRow = value; }
    }
    public string Comment
    {
        get { return _Comment; }
        set { _Comment = value; }
    }
    public DateTime DateTo
    {
        get { return _DateTo; }
        set { _DateTo = value; }
    }
}
