/*
 * Shows a screen with four rows, each a spinner of codes plus two quantity boxes, and two check
 * boxes, then hands the edited values back through the OnSave delegate. The constructor seeds the
 * fields from one of two argument sets. In the first set, each single quantity is split into the
 * two quantities by contract state. The second set already holds both quantities and the check box
 * flags. OnCreateView copies the fields into the widgets, and the save button reads the widgets
 * back, validates them and, only when every check passes, pops the fragment and calls OnSave.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelneRex.Structs;
using SelneRex.Classi;

internal class SettingsFragment : Fragment
{
    /// <summary>
    /// Receives the result of a successful save: two leading flags, which ButtonSave_Click always
    /// passes as false, the two check box states, and for each of the four rows its code, a
    /// selection marker and the two quantities.
    /// </summary>
    public delegate void SaveCallback(bool StatoContrattoIsModified, bool ImpCaratIsModified,
        bool PdcPavim, bool PdcProgetto,
        string CodTipo1, string SelTipo1, short Quantita1, short Quantita1_A,
        string CodTipo2, string SelTipo2, short Quantita2, short Quantita2_A,
        string CodTipo3, string SelTipo3, short Quantita3, short Quantita3_A,
        string CodTipo4, string SelTipo4, short Quantita4, short Quantita4_A
    );

    /// <summary>
    /// Invoked by ButtonSave_Click once all checks pass; nothing in this class assigns it, so the
    /// creator of the fragment does.
    /// </summary>
    public SaveCallback OnSave;

    /// <summary>
    /// Set in OnCreate from the hosting activity; used as the context for the spinner adapter and
    /// for every dialog and keyboard call.
    /// </summary>
    MainActivity Context;
    /// <summary>
    /// Root of the inflated layout, kept so the click handlers, GetCodiceSelezionato and SetLabels
    /// can find widgets after OnCreateView returns.
    /// </summary>
    View View;

    /// <summary>
    /// Initial check box states; only ApplySecondSet sets them, so when the constructor takes the
    /// first set they keep their default of false.
    /// </summary>
    bool PdcPavimModificati, PdcProgettoModificati;

    /// <summary>
    /// Two quantities per row, the plain one and the _A one, both starting at 0 and shown in the
    /// two text boxes of that row.
    /// </summary>
    short
        Quantita1 = 0, Quantita1_A = 0,
        Quantita2 = 0, Quantita2_A = 0,
        Quantita3 = 0, Quantita3_A = 0,
        Quantita4 = 0, Quantita4_A = 0;

    /// <summary>
    /// step hides the undo button when it equals 1, and together with count is passed to
    /// ButtonLayoutHelper.ShowNthImage.
    /// </summary>
    int step, count;

    /// <summary>
    /// CodStatoContratto is compared with looked-up strings in ButtonSave_Click and chk; each
    /// CodTipoN is the code whose entry the row's spinner preselects.
    /// </summary>
    string Titolo = "", NomeForm = "", CodStatoContratto = "",
        CodTipo1 = "", DescrTipo1 = "",
        CodTipo2 = "", DescrTipo2 = "",
        CodTipo3 = "", DescrTipo3 = "",
        CodTipo4 = "", DescrTipo4 = "";

    /// <summary>
    /// Parallel to CodModalDescrList, index for index: each entry keeps a code in UserName and its
    /// description in Password, and index 0 is a placeholder with an empty code. The spinners show
    /// only descriptions, so GetCodiceSelezionato maps a chosen description back to its code
    /// through this list.
    /// </summary>
    ObservableCollection<LoginRequest> CodModalList = new ObservableCollection<LoginRequest>();
    List<string> CodModalDescrList = new List<string>();


    /// <summary>
    /// bFromDir picks which argument set seeds the fields, and the arguments of the other set are
    /// ignored. The title is the operation text followed by two looked-up strings, the second one
    /// translated.
    /// </summary>
    public SettingsFragment(string Operazione, string NomeForm, int step, int count, bool bFromDir,
        string StatoContratto, bool bCopia,
        string CodTipo1, string DescrTipo1, short Quantita1,
        string CodTipo2, string DescrTipo2, short Quantita2,
        string CodTipo3, string DescrTipo3, short Quantita3,
        string CodTipo4, string DescrTipo4, short Quantita4,
        bool PdcPavim, bool PdcProgetto,
        string CodTipo1Salv, string DescrTipo1Salv, short Quantita1Salv, short Quantita1Salv_A,
        string CodTipo2Salv, string DescrTipo2Salv, short Quantita2Salv, short Quantita2Salv_A,
        string CodTipo3Salv, string DescrTipo3Salv, short Quantita3Salv, short Quantita3Salv_A,
        string CodTipo4Salv, string DescrTipo4Salv, short Quantita4Salv, short Quantita4Salv_A)
    {
        this.CodStatoContratto = StatoContratto;

        if (bFromDir == true)
            ApplyFirstSet(StatoContratto, bCopia, CodTipo1, DescrTipo1, Quantita1,
                CodTipo2, DescrTipo2, Quantita2, CodTipo3, DescrTipo3, Quantita3,
                CodTipo4, DescrTipo4, Quantita4);
        else
            ApplySecondSet(PdcPavim, PdcProgetto,
                CodTipo1Salv, DescrTipo1Salv, Quantita1Salv, Quantita1Salv_A,
                CodTipo2Salv, DescrTipo2Salv, Quantita2Salv, Quantita2Salv_A,
                CodTipo3Salv, DescrTipo3Salv, Quantita3Salv, Quantita3Salv_A,
                CodTipo4Salv, DescrTipo4Salv, Quantita4Salv, Quantita4Salv_A);

        this.step = step; this.count = count;
        this.NomeForm = NomeForm;
        this.Titolo = Operazione + StringResources.Lookup(19529) + ViewHelper.Translate(StringResources.Lookup(19578));
    }


    /// <summary>
    /// Stores each row's code and description and splits the single quantity into the two quantity
    /// fields through SetQuantita, using the same state and copy flag for all four rows.
    /// </summary>
    public void ApplyFirstSet(string StatoContratto, bool bCopia,
        string CodTipo1, string DescrTipo1, short Quantita1,
        string CodTipo2, string DescrTipo2, short Quantita2,
        string CodTipo3, string DescrTipo3, short Quantita3,
        string CodTipo4, string DescrTipo4, short Quantita4)
    {
        this.CodTipo1 = CodTipo1; this.DescrTipo1 = DescrTipo1;
        SetQuantita(StatoContratto, bCopia, Quantita1, out this.Quantita1, out this.Quantita1_A);

        this.CodTipo2 = CodTipo2; this.DescrTipo2 = DescrTipo2;
        SetQuantita(StatoContratto, bCopia, Quantita2, out this.Quantita2, out this.Quantita2_A);

        this.CodTipo3 = CodTipo3; this.DescrTipo3 = DescrTipo3;
        SetQuantita(StatoContratto, bCopia, Quantita3, out this.Quantita3, out this.Quantita3_A);

        this.CodTipo4 = CodTipo4; this.DescrTipo4 = DescrTipo4;
        SetQuantita(StatoContratto, bCopia, Quantita4, out this.Quantita4, out this.Quantita4_A);
    }


    /// <summary>
    /// Puts Valore into one of the two outputs according to which looked-up string StatoContratto
    /// equals, and into the other one too when bCopia is set. With the state equal to the 19708
    /// string and Valore 5, the result is 5 and 0, or 5 and 5 with bCopia. With the 19723 string it
    /// is 0 and 5, or 5 and 5. A state matching neither string gives 0 and 0.
    /// </summary>
    void SetQuantita(string StatoContratto, bool bCopia, short Valore, out short Quantita, out short Quantita_A)
    {
        // Both outputs start at 0 so that an unmatched state still leaves them assigned, as out
        // parameters require.
        Quantita = 0; Quantita_A = 0;

        if (StatoContratto == StringResources.Lookup(19708))
        {
            Quantita = Valore;
            if (bCopia) Quantita_A = Valore;
        }

        if (StatoContratto == StringResources.Lookup(19723))
        {
            Quantita_A = Valore;
            if (bCopia) Quantita = Valore;
        }
    }


    /// <summary>
    /// Copies values that already carry both quantities and the check box flags, with no dependence
    /// on the contract state.
    /// </summary>
    public void ApplySecondSet(bool PdcPavim, bool PdcProgetto,
        string CodTipo1, string DescrTipo1, short Quantita1, short Quantita1_A,
        string CodTipo2, string DescrTipo2, short Quantita2, short Quantita2_A,
        string CodTipo3, string DescrTipo3, short Quantita3, short Quantita3_A,
        string CodTipo4, string DescrTipo4, short Quantita4, short Quantita4_A)
    {
        this.PdcPavimModificati = PdcPavim;
        this.PdcProgettoModificati = PdcProgetto;

        this.CodTipo1 = CodTipo1; this.DescrTipo1 = DescrTipo1;
        this.Quantita1 = Quantita1; this.Quantita1_A = Quantita1_A;
        this.CodTipo2 = CodTipo2; this.DescrTipo2 = DescrTipo2;
        this.Quantita2 = Quantita2; this.Quantita2_A = Quantita2_A;
        this.CodTipo3 = CodTipo3; this.DescrTipo3 = DescrTipo3;
        this.Quantita3 = Quantita3; this.Quantita3_A = Quantita3_A;
        this.CodTipo4 = CodTipo4; this.DescrTipo4 = DescrTipo4;
        this.Quantita4 = Quantita4; this.Quantita4_A = Quantita4_A;
    }


    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // The cast throws if the hosting activity is not a MainActivity; this runs before
        // OnCreateView, which relies on Context for the adapter.
        Context = (MainActivity)this.Activity;
    }


    private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
    {
    }


    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }


    /// <summary>
    /// Inflates the layout, builds the spinner list, writes the stored fields into the widgets and
    /// wires the buttons; each spinner selection is an index into the list built here.
    /// </summary>
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        View = inflater.Inflate(Resource.Layout.fragment_settings, container, false);

        Button ButtonHome = View.FindViewById<Button>(Resource.Id.exitButton);
        CheckBox CheckboxPdcProgetto = View.FindViewById<CheckBox>(Resource.Id.CheckboxPdcProgetto);
        CheckBox CheckboxPdcPavimento = View.FindViewById<CheckBox>(Resource.Id.CheckboxPdcPavimento);
        Button ButtonSave = View.FindViewById<Button>(Resource.Id.continueButton);
        Button ButtonUndo = View.FindViewById<Button>(Resource.Id.nextButton);

        Spinner SpinnerTipo1 = View.FindViewById<Spinner>(Resource.Id.SpinnerTipo1);
        EditText TextBoxQuantita1 = View.FindViewById<EditText>(Resource.Id.TextBoxQuantita1);
        EditText TextBoxQuantita1_A = View.FindViewById<EditText>(Resource.Id.TextBoxQuantita1_A);

        Spinner SpinnerTipo2 = View.FindViewById<Spinner>(Resource.Id.SpinnerTipo2);
        EditText TextBoxQuantita2 = View.FindViewById<EditText>(Resource.Id.TextBoxQuantita2);
        EditText TextBoxQuantita2_A = View.FindViewById<EditText>(Resource.Id.TextBoxQuantita2_A);

        Spinner SpinnerTipo3 = View.FindViewById<Spinner>(Resource.Id.SpinnerTipo3);
        EditText TextBoxQuantita3 = View.FindViewById<EditText>(Resource.Id.TextBoxQuantita3);
        EditText TextBoxQuantita3_A = View.FindViewById<EditText>(Resource.Id.TextBoxQuantita3_A);

        Spinner SpinnerTipo4 = View.FindViewById<Spinner>(Resource.Id.SpinnerTipo4);
        EditText TextBoxQuantita4 = View.FindViewById<EditText>(Resource.Id.TextBoxQuantita4);
        EditText TextBoxQuantita4_A = View.FindViewById<EditText>(Resource.Id.TextBoxQuantita4_A);

        // Both lists are cleared first so that creating the view again does not append a second
        // copy of every entry.
        CodModalList.Clear();
        CodModalDescrList.Clear();

        // Indice is the list position of the entry being added and stays 0 for the placeholder, so
        // a row code that matches no entry leaves its spinner on the placeholder.
        short Selected_Tipo1 = 0, Selected_Tipo2 = 0, Selected_Tipo3 = 0, Selected_Tipo4 = 0, Indice = 0;

        CodModalList.Add(new LoginRequest { UserName = "", Password = ViewHelper.Translate(StringResources.Lookup(20323)), RememberMe = false });
        CodModalDescrList.Add(ViewHelper.Translate(StringResources.Lookup(20323)));

        // Each matching code records its position. If CodTipo2 equals the code of the third row
        // returned, Selected_Tipo2 becomes 3. When two rows share a code, the later position wins.
        foreach (CodiceDescrizione row in Dialogs.GetCodeList(FeatureFlags.ItemKind.Image))
        {
            Indice++;

            CodModalList.Add(new LoginRequest { UserName = row.Codice, Password = row.Descrizione, RememberMe = false });
            CodModalDescrList.Add(row.Descrizione);

            if (CodTipo1 == row.Codice) Selected_Tipo1 = Indice;
            if (CodTipo2 == row.Codice) Selected_Tipo2 = Indice;
            if (CodTipo3 == row.Codice) Selected_Tipo3 = Indice;
            if (CodTipo4 == row.Codice) Selected_Tipo4 = Indice;
        }

        SpinnerTipo1.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(this.Spinner_ItemSelected);
        SpinnerTipo2.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(this.Spinner_ItemSelected);
        SpinnerTipo3.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(this.Spinner_ItemSelected);
        SpinnerTipo4.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(this.Spinner_ItemSelected);

        // One adapter over the description list is shared by all four spinners, so they offer the
        // same entries in the same order.
        var adapter = new ArrayAdapter<string>(Context, global::Android.Resource.Layout.SimpleSpinnerItem, CodModalDescrList);
        adapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);

        SpinnerTipo1.Adapter = adapter;
        SpinnerTipo2.Adapter = adapter;
        SpinnerTipo3.Adapter = adapter;
        SpinnerTipo4.Adapter = adapter;

        CheckboxPdcPavimento.Checked = PdcPavimModificati;
        CheckboxPdcProgetto.Checked = PdcProgettoModificati;

        TextBoxQuantita1.Text = Quantita1.ToString();
        TextBoxQuantita1_A.Text = Quantita1_A.ToString();
        SpinnerTipo1.SetSelection(Selected_Tipo1);

        TextBoxQuantita2.Text = Quantita2.ToString();
        TextBoxQuantita2_A.Text = Quantita2_A.ToString();
        SpinnerTipo2.SetSelection(Selected_Tipo2);

        TextBoxQuantita3.Text = Quantita3.ToString();
        TextBoxQuantita3_A.Text = Quantita3_A.ToString();
        SpinnerTipo3.SetSelection(Selected_Tipo3);

        TextBoxQuantita4.Text = Quantita4.ToString();
        TextBoxQuantita4_A.Text = Quantita4_A.ToString();
        SpinnerTipo4.SetSelection(Selected_Tipo4);

        ButtonHome.Click += new System.EventHandler(this.ButtonHome_Click);
        ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
        ButtonUndo.Click += new System.EventHandler(this.ButtonUndo_Click);

        // With step 1 the undo button is Gone, so it takes no space in the layout.
        if (step == 1)
            ButtonUndo.Visibility = ViewStates.Gone;

        View.FindViewById<TextView>(Resource.Id.pageTitleText).Text = Titolo;
        View.FindViewById<TextView>(Resource.Id.headerText).Text = NomeForm;
        ButtonLayoutHelper.ShowNthImage(View, step, count);

        SetLabels();
        return View;
    }


    /// <summary>
    /// Hides the keyboard, then pops the fragment; OnSave is not called, so nothing is handed back.
    /// </summary>
    private void ButtonHome_Click(object sender, System.EventArgs e)
    {
        Dialogs.HideKeyboard(Context);
        FragmentNavigator.Pop();
    }


    /// <summary>
    /// Pops the fragment without hiding the keyboard and without calling OnSave.
    /// </summary>
    private void ButtonUndo_Click(object sender, System.EventArgs e)
    {
        FragmentNavigator.Pop();
    }


    /// <summary>
    /// Returns the code of the entry shown in the given spinner by matching its description in
    /// CodModalList. With the placeholder selected, the match is the placeholder entry, whose code
    /// is empty; with nothing selected, the result is empty too. If several entries share a
    /// description, the last match's code is returned.
    /// </summary>
    string GetCodiceSelezionato(int SpinnerId)
    {
        string Codice = "";
        Java.Lang.Object Val = View.FindViewById<Spinner>(SpinnerId).SelectedItem;

        if (Val != null)
            foreach (LoginRequest row in CodModalList)
                if (row.Password == Val.ToString())
                    Codice = row.UserName;

        return Codice;
    }


    /// <summary>
    /// Reads every widget again instead of the fields, validates in a fixed order and stops at the
    /// first failure with a message; the fields themselves are not updated here.
    /// </summary>
    private void ButtonSave_Click(object sender, System.EventArgs e)
    {
        // The check box states become strings through ToStringSiNo so they can be compared with
        // looked-up strings below, and TextParser.ToBool turns them back into flags for OnSave.
        string
            PdcProgetto = View.FindViewById<CheckBox>(Resource.Id.CheckboxPdcProgetto).Checked.ToStringSiNo(),
            PdcPavim = View.FindViewById<CheckBox>(Resource.Id.CheckboxPdcPavimento).Checked.ToStringSiNo();

        // The selection marker is the 18729 string when the row has a code, and empty otherwise.
        string CodTipo1 = GetCodiceSelezionato(Resource.Id.SpinnerTipo1),
            SelTipo1 = TextParser.HasText(CodTipo1) ? StringResources.Lookup(18729) : "";
        short Quantita1 = TextParser.ToShort(View.FindViewById<EditText>(Resource.Id.TextBoxQuantita1).Text),
            Quantita1_A = TextParser.ToShort(View.FindViewById<EditText>(Resource.Id.TextBoxQuantita1_A).Text);

        string CodTipo2 = GetCodiceSelezionato(Resource.Id.SpinnerTipo2),
            SelTipo2 = TextParser.HasText(CodTipo2) ? StringResources.Lookup(18729) : "";
        short Quantita2 = TextParser.ToShort(View.FindViewById<EditText>(Resource.Id.TextBoxQuantita2).Text),
            Quantita2_A = TextParser.ToShort(View.FindViewById<EditText>(Resource.Id.TextBoxQuantita2_A).Text);

        string CodTipo3 = GetCodiceSelezionato(Resource.Id.SpinnerTipo3),
            SelTipo3 = TextParser.HasText(CodTipo3) ? StringResources.Lookup(18729) : "";
        short Quantita3 = TextParser.ToShort(View.FindViewById<EditText>(Resource.Id.TextBoxQuantita3).Text),
            Quantita3_A = TextParser.ToShort(View.FindViewById<EditText>(Resource.Id.TextBoxQuantita3_A).Text);

        string CodTipo4 = GetCodiceSelezionato(Resource.Id.SpinnerTipo4),
            SelTipo4 = TextParser.HasText(CodTipo4) ? StringResources.Lookup(18729) : "";
        short Quantita4 = TextParser.ToShort(View.FindViewById<EditText>(Resource.Id.TextBoxQuantita4).Text),
            Quantita4_A = TextParser.ToShort(View.FindViewById<EditText>(Resource.Id.TextBoxQuantita4_A).Text);

        // Saving needs at least one row with a code; rows left on the placeholder have an empty
        // code.
        if ((!TextParser.HasText(CodTipo1)) && (!TextParser.HasText(CodTipo2))
        && (!TextParser.HasText(CodTipo3)) && (!TextParser.HasText(CodTipo4)))
        {
            Dialogs.ShowMessage(Context, ViewHelper.Translate(StringResources.Lookup(18756)));
            return;
        }

        // A contract state equal to the 19369 string together with a project check box string
        // equal to the 19381 string is refused outright.
        if (CodStatoContratto == StringResources.Lookup(19369) && PdcProgetto == StringResources.Lookup(19381))
        {
            Dialogs.ShowMessage(Context, ViewHelper.Translate(StringResources.Lookup(19411)));
            return;
        }

        // When the project check box string equals the 19381 string, at least one plain quantity
        // must be non-zero, and the _A quantities do not count. Plain quantities 0, 0, 0, 0 with
        // _A values 4, 0, 0, 0 are refused.
        if (PdcProgetto == StringResources.Lookup(19381)
            && Quantita1 == 0 && Quantita2 == 0 && Quantita3 == 0 && Quantita4 == 0)
        {
            Dialogs.ShowMessage(Context, ViewHelper.Translate(StringResources.Lookup(17417)));
            return;
        }

        // Rows are checked in order from 1 to 4, and only the first failing row is reported.
        if (!chk(CodTipo1, Quantita1, Quantita1_A, 1)) return;
        if (!chk(CodTipo2, Quantita2, Quantita2_A, 2)) return;
        if (!chk(CodTipo3, Quantita3, Quantita3_A, 3)) return;
        if (!chk(CodTipo4, Quantita4, Quantita4_A, 4)) return;

        FragmentNavigator.Pop();

        OnSave(false, false,
            TextParser.ToBool(PdcPavim), TextParser.ToBool(PdcProgetto),
            CodTipo1, SelTipo1, Quantita1, Quantita1_A,
            CodTipo2, SelTipo2, Quantita2, Quantita2_A,
            CodTipo3, SelTipo3, Quantita3, Quantita3_A,
            CodTipo4, SelTipo4, Quantita4, Quantita4_A
        );
    }


    /// <summary>
    /// Validates one row and shows the first error found, prefixed by a text that carries the row
    /// number nMatrNeg. A row with no code and both quantities 0 counts as empty and passes.
    /// Otherwise the order is: negative quantities, then a missing code, then a zero quantity that
    /// the contract state requires. Row 2 with no code and quantity 3 passes the negative checks
    /// and fails on the missing code.
    /// </summary>
    bool chk(string Tipologia, short val, short val_a, byte nMatrNeg)
    {
        if (!TextParser.HasText(Tipologia) && val == 0 && val_a == 0)
            return true;

        string Prefisso = ViewHelper.Translate(StringResources.Lookup(24119)) + StringResources.Lookup(23464)
            + nMatrNeg.ToString() + StringResources.Lookup(21848);

        if (val < 0)
        { Dialogs.ShowMessage(Context, Prefisso + ViewHelper.Translate(StringResources.Lookup(21855))); return false; }

        if (val_a < 0)
        { Dialogs.ShowMessage(Context, Prefisso + ViewHelper.Translate(StringResources.Lookup(21886))); return false; }

        if (!TextParser.HasText(Tipologia))
        { Dialogs.ShowMessage(Context, Prefisso + ViewHelper.Translate(StringResources.Lookup(21919))); return false; }

        // The contract state decides which quantity must be non-zero: the plain one for the 21978
        // string, the _A one for the 22014 string; any other state requires neither.
        if (this.CodStatoContratto == StringResources.Lookup(21978))
            if (val == 0)
            { Dialogs.ShowMessage(Context, Prefisso + ViewHelper.Translate(StringResources.Lookup(21976))); return false; }

        if (this.CodStatoContratto == StringResources.Lookup(22014))
            if (val_a == 0)
            { Dialogs.ShowMessage(Context, Prefisso + ViewHelper.Translate(StringResources.Lookup(22012))); return false; }

        return true;
    }


    /// <summary>
    /// Sets the localized texts of the labels, check boxes and two buttons. The four type labels
    /// share one translated text followed by a different looked-up suffix, and the quantity and
    /// state labels repeat the same three texts in each row.
    /// </summary>
    private void SetLabels()
    {
        View.FindViewById<TextView>(Resource.Id.typeLabel1).Text = ViewHelper.Translate(StringResources.Lookup(22315)) + StringResources.Lookup(22364);
        View.FindViewById<TextView>(Resource.Id.typeLabel2).Text = ViewHelper.Translate(StringResources.Lookup(22315)) + StringResources.Lookup(22413);
        View.FindViewById<TextView>(Resource.Id.typeLabel3).Text = ViewHelper.Translate(StringResources.Lookup(22315)) + StringResources.Lookup(22477);
        View.FindViewById<TextView>(Resource.Id.typeLabel4).Text = ViewHelper.Translate(StringResources.Lookup(22315)) + StringResources.Lookup(20494);

        View.FindViewById<CheckBox>(Resource.Id.CheckboxPdcProgetto).Text = ViewHelper.Translate(StringResources.Lookup(20499));
        View.FindViewById<CheckBox>(Resource.Id.CheckboxPdcPavimento).Text = ViewHelper.Translate(StringResources.Lookup(22492));

        View.FindViewById<TextView>(Resource.Id.quantityLabel1).Text = ViewHelper.Translate(StringResources.Lookup(22435));
        View.FindViewById<TextView>(Resource.Id.quantityLabel1_A).Text = ViewHelper.Translate(StringResources.Lookup(22400));
        View.FindViewById<TextView>(Resource.Id.stateLabel1).Text = ViewHelper.Translate(StringResources.Lookup(22416));

        View.FindViewById<TextView>(Resource.Id.quantityLabel2).Text = ViewHelper.Translate(StringResources.Lookup(22435));
        View.FindViewById<TextView>(Resource.Id.quantityLabel2_A).Text = ViewHelper.Translate(StringResources.Lookup(22400));
        View.FindViewById<TextView>(Resource.Id.stateLabel2).Text = ViewHelper.Translate(StringResources.Lookup(22416));

        View.FindViewById<TextView>(Resource.Id.quantityLabel3).Text = ViewHelper.Translate(StringResources.Lookup(22435));
        View.FindViewById<TextView>(Resource.Id.quantityLabel3_A).Text = ViewHelper.Translate(StringResources.Lookup(22400));
        View.FindViewById<TextView>(Resource.Id.stateLabel3).Text = ViewHelper.Translate(StringResources.Lookup(22416));

        View.FindViewById<TextView>(Resource.Id.quantityLabel4).Text = ViewHelper.Translate(StringResources.Lookup(22435));
        View.FindViewById<TextView>(Resource.Id.quantityLabel4_A).Text = ViewHelper.Translate(StringResources.Lookup(22400));
        View.FindViewById<TextView>(Resource.Id.stateLabel4).Text = ViewHelper.Translate(StringResources.Lookup(22416));

        View.FindViewById<Button>(Resource.Id.nextButton).Text = ViewHelper.Translate(StringResources.Lookup(22453));
        View.FindViewById<Button>(Resource.Id.continueButton).Text = ViewHelper.Translate(StringResources.Lookup(20645));
    }
}
