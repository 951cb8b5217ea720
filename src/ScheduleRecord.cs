/*
 * Holds one record's code, label, region, owner, a date and two status values, each stored in a
 * private field and returned unchanged.
 */
using System;

class ScheduleRecord
{
    private string _Code;
    private string _Label;
    private string _Region;
    /// <summary>
    /// UltimaVendita reads as DateTime.MinValue when never set.
    /// </summary>
    private DateTime _UltimaVendita;
    private string _Owner;
    private bool _Attivo;
    /// <summary>
    /// _Progetto is a short, so it holds -32768 to 32767 and starts at 0, while _Attivo starts
    /// false.
    /// </summary>
    private short _Progetto;
    
    public string Code
    {
        get { return _Code; }
        set { _Code = value; }
    }
    public string Label
    {
        get { return _Label; }
        set { _Label = value; }
    }
    public string Region
    {
        get { return _Region; }
        set { _Region = value; }
    }
    public DateTime UltimaVendita
    {
        get { return _UltimaVendita; }
        set { _UltimaVendita = value; }
    }
    public string Owner
    {
        get { return _Owner; }
        set { _Owner = value; }
    }
    public bool Attivo
    {
        get { return _Attivo; }
        set { _Attivo = value; }
    }
    public short Progetto
    {
        get { return _Progetto; }
        set { _Progetto = value; }
    }
}
