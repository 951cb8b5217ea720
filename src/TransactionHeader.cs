/*
 * Holds a transaction header's identifiers, texts and closed state, with properties that pass
 * straight through to private fields and apply no validation.
 */
using System;

class TransactionHeader
{
    private int nMcs_TaskId;
    private string code;
    private string description;
    private string reference;
    private string note;
    /// <summary>
    /// IsClosed and CloseTime are set separately, so marking a header closed leaves CloseTime at
    /// its default of DateTime.MinValue unless a caller also assigns it.
    /// </summary>
    private bool isClosed;
    private DateTime closeTime;
    public int NMcs_TaskId { get => nMcs_TaskId; set => nMcs_TaskId = value; }
    public string Code { get => code; set => code = value; }
    public string Description { get => description; set => description = value; }
    public string Reference { get => reference; set => reference = value; }
    public string Note { get => note; set => note = value; }
    public bool IsClosed { get => isClosed; set => isClosed = value; }
    public DateTime CloseTime { get => closeTime; set => closeTime = value; }
}
