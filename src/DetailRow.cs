/*
 * Groups a TipoRigaDettaglio value with two strings, all as auto-properties without checks.
 */
using SelneRex.TableItems;

class DetailRow
{
    public TipoRigaDettaglio RowType { get; set; }
    public string Description { get; set; }
    public string Remarks { get; set; }
}
