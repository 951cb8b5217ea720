using System.Collections.Generic;
using SelneRex.Structs;

internal class ChecklistSerializer {
    /// <summary>
    /// Serializes checklist items as a table with one row per item: three string columns and one
    /// decimal column.
    /// </summary>
    public static byte[] BuildChecklistBytes(List<ElementoCheckListValorizzato> items)
    {
        RecordBuilder builder = new RecordBuilder();
        builder.RegisterKey(StringResources.Lookup(50923), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(50904), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(50810), RecordBuilder.ValueKind.String);
        builder.RegisterKey(StringResources.Lookup(50894), RecordBuilder.ValueKind.Decimal);
        foreach (ElementoCheckListValorizzato item in items)
        {
            // Clearing before each item keeps values from the previous row out of this one.
            builder.ClearValues();
            builder.SetString(StringResources.Lookup(50923), item.MotriceRimorchio);
            builder.SetString(StringResources.Lookup(50904), item.Codice);
            builder.SetString(StringResources.Lookup(50810), item.Stato);
            builder.SetDecimal(StringResources.Lookup(50894), item.Valore);
            builder.FlushPayload();
        }

        // An empty item list still gives a valid table with no rows.
        return builder.Serialize();
    }
}
