/*
 * Runs one step of a multi-step flow in which the user enters a code and a date, with the date
 * split into day, month and year fields and two buttons that move it one day back or forward. The
 * constructor stores the initial values, and OnCreateView copies them into the fields and wires
 * the buttons. Confirm checks the code and then the date, pops the fragment and calls DateEntered
 * with alternate false. The alternate button skips both checks and reports alternate true.
 * DateEntered is invoked directly on both paths, so the caller must assign it before either button
 * can be pressed.
 */
using System;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;

using SelneRex.Classi;

internal class DateInputFragment : Fragment
{
    private MainActivity m_Contesto;
    private string strTitolo = "";
    private string strDescrizione = "";
    private int step;
    private int count;
    private string strCodice = "";
    private DateTime sceltaData = DataOra.Blank;
    private View rootView;

    /// <summary>
    /// Callback assigned by the caller. It receives the result after the fragment has already been
    /// popped.
    /// </summary>
    public DateInputFragment.DateEnteredHandler DateEntered;

    /// <summary>
    /// alternate is true only when the nextButton path was taken. value is the entered code, and
    /// date is the chosen date or DataOra.Blank.
    /// </summary>
    public delegate void DateEnteredHandler(bool alternate, string value, DateTime date);

    public DateInputFragment(string title, string description, int step, int count, string value, DateTime date)
    {
        this.strCodice = value;
        this.sceltaData = date;
        this.step = step;
        this.count = count;
        this.strDescrizione = description;
        // The page title is the caller's title followed by two looked-up resource strings, the
        // second passed through ViewHelper.Translate.
        this.strTitolo = title + StringResources.Lookup(1141) + ViewHelper.Translate(StringResources.Lookup(1145));

        // When DataOra.IsValorizzata rejects the passed date, today is used instead, so the three
        // date fields never open empty.
        if (DataOra.IsValorizzata(this.sceltaData) == false)
        {
            this.sceltaData = DateTime.Today;
        }
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The cast requires the host activity to be MainActivity. It is kept as the context for
        // Dialogs.ShowMessage.
        this.m_Contesto = (MainActivity)base.Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // attachToRoot is false because the fragment manager attaches the returned view itself.
        this.rootView = inflater.Inflate(Resource.Layout.fragment_date_input, container, false);

        this.rootView.FindViewById<Button>(Resource.Id.exitButton).Click += new EventHandler(this.OnBackClick);
        this.rootView.FindViewById<Button>(Resource.Id.continueButton).Click += new EventHandler(this.OnConfirmClick);
        this.rootView.FindViewById<Button>(Resource.Id.nextButton).Click += new EventHandler(this.OnAlternateClick);
        this.rootView.FindViewById<ImageButton>(Resource.Id.previousDayButton).Click += new EventHandler(this.OnPreviousDayClick);
        this.rootView.FindViewById<ImageButton>(Resource.Id.nextDayButton).Click += new EventHandler(this.OnNextDayClick);

        this.rootView.FindViewById<EditText>(Resource.Id.textField).Text = this.strCodice;
        // Fields hold unpadded numbers, for example 5 March 2024 fills 5, 3 and 2024.
        this.rootView.FindViewById<EditText>(Resource.Id.dayField).Text = this.sceltaData.Day.ToString();
        this.rootView.FindViewById<EditText>(Resource.Id.monthField).Text = this.sceltaData.Month.ToString();
        this.rootView.FindViewById<EditText>(Resource.Id.yearField).Text = this.sceltaData.Year.ToString();

        // The first step hides the alternate button, so that path is offered only on later steps.
        if (this.step == 1)
        {
            this.rootView.FindViewById<Button>(Resource.Id.nextButton).Visibility = ViewStates.Gone;
        }

        this.rootView.FindViewById<TextView>(Resource.Id.pageTitleText).Text = this.strTitolo;
        this.rootView.FindViewById<TextView>(Resource.Id.headerText).Text = this.strDescrizione;
        ButtonLayoutHelper.ShowNthImage(this.rootView, this.step, this.count);
        this.ApplyLabels();
        return this.rootView;
    }

    private void OnBackClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    private void OnConfirmClick(object sender, EventArgs e)
    {
        // Values are read from the fields at click time, so edits and day-button changes are both
        // picked up.
        string codice = this.rootView.FindViewById<EditText>(Resource.Id.textField).Text;
        int iGio = TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.dayField).Text);
        int iMes = TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.monthField).Text);
        int iAnn = TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.yearField).Text);

        // The code is checked before the date, so an empty code shows its message even when the
        // date is also invalid.
        if (TextParser.HasText(codice) == false)
        {
            Dialogs.ShowMessage(this.m_Contesto, ViewHelper.Translate(StringResources.Lookup(1207)));
            return;
        }

        // IsDateValid re-reads the same three fields. The DateTime is built only after it passes.
        if (this.IsDateValid() == false)
        {
            Dialogs.ShowMessage(this.m_Contesto, ViewHelper.Translate(StringResources.Lookup(1258)));
            return;
        }

        // Only this path uppercases the code, for example ab12 becomes AB12.
        FragmentNavigator.Pop();
        this.DateEntered(false, codice.ToUpper(), new DateTime(iAnn, iMes, iGio));
    }

    /// <summary>
    /// Alternate path: an empty code is accepted and passed unchanged, and an invalid date is
    /// replaced by DataOra.Blank instead of blocking the user.
    /// </summary>
    private void OnAlternateClick(object sender, EventArgs e)
    {
        DateTime dtDataOra;
        string codice = this.rootView.FindViewById<EditText>(Resource.Id.textField).Text;
        int iGio = TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.dayField).Text);
        int iMes = TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.monthField).Text);
        int iAnn = TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.yearField).Text);

        if (this.IsDateValid() == true)
        {
            dtDataOra = new DateTime(iAnn, iMes, iGio);
        }
        else
        {
            dtDataOra = SelneRex.Classi.DataOra.Blank;
        }

        FragmentNavigator.Pop();
        this.DateEntered(true, codice, dtDataOra);
    }

    /// <summary>
    /// Does nothing while the fields do not form a valid date. AddDays crosses month and year
    /// boundaries, for example 1/3/2024 becomes 29/2/2024 because 2024 is a leap year.
    /// </summary>
    private void OnPreviousDayClick(object sender, EventArgs e)
    {
        if (this.IsDateValid() == false)
        {
            return;
        }

        DateTime dtDataOra = new DateTime(TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.yearField).Text), TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.monthField).Text), TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.dayField).Text));
        DateTime prevDataOra = dtDataOra.AddDays(-1);

        this.rootView.FindViewById<EditText>(Resource.Id.dayField).Text = prevDataOra.Day.ToString();
        this.rootView.FindViewById<EditText>(Resource.Id.monthField).Text = prevDataOra.Month.ToString();
        this.rootView.FindViewById<EditText>(Resource.Id.yearField).Text = prevDataOra.Year.ToString();
    }

    /// <summary>
    /// For example 31/12/2099 becomes 1/1/2100, which IsDateValid still accepts. From 31/12/2100
    /// the fields become 1/1/2101, after which both day buttons stop responding until the year is
    /// corrected.
    /// </summary>
    private void OnNextDayClick(object sender, EventArgs e)
    {
        if (this.IsDateValid() == false)
        {
            return;
        }

        DateTime dtDataOra = new DateTime(TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.yearField).Text), TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.monthField).Text), TextParser.ToInt(this.rootView.FindViewById<EditText>(Resource.Id.dayField).Text));
        DateTime nextDataOra = dtDataOra.AddDays(1);

        this.rootView.FindViewById<EditText>(Resource.Id.dayField).Text = nextDataOra.Day.ToString();
        this.rootView.FindViewById<EditText>(Resource.Id.monthField).Text = nextDataOra.Month.ToString();
        this.rootView.FindViewById<EditText>(Resource.Id.yearField).Text = nextDataOra.Year.ToString();
    }

    /// <summary>
    /// Accepts years 2000 to 2100 inclusive, months 1 to 12 and days from 1 up to the length of
    /// that month. For example 29/2/2023 fails because DaysInMonth(2023, 2) is 28.
    /// </summary>
    private bool IsDateValid()
    {
        byte bGGOra = TextParser.ToByte(this.rootView.FindViewById<EditText>(Resource.Id.dayField).Text);
        byte iMesOra = TextParser.ToByte(this.rootView.FindViewById<EditText>(Resource.Id.monthField).Text);
        short iAnnoOra = TextParser.ToShort(this.rootView.FindViewById<EditText>(Resource.Id.yearField).Text);

        if (iAnnoOra < 2000)
        {
            return false;
        }

        if (iAnnoOra > 2100)
        {
            return false;
        }

        // The year and month ranges are checked first because DateTime.DaysInMonth throws
        // ArgumentOutOfRangeException for a month outside 1 to 12.
        if (iMesOra < 1)
        {
            return false;
        }

        if (iMesOra > 12)
        {
            return false;
        }

        if (bGGOra < 1)
        {
            return false;
        }

        if (bGGOra > DateTime.DaysInMonth(iAnnoOra, iMesOra))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Sets the date and code labels and both button captions from resource ids. It runs after the
    /// fields are filled.
    /// </summary>
    private void ApplyLabels()
    {
        ViewHelper.SetText(this.rootView, Resource.Id.dateLabel, StringResources.Lookup(1388));
        ViewHelper.SetText(this.rootView, Resource.Id.codeLabel, StringResources.Lookup(1877));
        ViewHelper.SetButtonText(this.rootView, Resource.Id.continueButton, StringResources.Lookup(1839));
        ViewHelper.SetButtonText(this.rootView, Resource.Id.nextButton, StringResources.Lookup(1428));
    }
}
