/*
 * Shows one item's identifier, expiry date and code on an Android fragment, lets the user fill
 * them by scanning a barcode, and returns them through SubmitCallback. The item state picks the
 * path. For Review, a scan is read as a QR code carrying an encoded JSON payload, and Submit
 * checks the code against a remote HTTP lookup. For Approved, the raw scan becomes the code, and
 * Submit needs only a non-empty code. A scan writes the fields itemId, expiryDate, code, link and
 * extra, which the submit, confirm and link buttons pass to the callback; the item data and state
 * are also saved to and restored from the instance bundle as strings.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using ZXing.Mobile;
using SD = SelneRex.Classi.DataOra;
using SI = SelneRex.Classi.InternalBrowser;

[Obsolete]
class ScanEntryFragment : Fragment
{
    public class MessageList
    {
        public string[] Messages { get; set; }
    }

    /// <summary>
    /// Shape of the JSON body returned by the lookup call; in this class only Status is read, by
    /// FetchLookup.
    /// </summary>
    public class LookupResponse
    {
        public string Status { get; set; }
        public string Detail { get; set; }
    }

    /// <summary>
    /// JSON decoded from the second part of a Review QR code: Identifier becomes itemId and
    /// Details.DateText becomes the expiry date.
    /// </summary>
    public class PayloadWrapper
    {
        public string Identifier { get; set; }
        public PayloadDetails Details { get; set; }
    }

    public class PayloadDetails
    {
        public string DateText { get; set; }
    }

    #region variabili locali

    /// <summary>
    /// These values are passed to Inflate and FindViewById as the layout and view ids of the
    /// screen.
    /// </summary>
    const int LayoutId = 2131492998;
    const int BackButtonId = 2131296390;
    const int SubmitButtonId = 2131296366;
    const int ConfirmButtonId = 2131296399;
    const int ScanButtonId = 2131296440;
    const int LinkButtonId = 2131296391;
    const int ExtraButtonId = 2131296433;
    const int ItemIdFieldId = 2131296873;
    const int DayFieldId = 2131296865;
    const int MonthFieldId = 2131296871;
    const int YearFieldId = 2131296857;
    const int PreviousDayButtonId = 2131296374;
    const int NextDayButtonId = 2131296375;
    const int CodeNoticeId = 2131296539;
    const int TitleTextId = 2131296699;
    const int DescriptionTextId = 2131296562;

    // Evento di selezione dei dati
    public EntrySubmittedHandler SubmitCallback;

    MainActivity activity;
    View rootView;
    /// <summary>
    /// step and count are passed to ButtonLayoutHelper.ShowNthImage, and step equal to 1 also hides
    /// the confirm button.
    /// </summary>
    int step;
    int count;
    /// <summary>
    /// Set by LoadDetails or Settle and read by OnSubmitClick to decide whether the fragment may
    /// close.
    /// </summary>
    bool authorized;
    ItemRecord.ItemState state;
    MobileBarcodeScanner scanner;
    string title = "";
    string description = "";
    string itemId = "";
    // Data di scadenza
    DateTime expiryDate = SD.Blank;
    string link = "";
    string extra = "";
    string code = "";
    /// <summary>
    /// One client is shared by every lookup, so the authorization header set in FetchLookup stays
    /// on it for later requests.
    /// </summary>
    readonly HttpClient httpClient = new HttpClient();

    #endregion

    /// <summary>
    /// confirmed is false from the submit button and true from the confirm and link buttons; the
    /// other arguments are the fragment's current field values.
    /// </summary>
    public delegate void EntrySubmittedHandler(bool confirmed, string itemId, DateTime expiryDate, string code, string link, ItemRecord.ItemState state, string extra);

    /// <summary>
    /// The constructor only stores values; views are built later in OnCreateView, which reads these
    /// fields to fill the screen.
    /// </summary>
    public ScanEntryFragment(string idTesta, string desc, int step, int count, string idLotto, DateTime scadenza, string collegamento, ItemRecord.ItemState stato, string codice, string datoExtra)
    {
        itemId = idLotto;
        expiryDate = scadenza;
        link = collegamento;
        state = stato;
        code = codice;
        extra = datoExtra;
        this.step = step;
        this.count = count;
        description = desc;
        title = idTesta + StringResources.Lookup(32149) + ViewHelper.Translate(StringResources.Lookup(32153));
    }

    #region Gestione eventi fragment
    [Obsolete]
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // Collegamento interfaccia relativa all'activity
        activity = (MainActivity)Activity;
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // The layout is inflated without attaching it to the container, and the returned view
        // becomes rootView, which the scan and date handlers search later.
        rootView = inflater.Inflate(LayoutId, container, false);
        //controlli
        Button btnIndietro = rootView.FindViewById<Button>(BackButtonId);
        Button btnInvia = rootView.FindViewById<Button>(SubmitButtonId);
        Button btnConferma = rootView.FindViewById<Button>(ConfirmButtonId);
        Button btnScansiona = rootView.FindViewById<Button>(ScanButtonId);
        Button btnApriLink = rootView.FindViewById<Button>(LinkButtonId);
        EditText eTidProdotto = rootView.FindViewById<EditText>(ItemIdFieldId);
        EditText eTgiorno = rootView.FindViewById<EditText>(DayFieldId);
        EditText eTmese = rootView.FindViewById<EditText>(MonthFieldId);
        EditText eTanno = rootView.FindViewById<EditText>(YearFieldId);
        ImageButton btnGiornoPrecedente = rootView.FindViewById<ImageButton>(PreviousDayButtonId);
        ImageButton btnGiornoSuccessivo = rootView.FindViewById<ImageButton>(NextDayButtonId);
        TextView tvAvviso = rootView.FindViewById<TextView>(CodeNoticeId);

        btnIndietro.Click += OnBackClick;
        btnInvia.Click += OnSubmitClick;
        btnConferma.Click += OnConfirmClick;
        btnApriLink.Click += OnOpenLinkClick;
        btnGiornoPrecedente.Click += OnPreviousDayClick;
        btnGiornoSuccessivo.Click += OnNextDayClick;

        // Today's date is written first, but the same three fields are overwritten further down by
        // the expiry date, or emptied when it is SD.Blank.
        eTgiorno.Text = DateTime.Today.Day.ToString();
        eTmese.Text = DateTime.Today.Month.ToString();
        eTanno.Text = DateTime.Today.Year.ToString();

        // step 1 hides the confirm button, leaving submit as the way to close with data.
        if (step == 1)
        {
            btnConferma.Visibility = ViewStates.Gone;
        }

        // The link button is shown only for Review items, which are also the only state
        // OnOpenLinkClick opens a browser for.
        if (state != ItemRecord.ItemState.Review)
        {
            btnApriLink.Visibility = ViewStates.Gone;
        }

        // The four fields are read-only, so only a scan or the day buttons change what they show.
        eTidProdotto.Enabled = false;
        eTgiorno.Enabled = false;
        eTmese.Enabled = false;
        eTanno.Enabled = false;

        // The notice has text only when a code was passed in; otherwise it is cleared.
        tvAvviso.Text = TextParser.HasText(code) ? ViewHelper.Translate(StringResources.Lookup(32249)) : "";
        eTidProdotto.Text = itemId.ToString();
        eTgiorno.Text = expiryDate != SD.Blank ? expiryDate.Day.ToString() : "";
        eTmese.Text = expiryDate != SD.Blank ? expiryDate.Month.ToString() : "";
        eTanno.Text = expiryDate != SD.Blank ? expiryDate.Year.ToString() : "";

        rootView.FindViewById<TextView>(TitleTextId).Text = title;
        rootView.FindViewById<TextView>(DescriptionTextId).Text = description;

        // Buttons are localized and the scanner is created only after the view exists, because
        // both need it before the scan button can be used.
        ButtonLayoutHelper.ShowNthImage(rootView, step, count);
        LocalizeButtons();

        scanner = new MobileBarcodeScanner();
        btnScansiona.Click += OnScanClick;

        return rootView;
    }
    #endregion

    #region gestione eventi bottoni
    void OnBackClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    /// <summary>
    /// Review items go through the remote lookup, Approved items only need a code, and any other
    /// state runs neither check.
    /// </summary>
    async void OnSubmitClick(object sender, EventArgs e)
    {
        switch (state)
        {
            case ItemRecord.ItemState.Review:
                await LoadDetails();
                break;
            case ItemRecord.ItemState.Approved:
                await Settle();
                break;
        }

        // authorized is set by LoadDetails and Settle; in other states it keeps its previous value,
        // so the outcome depends on earlier submissions.
        if (!authorized)
        {
            activity.RunOnUiThread(ShowNotAuthorized);
            return;
        }

        // The fragment is popped before the callback runs, and the callback receives confirmed as
        // false.
        FragmentNavigator.Pop();
        SubmitCallback.Invoke(false, itemId, expiryDate, code, link, state, extra);
    }

    /// <summary>
    /// Closes without any lookup or code check and passes confirmed as true.
    /// </summary>
    void OnConfirmClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
        SubmitCallback.Invoke(true, itemId, expiryDate, code, link, state, extra);
    }

    /// <summary>
    /// The browser opens only for a Review item whose link has text, and the callback runs with
    /// confirmed as true whether or not it opened.
    /// </summary>
    async void OnOpenLinkClick(object sender, EventArgs e)
    {
        if (state == ItemRecord.ItemState.Review && TextParser.HasText(link))
        {
            await SI.OpenBrowser(new Uri(link));
        }

        SubmitCallback.Invoke(true, itemId, expiryDate, code, link, state, extra);
    }

    async void OnScanClick(object sender, EventArgs e)
    {
        // The overlay texts are set before every scan; the scanner object itself was created in
        // OnCreateView.
        scanner.UseCustomOverlay = false;
        scanner.TopText = ViewHelper.Translate(StringResources.Lookup(32432));
        scanner.BottomText = ViewHelper.Translate(StringResources.Lookup(32498));
        // Whatever the scanner returns, including null, goes to ApplyScanResult, which ignores
        // null and empty results.
        ZXing.Result result = await scanner.Scan();
        ApplyScanResult(result);
    }
    #endregion

    #region procedure di gestione codice a barre
    void ApplyScanResult(ZXing.Result result)
    {
        if (result == null)
        {
            return;
        }

        if (!TextParser.HasText(result.Text))
        {
            return;
        }

        // In states other than Review and Approved no parsing happens, so itemId keeps the value
        // it was constructed with.
        switch (state)
        {
            case ItemRecord.ItemState.Review:
                if (!ParseQrCode(result.Text))
                {
                    return;
                }
                break;
            case ItemRecord.ItemState.Approved:
                ApplyPlainCode(result.Text);
                break;
        }

        // An empty identifier leaves the screen untouched, for example when the plain code held no
        // digits TextParser.ParseDigits turned into text.
        if (!TextParser.HasText(itemId))
        {
            return;
        }

        // Aggiornamento DD/MM/YYYY i 3 campi di testo relativi
        rootView.FindViewById<EditText>(DayFieldId).Text = expiryDate.Day.ToString();
        rootView.FindViewById<EditText>(MonthFieldId).Text = expiryDate.Month.ToString();
        rootView.FindViewById<EditText>(YearFieldId).Text = expiryDate.Year.ToString();
        rootView.FindViewById<EditText>(ItemIdFieldId).Text = itemId.ToString();
        ViewHelper.SetText(rootView, CodeNoticeId, StringResources.Lookup(32674));
        // After a scan accepts a date, the day buttons are disabled so the shown date stays the
        // scanned one.
        rootView.FindViewById<ImageButton>(PreviousDayButtonId).Enabled = false;
        rootView.FindViewById<ImageButton>(NextDayButtonId).Enabled = false;
        activity.RunOnUiThread(ShowScanAccepted);
    }

    // carica dati prodotto dal QR Code; false when the code is invalid
    bool ParseQrCode(string scanned)
    {
        // The scan is split once into a first part holding the separated fields and an optional
        // second part holding the encoded payload.
        string[] parts = scanned.Split(StringResources.Lookup(30824), StringSplitOptions.None);
        string[] fields = parts[0].Split(StringResources.Lookup(29758), StringSplitOptions.None);
        PayloadWrapper payload = new PayloadWrapper();
        // Only a code with exactly two parts is decoded; with one part or more than two, payload
        // keeps a null Details and the check below rejects it.
        if (parts.Length == 2)
        {
            try
            {
                // The three replacements remap characters in the second part before it is
                // Base64-decoded, read as UTF-8 and deserialized; any failure in these steps shows
                // the invalid-code toast and rejects the scan.
                string encoded = parts[1].Replace(StringResources.Lookup(29756), StringResources.Lookup(29760)).Replace(StringResources.Lookup(29785), StringResources.Lookup(29758)).Replace(StringResources.Lookup(30300), StringResources.Lookup(30304));
                payload = JsonConvert.DeserializeObject<PayloadWrapper>(Encoding.UTF8.GetString(Convert.FromBase64String(encoded)));
            }
            catch (Exception)
            {
                activity.RunOnUiThread(ShowInvalidCode);
                return false;
            }
        }

        // A code needs both decoded details and at least five fields; for example, a first part
        // that splits into four fields is rejected even if the payload decoded.
        if (payload?.Details == null || fields.Length < 5)
        {
            activity.RunOnUiThread(ShowInvalidCode);
            return false;
        }

        expiryDate = TextParser.ParseDate(payload.Details.DateText);
        itemId = payload.Identifier;
        // The code is the fifth field of the first part, and the link is that whole first part.
        code = fields[4];
        link = parts[0];
        extra = AppState.ScanSessionCode;
        return true;
    }

    void ApplyPlainCode(string scanned)
    {
        // A plain code carries no date, so the expiry date becomes today.
        expiryDate = DateTime.Now.Date;
        // The identifier is the scanned text after a regex removal, run through TextParser.ParseDigits;
        // the untouched scan is kept as the code.
        itemId = TextParser.ParseDigits(Regex.Replace(scanned, StringResources.Lookup(30349), "")).ToString();
        code = scanned;
        link = "";
        extra = AppState.ScanSessionCode;
    }

    async Task LoadDetails()
    {
        // authorized is cleared first, so a missing code or a failed request leaves it false
        // instead of keeping an earlier success.
        authorized = false;
        if (!TextParser.HasText(code))
        {
            activity.RunOnUiThread(ShowMissingCode);
            return;
        }

        await FetchLookup();
    }

    async Task FetchLookup()
    {
        string credentials = StringResources.Lookup(32725);
        // The header is rebuilt on each call from the looked-up credential text, Base64-encoded
        // over its ASCII bytes.
        httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(StringResources.Lookup(32692), Convert.ToBase64String(Encoding.ASCII.GetBytes(credentials)));

        string body = "";
        try
        {
            // The code is appended directly to Dialogs.LookupAddress; any exception from the
            // request shows a toast and leaves authorized false.
            body = await httpClient.GetStringAsync(Dialogs.LookupAddress + code);
        }
        catch (Exception)
        {
            activity.RunOnUiThread(ShowLookupFailed);
            return;
        }

        LookupResponse response = JsonConvert.DeserializeObject<LookupResponse>(body);
        if (response != null)
        {
            // Any Status with text authorizes the item, whatever that text is; a null response or
            // an empty Status leaves it false.
            if (TextParser.HasText(response.Status))
            {
                authorized = true;
            }
        }
    }

    /// <summary>
    /// An approved item needs no lookup: a scanned code is enough.
    /// </summary>
    async Task Settle()
    {
        // No request is made, so the result is ready as soon as the method is called.
        authorized = TextParser.HasText(code);
    }
    #endregion

    /// <summary>
    /// Sets the text of the submit, confirm, extra and link buttons from the string resources.
    /// </summary>
    void LocalizeButtons()
    {
        ViewHelper.SetText(rootView, SubmitButtonId, StringResources.Lookup(28692));
        ViewHelper.SetText(rootView, ConfirmButtonId, StringResources.Lookup(28707));
        ViewHelper.SetText(rootView, ExtraButtonId, StringResources.Lookup(28729));
        ViewHelper.SetText(rootView, LinkButtonId, StringResources.Lookup(28816));
    }

    #region metodi di overload
    [Obsolete]
    public override void OnSaveInstanceState(Bundle savedInstanceState)
    {
        base.OnSaveInstanceState(savedInstanceState);

        // Each value is stored as a string under its own looked-up key, and the state goes through
        // StateToText.
        savedInstanceState.PutString(StringResources.Lookup(29064), itemId);
        // The date is saved in the short date format and read back through TextParser.ParseDate, so both
        // must agree on culture.
        savedInstanceState.PutString(StringResources.Lookup(29032), expiryDate.ToShortDateString());
        savedInstanceState.PutString(StringResources.Lookup(29056), code);
        savedInstanceState.PutString(StringResources.Lookup(28849), link);
        savedInstanceState.PutString(StringResources.Lookup(29076), extra);
        savedInstanceState.PutString(StringResources.Lookup(29046), StateToText(state));
    }

    [Obsolete]
    public override void OnViewStateRestored(Bundle savedInstanceState)
    {
        base.OnViewStateRestored(savedInstanceState);

        // Ripristino dello stato degli elementi
        if (savedInstanceState != null)
        {
            // The bundle is null on a first creation, so these fields then keep the values from
            // the constructor or from a scan; this runs after OnCreateView, so the views already
            // show the earlier values.
            itemId = savedInstanceState.GetString(StringResources.Lookup(29099));
            // A saved blank date goes round this text form too, so it comes back as whatever
            // TextParser.ParseDate gives for that text.
            expiryDate = TextParser.ParseDate(savedInstanceState.GetString(StringResources.Lookup(29148)));
            code = savedInstanceState.GetString(StringResources.Lookup(20068));
            link = savedInstanceState.GetString(StringResources.Lookup(20089));
            extra = savedInstanceState.GetString(StringResources.Lookup(20049));
            state = TextToState(savedInstanceState.GetString(StringResources.Lookup(20109)));
        }
    }
    #endregion

    #region metodi di supporto
    // Restituisce la rappresentazione dello stato in formato stringa
    string StateToText(ItemRecord.ItemState value)
    {
        switch (value)
        {
            case ItemRecord.ItemState.Draft:
                return StringResources.Lookup(20127);
            case ItemRecord.ItemState.Review:
                return StringResources.Lookup(20135);
            case ItemRecord.ItemState.Approved:
                return StringResources.Lookup(20140);
            case ItemRecord.ItemState.Published:
                return StringResources.Lookup(20165);
            case ItemRecord.ItemState.Archived:
                return StringResources.Lookup(18968);
            case ItemRecord.ItemState.Deleted:
                return StringResources.Lookup(18980);
            // Any state outside the six listed cases is saved with the same text as Draft.
            default:
                return StringResources.Lookup(20127);
        }
    }

    // Restituisce la rappresentazione dello stato in formato enumerato
    ItemRecord.ItemState TextToState(string value)
    {
        // Text that matches none of the six checks, including null, falls through to Draft.
        if (value == StringResources.Lookup(18992))
        {
            return ItemRecord.ItemState.Draft;
        }
        if (value == StringResources.Lookup(19021))
        {
            return ItemRecord.ItemState.Review;
        }
        if (value == StringResources.Lookup(17567))
        {
            return ItemRecord.ItemState.Approved;
        }
        if (value == StringResources.Lookup(17573))
        {
            return ItemRecord.ItemState.Published;
        }
        if (value == StringResources.Lookup(17581))
        {
            return ItemRecord.ItemState.Archived;
        }
        if (value == StringResources.Lookup(17593))
        {
            return ItemRecord.ItemState.Deleted;
        }
        return ItemRecord.ItemState.Draft;
    }

    /// <summary>
    /// Reads the three text fields and accepts only years 2000 to 2100, months 1 to 12 and a day
    /// that exists in that month.
    /// </summary>
    bool IsDateValid()
    {
        byte day = TextParser.ToByte(rootView.FindViewById<EditText>(DayFieldId).Text);
        byte month = TextParser.ToByte(rootView.FindViewById<EditText>(MonthFieldId).Text);
        short year = TextParser.ToShort(rootView.FindViewById<EditText>(YearFieldId).Text);
        if (year < 2000)
            return false;
        if (year > 2100)
            return false;
        if (month < 1)
            return false;
        if (month > 12)
            return false;
        if (day < 1)
            return false;
        // The month range is checked before DaysInMonth because that call throws for a month
        // outside 1 to 12; 29/2/2023 fails here since February 2023 has 28 days.
        if (day > DateTime.DaysInMonth(year, month))
            return false;
        return true;
    }
    #endregion

    #region gestione date
    void OnPreviousDayClick(object sender, EventArgs e)
    {
        if (!IsDateValid())
        {
            return;
        }

        // Parsing again with ToInt is safe here only because IsDateValid has just checked the same
        // three fields.
        DateTime current = new DateTime(TextParser.ToInt(rootView.FindViewById<EditText>(YearFieldId).Text), TextParser.ToInt(rootView.FindViewById<EditText>(MonthFieldId).Text), TextParser.ToInt(rootView.FindViewById<EditText>(DayFieldId).Text));
        // AddDays crosses month and year ends; for example, 1/3/2024 becomes 29/2/2024. Only the
        // three text fields change, not expiryDate.
        DateTime previous = current.AddDays(-1);
        rootView.FindViewById<EditText>(DayFieldId).Text = previous.Day.ToString();
        rootView.FindViewById<EditText>(MonthFieldId).Text = previous.Month.ToString();
        rootView.FindViewById<EditText>(YearFieldId).Text = previous.Year.ToString();
    }

    void OnNextDayClick(object sender, EventArgs e)
    {
        if (!IsDateValid())
        {
            return;
        }

        DateTime current = new DateTime(TextParser.ToInt(rootView.FindViewById<EditText>(YearFieldId).Text), TextParser.ToInt(rootView.FindViewById<EditText>(MonthFieldId).Text), TextParser.ToInt(rootView.FindViewById<EditText>(DayFieldId).Text));
        // For example, 31/12/2024 becomes 1/1/2025; as with the previous-day button, expiryDate
        // itself stays unchanged.
        DateTime next = current.AddDays(1);
        rootView.FindViewById<EditText>(DayFieldId).Text = next.Day.ToString();
        rootView.FindViewById<EditText>(MonthFieldId).Text = next.Month.ToString();
        rootView.FindViewById<EditText>(YearFieldId).Text = next.Year.ToString();
    }
    #endregion

    #region messaggi
    /// <summary>
    /// These message methods are called through RunOnUiThread, because the scan and lookup paths
    /// can reach them after an await.
    /// </summary>
    void ShowNotAuthorized()
    {
        Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(17619)));
    }

    void ShowScanAccepted()
    {
        Toast.MakeText(activity, ViewHelper.Translate(StringResources.Lookup(17668)), ToastLength.Short).Show();
    }

    void ShowInvalidCode()
    {
        Toast.MakeText(activity, ViewHelper.Translate(StringResources.Lookup(17723)), ToastLength.Short).Show();
    }

    void ShowMissingCode()
    {
        Toast.MakeText(activity, ViewHelper.Translate(StringResources.Lookup(17757)), ToastLength.Short).Show();
    }

    void ShowLookupFailed()
    {
        Toast.MakeText(activity, ViewHelper.Translate(StringResources.Lookup(17793)), ToastLength.Short).Show();
    }
    #endregion
}
