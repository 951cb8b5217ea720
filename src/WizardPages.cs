using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Graphics;
using Android.Widget;
using SelneRex.Classi;
using SelneRex.Structs;
using SignaturePad;
using PointF = System.Drawing.PointF;

/// <summary>
/// The amounts of a document: the first within the allowed range, the other two where the
/// document asks for them.
/// </summary>
class AmountFragment : WizardPage
{
    public delegate void AmountListener(bool goBack, decimal first, decimal second, decimal third);

    public AmountListener Listener;
    private readonly string serial;
    private readonly decimal minimum;
    private readonly decimal maximum;
    private readonly bool required;
    private readonly bool showSecond;
    private readonly bool showThird;
    private decimal first;
    private decimal second;
    private decimal third;

    public AmountFragment(string title, string message, int step, int count, string serial, decimal minimum, decimal maximum,
        bool required, bool showSecond, bool showThird, decimal first, decimal second, decimal third) : base(title, message, step, count)
    {
        this.serial = serial;
        this.minimum = minimum;
        this.maximum = maximum;
        this.required = required;
        this.showSecond = showSecond;
        this.showThird = showThird;
        this.first = first;
        this.second = second;
        this.third = third;
    }

    public static string Format(decimal value)
    {
        return value == 0m ? "" : value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A range of 0 to 0 allows any amount.
    /// </summary>
    public static bool InRange(decimal value, decimal minimum, decimal maximum)
    {
        return (minimum == 0m && maximum == 0m) || (value >= minimum && value <= maximum);
    }

    protected override void Fill()
    {
        this.Show<TextView>(Resource.Id.pageInfo).Text = this.serial + " " + this.minimum.ToString(CultureInfo.InvariantCulture) + " - " + this.maximum.ToString(CultureInfo.InvariantCulture);
        this.Show<EditText>(Resource.Id.pageField1).Text = Format(this.first);
        if (this.showSecond)
        {
            this.Show<EditText>(Resource.Id.pageField2).Text = Format(this.second);
        }
        if (this.showThird)
        {
            this.Show<EditText>(Resource.Id.pageField3).Text = Format(this.third);
        }
    }

    protected override void Keep()
    {
        this.first = TextParser.ParseDecimal(this.Text(Resource.Id.pageField1));
        this.second = TextParser.ParseDecimal(this.Text(Resource.Id.pageField2));
        this.third = TextParser.ParseDecimal(this.Text(Resource.Id.pageField3));
    }

    protected override bool Check()
    {
        this.Keep();
        if ((this.required || this.first != 0m) && !InRange(this.first, this.minimum, this.maximum))
        {
            return this.Refuse("valore_fuori_intervallo");
        }
        return true;
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack, this.first, this.second, this.third);
    }
}

/// <summary>
/// The signer's name and signature, as a wizard step; SignatureFragment is the stand-alone page.
/// </summary>
class LabelFragment : WizardPage
{
    public delegate void LabelListener(bool goBack, string text, PointF[] points, Bitmap image);

    public LabelListener Listener;
    private readonly bool optional;
    private string name;
    private PointF[] points;
    private Bitmap image;

    public LabelFragment(string title, string message, int step, int count, bool optional, string name, PointF[] points) : base(title, message, step, count)
    {
        this.optional = optional;
        this.name = name;
        this.points = points;
    }

    protected override void Fill()
    {
        this.Show<EditText>(Resource.Id.pageField1).Text = this.name;
        this.Show<SignaturePadView>(Resource.Id.signaturePad).LoadPoints(this.points);
    }

    protected override void Keep()
    {
        SignaturePadView pad = this.view.FindViewById<SignaturePadView>(Resource.Id.signaturePad);
        this.name = this.Text(Resource.Id.pageField1);
        this.points = pad.Points;
        this.image = pad.IsBlank ? null : pad.GetImage(Color.Black, Color.White, false, true);
    }

    protected override bool Check()
    {
        this.Keep();
        if (!this.optional && this.image == null)
        {
            return this.Refuse("firma_assente");
        }
        return this.optional || TextParser.HasText(this.name) || this.Refuse("nome_firmatario_obbligatorio");
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack, this.name, this.points, this.image);
    }
}

/// <summary>
/// Values read from measuring instruments, typed one at a time and added to the list.
/// </summary>
class AttachmentsFragment : WizardPage
{
    public delegate void AttachmentsListener(bool goBack, List<string> values);

    public AttachmentsListener Listener;
    private readonly bool optional;
    private readonly List<string> values;

    public AttachmentsFragment(string title, string message, int step, int count, bool optional, List<string> values) : base(title, message, step, count)
    {
        this.optional = optional;
        this.values = new List<string>(values);
    }

    protected override void Fill()
    {
        EditText field = this.Show<EditText>(Resource.Id.pageField1);
        this.Show<Button>(Resource.Id.pageAddButton).Click += (sender, e) =>
        {
            if (TextParser.HasText(field.Text))
            {
                this.values.Add(field.Text.Trim());
                field.Text = "";
                this.ShowList(this.values);
            }
        };
        this.ShowList(this.values);
    }

    protected override bool Check()
    {
        return this.optional || this.values.Count > 0 || this.Refuse("valori_obbligatori");
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack, this.values);
    }
}

/// <summary>
/// A text and an amount.
/// </summary>
class ValueEntryFragment : WizardPage
{
    public delegate void ValueEntryListener(bool goBack, string text, decimal value);

    public ValueEntryListener Listener;
    private string text;
    private decimal value;

    public ValueEntryFragment(string title, string message, int step, int count, string text, decimal value) : base(title, message, step, count)
    {
        this.text = text;
        this.value = value;
    }

    protected override void Fill()
    {
        this.Show<EditText>(Resource.Id.pageField1).Text = this.text;
        this.Show<EditText>(Resource.Id.pageField2).Text = AmountFragment.Format(this.value);
    }

    protected override void Keep()
    {
        this.text = this.Text(Resource.Id.pageField1);
        this.value = TextParser.ParseDecimal(this.Text(Resource.Id.pageField2));
    }

    protected override bool Check()
    {
        this.Keep();
        return TextParser.HasText(this.text) || this.Refuse("dettaglio_obbligatorio");
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack, this.text, this.value);
    }
}

/// <summary>
/// A code and its value.
/// </summary>
class CodeValueFragment : WizardPage
{
    public delegate void CodeListener(bool goBack, string code, string value);

    public CodeListener Listener;
    private string code;
    private string value;

    public CodeValueFragment(string title, string message, int step, int count, string code, string value) : base(title, message, step, count)
    {
        this.code = code;
        this.value = value;
    }

    protected override void Fill()
    {
        this.Show<EditText>(Resource.Id.pageField1).Text = this.code;
        this.Show<EditText>(Resource.Id.pageField2).Text = this.value;
    }

    protected override void Keep()
    {
        this.code = this.Text(Resource.Id.pageField1);
        this.value = this.Text(Resource.Id.pageField2);
    }

    protected override bool Check()
    {
        this.Keep();
        return TextParser.HasText(this.code) || this.Refuse("codice_obbligatorio");
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack, this.code, this.value);
    }
}

/// <summary>
/// The checklist of a tag: every check code, each tapped between not done and done.
/// </summary>
class TagChecklistFragment : WizardPage
{
    public delegate void ChecklistListener(bool goBack, List<ElementoCheckListValorizzato> items);

    public ChecklistListener Listener;
    private readonly List<ElementoCheckListValorizzato> items;

    public TagChecklistFragment(string title, string message, int step, int count, string value, List<ElementoCheckListValorizzato> items) : base(title, message, step, count)
    {
        this.items = new List<ElementoCheckListValorizzato>(items);
        if (this.items.Count == 0)
        {
            foreach (CodiceDescrizione row in Dialogs.GetCodeList(FeatureFlags.ItemKind.Tag))
            {
                this.items.Add(new ElementoCheckListValorizzato { MotriceRimorchio = value, Codice = row.Codice, Stato = false.ToStringSiNo() });
            }
        }
    }

    protected override void Fill()
    {
        this.ShowRows();
        this.view.FindViewById<ListView>(Resource.Id.pageList).ItemClick += (sender, e) =>
        {
            ElementoCheckListValorizzato item = this.items[e.Position];
            item.Stato = (!TextParser.ParseFlag(item.Stato)).ToStringSiNo();
            this.items[e.Position] = item;
            this.ShowRows();
        };
    }

    private void ShowRows()
    {
        List<string> rows = new List<string>();
        foreach (ElementoCheckListValorizzato item in this.items)
        {
            rows.Add(item.Codice + " " + item.Stato);
        }
        this.ShowList(rows);
    }

    protected override void Report(bool goBack)
    {
        this.Listener(goBack, this.items);
    }
}

/// <summary>
/// WizardFlow's date step: the date page with a subtitle.
/// </summary>
class DateFragment : DateInputFragment
{
    public delegate void DateHandler(bool goBack, string text, DateTime date);

    public DateFragment(string title, string subtitle, string message, int step, int count, string text, DateTime date)
        : base(title + " " + subtitle, message, step, count, text, date)
    {
    }

    public DateHandler OnDateSelected
    {
        set { this.DateEntered = new DateEnteredHandler(value); }
    }
}
