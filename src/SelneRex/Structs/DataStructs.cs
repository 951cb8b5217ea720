/*
 * Declares mutable data structs with public fields and no methods; the only logic is the two
 * string constants in FileRef. Because these are structs, assignment copies their fields, but
 * reference fields such as Bitmap, Uri and byte[] still point at the same objects in both copies.
 */
using System;
using SelneRex.TableItems;

namespace SelneRex.Structs
{
    //Codici e descrizioni
    public struct CodiceDescrizione
    {
        public string Codice;
        public string Descrizione;
    }

    //Documento
    public struct Documento
    {
        public Int16 IdOperazione;
        public Int16 IdDettaglio;
        public string DocumentoTipo;
        public string DocumentoNumero;
        public System.DateTime DocumentoData;
    }

    //Elementi da esitare
    public struct ElementoDaEsitare
    {
        /// <summary>
        /// Has the same first five fields as Documento plus AcquisizioneFotoDocumento; the two are
        /// distinct types, and no conversion between them is declared.
        /// </summary>
        public Int16 IdOperazione;
        public Int16 IdDettaglio;
        public string DocumentoTipo;
        public string DocumentoNumero;
        public System.DateTime DocumentoData;
        public bool AcquisizioneFotoDocumento;
    }

    //Immagini documenti
    public struct Immagine
    {
        /// <summary>
        /// Names two reference kinds whose strings suit FileReferenceType. Nothing in the struct
        /// makes FileReferenceType hold one of them or requires the matching FilePath or FileUri to
        /// be set.
        /// </summary>
        public static class FileRef
        {
            public const string ByUri = "ByUri";
            public const string ByPath = "ByPath";
        }

        public string Key;
        public Android.Graphics.Bitmap BmpThumbNail;
        public string FileReferenceType;
        public string FilePath;
        public Android.Net.Uri FileUri;
    }

    //Immagini check-list
    public struct ImmagineCheckList
    {
        public string MotriceRimorchio;
        public string Codice;
        public byte[] Img;
        public string NomeFile;
        public string Key;
        public Android.Graphics.Bitmap BmpThumbNail;
    }

    //CheckList
    public struct ElementoCheckListValorizzato
    {
        public string MotriceRimorchio;
        public string Codice;
        public string Stato;
        public Decimal Valore;
    }

    //imballaggi supporto
    public struct ImballaggioSupporto
    {
        public string Key;
        public Int16 IdOperazione;
        public Int16 IdDettaglio;

        /// <summary>
        /// Four fixed TipoImballo groups, each with a code, two counts and a state, so one record
        /// covers at most four types. Unused groups keep their defaults: null strings and zero
        /// counts.
        /// </summary>
        public string TipoImballo1Codice;
        public Int16 TipoImballo1QuantitaRitirati;
        public Int16 TipoImballo1QuantitaConsegnati;
        public string TipoImballo1Stato;

        public string TipoImballo2Codice;
        public Int16 TipoImballo2QuantitaRitirati;
        public Int16 TipoImballo2QuantitaConsegnati;
        public string TipoImballo2Stato;

        public string TipoImballo3Codice;
        public Int16 TipoImballo3QuantitaRitirati;
        public Int16 TipoImballo3QuantitaConsegnati;
        public string TipoImballo3Stato;

        public string TipoImballo4Codice;
        public Int16 TipoImballo4QuantitaRitirati;
        public Int16 TipoImballo4QuantitaConsegnati;
        public string TipoImballo4Stato;

        public bool Buono;
        public bool Anomalia;
        public string Codice;
        public string Stato;
    }
}
