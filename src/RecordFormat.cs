using System;
using System.Text;
using System.Collections;
using SelneRex.Classi;

/// <summary>
/// Classe per la gestione dei dati di scambio con i Server
/// </summary>
internal class RecordBuilder
{
    // area dati
    ArrayList names = new ArrayList();
    /// <summary>
    /// The names, types and dati lists run in parallel: index i in each one describes the same
    /// field.
    /// </summary>
    ArrayList types = new ArrayList();
    ArrayList dati = new ArrayList();
    ArrayList bytes = new ArrayList();
    /// <summary>
    /// Set by every Add* method, never by RegisterKey, and cleared when FlushPayload pushes the
    /// row. When true, Serialize and EntryCount treat the current values as one more row.
    /// </summary>
    bool hassenderid = false;

    /* tipi di dati gestiti */
    public enum ValueKind : int
    {
        String = 1,
        Int16 = 2,
        Int32 = 3,
        Int64 = 4,
        Decimal = 5,
        Boolean = 6,
        DateTime = 7,
        Bytes = 8,
        TimeSpan = 9
    };

    /* costruttore */
    public RecordBuilder()
    {
    }

    /// <summary>
    /// Aggiunge un campo string
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public RecordBuilder(string nomecampo, string dato)
    {
        this.AddString(nomecampo, dato);
    }
    /// <summary>
    /// Aggiunge un campo int32
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public RecordBuilder(string nomecampo, int dato)
    {
        this.AddInt32(nomecampo, dato);
    }
    /// <summary>
    /// Aggiunge un campo int16
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public RecordBuilder(string nomecampo, short dato)
    {
        this.AddInt16(nomecampo, dato);
    }
    /// <summary>
    /// Aggiunge un campo decimal
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public RecordBuilder(string nomecampo, decimal dato)
    {
        this.AddDecimal(nomecampo, dato);
    }
    /// <summary>
    /// Aggiunge un campo bool
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public RecordBuilder(string nomecampo, bool dato)
    {
        this.AddBoolean(nomecampo, dato);
    }
    /// <summary>
    /// Aggiunge un campo datetime
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public RecordBuilder(string nomecampo, DateTime dato)
    {
        this.AddDateTime(nomecampo, dato);
    }
    /// <summary>
    /// Aggiunge un campo timespan
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public RecordBuilder(string nomecampo, TimeSpan dato)
    {
        this.AddTimeSpan(nomecampo, dato);
    }
    /// <summary>
    /// Setta il nome di un campo
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="tipo">Tipo di dato</param>
    public void RegisterKey(string nomecampo, ValueKind tipo)
    {
        // registra nuovo nome
        names.Add(nomecampo.ToUpper());
        types.Add((int)tipo);
        dati.Add(null);
    }
    /// <summary>
    /// Azzera i valori dei campi
    /// </summary>
    public void ClearValues()
    {
        for (int i = 0; i < dati.Count; i++)
            dati[i] = null;
    }
    /// <summary>
    /// Accoda i valori correnti dei campi come nuova riga
    /// </summary>
    public void FlushPayload()
    {
        int lung = 0, pos = 0;
        byte[] buf, parte;

        for (int i = 0; i < dati.Count; i++)
            lung += ((byte[])dati[i]).Length;
        buf = new byte[lung];
        for (int i = 0; i < dati.Count; i++)
        {
            parte = (byte[])dati[i];
            parte.CopyTo(buf, pos);
            pos += parte.Length;
        }
        bytes.Add(buf);
        hassenderid = false;
    }
    /// <summary>
    /// Setta un dato string
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void SetString(string nomecampo, string dato)
    {
        byte[] buc, buu;
        int lv;
        string v = "";

        // reimposta campo
        if (dato != null)
            v = dato;
        for (int i = 0; i < names.Count; i++)
        {
            if (names[i].ToString() == nomecampo.ToUpper())
            {
                buc = this.GetUTF8Bytes(v);
                // BitConverter.GetBytes(int) always yields 4 bytes, so lv is 4. The byte order is
                // the platform's, and the reader decodes with the same BitConverter.
                lv = BitConverter.GetBytes(buc.Length).Length;
                buu = new byte[buc.Length + lv];
                BitConverter.GetBytes(buc.Length).CopyTo(buu, 0);
                buc.CopyTo(buu, lv);
                dati[i] = buu;
                return;
            }
        }
        // campo non trovato
        throw new Exception("campo " + nomecampo.ToUpper() + " non trovato");
    }
    /// <summary>
    /// Setta un dato byte()
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void SetBytes(string nomecampo, byte[] dato)
    {
        byte[] buu;
        int lv;

        // reimposta campo
        for (int i = 0; i < names.Count; i++)
        {
            if (names[i].ToString() == nomecampo.ToUpper())
            {
                buu = BitConverter.GetBytes(dato.Length);
                lv = buu.Length;
                buu = new byte[dato.Length + lv];
                BitConverter.GetBytes(dato.Length).CopyTo(buu, 0);
                dato.CopyTo(buu, lv);
                dati[i] = buu;
                return;
            }
        }
        // campo non trovato
        throw new Exception("campo " + nomecampo.ToUpper() + " non trovato");
    }
    /// <summary>
    /// Setta un dato int16
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void SetInt16(string nomecampo, short dato)
    {
        this.SetString(nomecampo, dato.ToString());
    }
    /// <summary>
    /// Setta un dato int32
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void SetInt32(string nomecampo, int dato)
    {
        this.SetString(nomecampo, dato.ToString());
    }
    /// <summary>
    /// Setta un dato decimal
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void SetDecimal(string nomecampo, decimal dato)
    {
        System.Globalization.NumberFormatInfo ni;
        ni = (System.Globalization.NumberFormatInfo)System.Globalization.
          CultureInfo.GetCultureInfo("en-US").NumberFormat.Clone();
        ni.NumberGroupSeparator = "";
        this.SetString(nomecampo, dato.ToString(ni));
    }
    /// <summary>
    /// Setta un dato datetime
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void SetDateTime(string nomecampo, DateTime dato)
    {
        this.SetString(nomecampo,
          dato.Year.ToString() + ";" +
          dato.Month.ToString() + ";" +
          dato.Day.ToString() + ";" +
          dato.Hour.ToString() + ";" +
          dato.Minute.ToString() + ";" +
          dato.Second.ToString()
          );
    }
    /// <summary>
    /// Setta un dato timespan
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void SetTimeSpan(string nomecampo, TimeSpan dato)
    {
        this.SetString(nomecampo,
          ((int)dato.TotalHours).ToString() + ";" +
          dato.Minutes.ToString() + ";" +
          dato.Seconds.ToString()
          );
    }
    /// <summary>
    /// Setta un dato bool
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void SetBoolean(string nomecampo, bool dato)
    {
        if (dato) this.SetString(nomecampo, "S");
        else this.SetString(nomecampo, "N");
    }
    /// <summary>
    /// Setta un nuovo campo con tipo di dato string
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void AddString(string nomecampo, string dato)
    {
        // registra nuovo nome campo
        names.Add(nomecampo.ToUpper());
        types.Add((int)ValueKind.String);
        dati.Add(null);
        this.SetString(nomecampo, dato);
        hassenderid = true;
    }
    /// <summary>
    /// Setta un nuovo campo con tipo di dato int32
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void AddInt32(string nomecampo, int dato)
    {
        // registra nuovo nome campo
        names.Add(nomecampo.ToUpper());
        types.Add((int)ValueKind.Int32);
        dati.Add(null);
        this.SetInt32(nomecampo, dato);
        hassenderid = true;
    }
    /// <summary>
    /// Setta un nuovo campo con tipo di dato int16
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void AddInt16(string nomecampo, short dato)
    {
        // registra nuovo nome campo
        names.Add(nomecampo.ToUpper());
        types.Add((int)ValueKind.Int16);
        dati.Add(null);
        this.SetInt16(nomecampo, dato);
        hassenderid = true;
    }
    /// <summary>
    /// Setta un nuovo campo con tipo di dato bool
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void AddBoolean(string nomecampo, bool dato)
    {
        // registra nuovo nome campo
        names.Add(nomecampo.ToUpper());
        types.Add((int)ValueKind.Boolean);
        dati.Add(null);
        this.SetBoolean(nomecampo, dato);
        hassenderid = true;
    }
    /// <summary>
    /// Setta un nuovo campo con tipo di dato decimal
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void AddDecimal(string nomecampo, decimal dato)
    {
        // registra nuovo nome campo
        names.Add(nomecampo.ToUpper());
        types.Add((int)ValueKind.Decimal);
        dati.Add(null);
        this.SetDecimal(nomecampo, dato);
        hassenderid = true;
    }
    /// <summary>
    /// Setta un nuovo campo con tipo di dato datetime
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void AddDateTime(string nomecampo, DateTime dato)
    {
        // registra nuovo nome campo
        names.Add(nomecampo.ToUpper());
        types.Add((int)ValueKind.DateTime);
        dati.Add(null);
        this.SetDateTime(nomecampo, dato);
        hassenderid = true;
    }
    /// <summary>
    /// Setta un nuovo campo con tipo di dato timespan
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void AddTimeSpan(string nomecampo, TimeSpan dato)
    {
        // registra nuovo nome campo
        names.Add(nomecampo.ToUpper());
        types.Add((int)ValueKind.TimeSpan);
        dati.Add(null);
        this.SetTimeSpan(nomecampo, dato);
        hassenderid = true;
    }
    /// <summary>
    /// Setta un nuovo campo con tipo di dato byte()
    /// </summary>
    /// <param name="nomecampo">nome del campo</param>
    /// <param name="dato">Dato</param>
    public void AddBytes(string nomecampo, byte[] dato)
    {
        // registra nuovo nome campo
        names.Add(nomecampo.ToUpper());
        types.Add((int)ValueKind.Bytes);
        dati.Add(null);
        this.SetBytes(nomecampo, dato);
        hassenderid = true;
    }
    /// <summary>
    /// ritorna il vettore 
    /// </summary>
    /// <returns></returns>
    public byte[] Serialize()
    {
        byte[] resb, head, parbuf, lb;
        int lresb, start, i;

        if (this.EntryCount == 0)
            return new byte[0];

        // Values set through Add* but not yet flushed are pushed as the last row here, once.
        if (hassenderid)
            this.FlushPayload();

        TextBuilder b = new TextBuilder();

        // costruisci la testata: nome#tipo per ogni campo
        for (i = 0; i < names.Count; i++)
        {
            if (i != 0)
                b.Append("#");
            // '#' separates the header entries, so it is replaced in names to keep the name/type
            // pairs aligned when the reader splits on it.
            b.Append(names[i].ToString().Replace('#', ' '));
            b.Append("#");
            b.Append(types[i].ToString().Replace('#', ' '));
        }

        // converti intestazioni = head
        head = GetUTF8Bytes(b.Value);

        // numero righe e dimensioni dell'intestazione
        parbuf = BitConverter.GetBytes(bytes.Count);
        lb = BitConverter.GetBytes(head.Length);

        // dimensioni del buffer finale
        lresb = parbuf.Length + lb.Length + head.Length;
        for (i = 0; i < bytes.Count; i++)
            lresb += ((byte[])bytes[i]).Length + 4;
        resb = new byte[lresb];

        // aggiungi numero righe, dimensioni e bytes dell'intestazione
        start = 0;
        parbuf.CopyTo(resb, start);
        start += parbuf.Length;
        lb.CopyTo(resb, start);
        start += lb.Length;
        head.CopyTo(resb, start);
        start += head.Length;

        // aggiungi bytes delle righe
        for (i = 0; i < bytes.Count; i++)
        {
            byte[] parte = (byte[])bytes[i];
            byte[] len = BitConverter.GetBytes(parte.Length);
            len.CopyTo(resb, start);
            start += len.Length;
            parte.CopyTo(resb, start);
            start += parte.Length;
        }
        return resb;
    }

    /// <summary>
    /// Returns an empty array for "" and skips the encoder. Throws on null.
    /// </summary>
    private byte[] GetUTF8Bytes(string strinput)
    {
        if (strinput.Length != 0)
        {
            return new UTF8Encoding().GetBytes(strinput);
        }
        else
        {
            return new byte[0];
        }
    }
    /// <summary>
    /// ritorna il numero di righe accumulate
    /// </summary>
    public int EntryCount
    {
        get
        {
            if (bytes.Count != 0)
            {
                return bytes.Count;
            }
            if (hassenderid)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
/// <summary>
/// Parses a buffer produced by RecordBuilder.Serialize. The constructor reads the header, and each
/// ReadNextBlock loads one row into values for the Get* accessors.
/// </summary>
internal class RecordReader
{
    private byte[] bufferzato;
    private int npar;
    private int dimhead;
    private string[] names;
    private FieldKind[] tipi;
    private ArrayList values;
    private int idati;
    private int inidati;

    /* tipi di dati gestiti */
    public enum FieldKind : int
    {
        String = 1,
        Int16 = 2,
        Int32 = 3,
        Int64 = 4,
        Decimal = 5,
        Boolean = 6,
        DateTime = 7,
        Bytes = 8,
        TimeSpan = 9
    };

    /* costruttore */
    public RecordReader(byte[] dati)
    {
        int dimheader, i, j;
        byte[] head;
        string stringhe;
        string[] di;

        // An empty buffer leaves every field null. Serialize returns an empty array for a record
        // with no rows.
        if (dati.Length == 0)
            return;
        bufferzato = dati;
        npar = BitConverter.ToInt32(bufferzato, 0);
        dimheader = BitConverter.ToInt32(bufferzato, 4);
        // The header must fit after the two leading int32 values, which take 8 bytes.
        if (dimheader < 0 || dimheader > bufferzato.Length - 8)
            throw new ArgumentException("dimensione testata non valida");
        // analisi testata
        head = new byte[dimheader];
        Buffer.BlockCopy(bufferzato, 8, head, 0, dimheader);
        stringhe = this.GetStringUTF8(head);
        di = stringhe.Split('#');
        // The header alternates name and type, so the field count is half the number of parts. For
        // example, "A#1#B#3" gives 2 fields.
        names = new string[di.Length / 2];
        tipi = new FieldKind[di.Length / 2];
        for (i = 0, j = 0; i < di.Length; i = i + 2, j++)
        {
            names[j] = di[i];
            tipi[j] = (FieldKind)TextParser.ToInt(di[i + 1]);
        }
        dimhead = names.Length;
        values = new ArrayList(dimhead);
        // Row data starts right after the 8 leading bytes and the header.
        idati = dimheader + 8;
        inidati = dimheader + 8;
    }
    /// <summary>
    /// Legge la riga successiva
    /// </summary>
    /// <returns></returns>
    public bool ReadNextBlock()
    {
        int dim;

        // Rows are read until the buffer runs out. npar is only checked for zero and does not
        // limit the count.
        if (npar == 0)
            return false;
        if (idati >= bufferzato.Length - 1)
            return false;
        // salta la lunghezza della riga
        BitConverter.ToInt32(bufferzato, idati);
        idati = idati + 4;
        // legge il valore successivo
        values.Clear();
        for (int i = 0; i < dimhead; i++)
        {
            dim = BitConverter.ToInt32(bufferzato, idati);
            // Rejects a field length that would run past the end of the buffer.
            if (dim < 0 || dim > bufferzato.Length - idati - 4)
                throw new ArgumentException("dimensione campo non valida");
            byte[] value = new byte[dim];
            Buffer.BlockCopy(bufferzato, idati + 4, value, 0, dim);
            values.Add(value);
            idati = idati + dim + 4;
        }
        return true;
    }
    /// <summary>
    /// Fornisce il valore in formato stringa di un campo
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public string GetString2(string nome)
    {
        int i, elemento = -1;

        for (i = 0; i < names.Length; i++)
        {
            if (names[i] == nome.ToUpper())
            {
                elemento = i;
                break;
            }
        }
        if (elemento == -1)
            return "";
        return this.GetStringUTF8((byte[])values[elemento]);
    }
    /// <summary>
    /// Fornisce il valore di un campo come boolean
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public bool GetBoolean(string nome)
    {
        return TextParser.ParseFlag(this.GetString2(nome));
    }
    /// <summary>
    /// Fornisce il valore di un campo come bool
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public bool IsTrue(string nome)
    {
        if (this.GetString2(nome) == "S")
            return true;
        return false;
    }
    /// <summary>
    /// Fornisce il valore di un campo come int32
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public int GetInt32(string nome)
    {
        return TextParser.ToInt(this.GetString2(nome));
    }
    /// <summary>
    /// Fornisce il valore di un campo come int16
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public short GetInt16(string nome)
    {
        return TextParser.ToShort(this.GetString2(nome));
    }
    /// <summary>
    /// Fornisce il valore di un campo come byte
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public byte GetByte(string nome)
    {
        return TextParser.ToByte(this.GetString2(nome));
    }
    /// <summary>
    /// Fornisce il valore di un campo come decimal
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public decimal GetDecimal(string nome)
    {
        decimal ret;
        try
        {
            System.Globalization.NumberFormatInfo ni;
            ni = (System.Globalization.NumberFormatInfo)System.
              Globalization.CultureInfo.GetCultureInfo("en-US").
              NumberFormat.Clone();
            ni.NumberGroupSeparator = "";
            ret = Convert.ToDecimal(this.GetString2(nome), ni);
            return ret;
        }
        catch
        {
            ret = decimal.Zero;
        }
        return ret;
    }
    /// <summary>
    /// Fornisce il valore di un campo come long
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public long GetInt64(string nome)
    {
        return TextParser.ToLong(this.GetString2(nome));
    }
    /// <summary>
    /// Fornisce il valore di un campo come byte()
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public byte[] GetBytes(string nome)
    {
        int i, elemento = -1;

        for (i = 0; i < names.Length; i++)
        {
            if (names[i] == nome.ToUpper())
            {
                elemento = i;
                break;
            }
        }
        if (elemento == -1)
            return new byte[0];
        return (byte[])values[elemento];
    }
    /// <summary>
    /// Fornisce il valore di un campo come datetime
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public DateTime GetDateTime(string nome)
    {
        string[] v = this.GetString2(nome).Split(';');
        if (v.Length == 6)
            return new DateTime(TextParser.ToInt(v[0]), TextParser.ToInt(v[1]), TextParser.ToInt(v[2]), TextParser.ToInt(v[3]), TextParser.ToInt(v[4]), TextParser.ToInt(v[5]));
        return DataOra.Blank;
    }
    /// <summary>
    /// Fornisce il valore di un campo come timespan
    /// </summary>
    /// <param name="nome">Nome del campo</param>
    /// <returns></returns>
    public TimeSpan GetTimeSpan(string nome)
    {
        string[] v = this.GetString2(nome).Split(';');
        if (v.Length == 3)
            return new TimeSpan(TextParser.ToInt(v[0]), TextParser.ToInt(v[1]), TextParser.ToInt(v[2]));
        return new TimeSpan(0, 0, 0);
    }
    private string GetStringUTF8(byte[] arr)
    {
        return new UTF8Encoding().GetString(arr);
    }
}
/// <summary>
/// Imposta un buffer per la realizzazione di stringhe
/// </summary>
internal class TextBuilder
{
    private StringBuilder BUFFER;

    public TextBuilder()
    {
        this.BUFFER = new StringBuilder("");
        Reset();
    }
    public void Reset()
    {
        this.BUFFER.Length = 0;
    }
    /// <summary>
    /// Fornisce la lungenza del buffer
    /// </summary>
    public int Length
    {
        get
        {
            return this.BUFFER.Length;
        }
    }
    /// <summary>
    /// Fornisce il valore del buffer
    /// </summary>
    public string Value
    {
        get
        {
            return this.BUFFER.ToString();
        }
        set
        {
            this.BUFFER.Length = 0;
            this.BUFFER.Append(value);
        }
    }

    /// <summary>
    /// Aggiunge n spazi nel buffer
    /// </summary>
    /// <param name="n"></param>
    public void AppendSpaces(int n)
    {
        for (int i = 0; i < n; i++)
            BUFFER.Append(' ');
    }
    /// <summary>
    /// Aggiunge una stringa definita
    /// </summary>
    /// <param name="s"></param>
    public void Append(string s)
    {
        this.AppendToken(s, false);
    }

    /// <summary>
    /// Aggiunge una stringa definita
    /// </summary>
    /// <param name="s"></param>
    public void AppendLine(string s)
    {
        this.AppendToken(s, false);
        this.AppendNewLine();
    }
    /// <summary>
    /// Aggiunge un capo
    /// </summary>
    public void AppendNewLine()
    {
        this.BUFFER.Append(Environment.NewLine);
    }
    /// <summary>
    /// Aggiunge il segno di ritorno carrello
    /// </summary>
    public void AppendFormatted()
    {
        this.BUFFER.AppendFormat("\r\n");
    }
    /// <summary>
    /// Aggiunge in coda una stringa
    /// </summary>
    /// <param name="s">Stringa</param>
    /// <param name="wrt">Vero se deve essere aggiunto il ritorno carrello</param>
    public void AppendToken(string s, bool wrt)
    {
        if (s == null)
            return;
        if (s.Length == 0)
            return;
        if (wrt && (this.BUFFER.Length > 0))
            this.BUFFER.Append("\r\n");
        this.BUFFER.Append(s);
    }
    public void AppendDate(DateTime n)
    {
        this.Append(n.ToString());
    }
    /// <summary>
    /// The wrt flag has no effect here, and the date text uses the current culture's format.
    /// </summary>
    public void AppendDate(DateTime n, bool wrt)
    {
        this.Append(n.ToString());
    }
    /// <summary>
    /// Aggiunge in coda una stringa
    /// </summary>
    /// <param name="s">Stringa</param>
    public void AppendValue(string s)
    {
        this.AppendToken(s, false);
    }
    /// <summary>
    /// Aggiunge in coda una stringa
    /// </summary>
    /// <param name="s">Stringa</param>
    /// <param name="wrt">Vero se deve essere aggiunto il ritorno carrello</param>
    public void AppendSpaced(string s, bool wrt)
    {
        this.AppendToken(s, wrt);
    }
    /// <summary>
    /// Aggiunge una stringa aggiungendo un return ogni ritorno carrello
    /// </summary>
    /// <param name="s">Stringa definita ${CR} per indicare un ritorno carello</param>
    public void AppendEscaped(string s)
    {
        if (s != null)
            this.AppendToken(s.Replace("${CR}", "\r\n"), false);
        this.AppendToken("\r\n", false);
    }
}
