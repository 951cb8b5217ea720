using System.Collections.Generic;
using SelneRex.TableItems;

/// <summary>
/// Builds the rows that DetailAdapter shows: label and value pairs, separators and blank rows.
/// </summary>
class DetailsBuilder
{
    public List<DetailRow> Rows { get; } = new List<DetailRow>();

    public List<DetailRow> Items { get { return Rows; } }

    public void AddRow(string label, string value, bool highlight)
    {
        Add(highlight ? TipoRigaDettaglio.Evidenziata : TipoRigaDettaglio.Normale, label, value);
    }

    public void AddRow(string label, object value, bool highlight) { AddRow(label, value?.ToString(), highlight); }

    public void AddRow(string label, decimal value, int decimals, bool highlight)
    {
        AddRow(label, value.ToString("N" + decimals), highlight);
    }

    public void AddSeparator() { Add(TipoRigaDettaglio.Separazione, null, null); }

    public void AddEmptyRow() { Add(TipoRigaDettaglio.Vuota, null, null); }

    void Add(TipoRigaDettaglio type, string label, string value)
    {
        Rows.Add(new DetailRow { RowType = type, Description = label, Remarks = value });
    }
}
