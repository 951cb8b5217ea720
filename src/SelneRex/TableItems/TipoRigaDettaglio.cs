/*
 * Lists four detail row kinds; Normale, valued zero, is the default.
 */
namespace SelneRex.TableItems
{
    public enum TipoRigaDettaglio
    {
        Normale,
        Evidenziata,
        Vuota,
        Separazione
    }
}
