/*
 * Shows a summary of the values gathered in earlier steps: option, code, date, quantity and image
 * count. It then reports the user's choice through ResultCallback. The two ViewMode values do
 * double duty. List hides the matching row in FillTable, and Detail makes OnConfirmClick refuse an
 * empty value. Send passes false after those checks, and the alternate button passes true without
 * checks. Both paths pop the fragment first, and ResultCallback must be assigned before either
 * button is pressed.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;

using SelneRex.Classi;
using SelneRex.Structs;

[Obsolete]
internal class ReviewFragment : Fragment
{
    private MainActivity m_Contesto;
    private string strTitolo = "";
    private string strDescrizione = "";
    private string strOpzione = "";
    private string strCodice = "";
    private DateTime currentData = DataOra.Blank;
    private int step;
    private int count;
    private int currentQuantity;
    private List<Immagine> currentImageList = new List<Immagine>();

    /// <summary>
    /// alternate is true only when the nextButton path was taken.
    /// </summary>
    public delegate void ReviewResultHandler(bool alternate);

    public ReviewResultHandler ResultCallback;

    private View rootView;
    private FeatureFlags.ViewMode currentImageMode;
    private FeatureFlags.ViewMode currentQuantityMode;

    public ReviewFragment(string title,
        string description,
        int step,
        int count,
        string option,
        string value,
        DateTime date,
        int quantity,
        List<Immagine> images,
        FeatureFlags.ViewMode imageMode,
        FeatureFlags.ViewMode quantityMode)
    {
        this.strOpzione = option;
        this.strCodice = value;
        this.currentData = date;
        this.currentQuantity = quantity;
        this.currentImageList = images;
        this.step = step;
        this.count = count;
        this.strDescrizione = description;
        this.strTitolo = title + StringResources.Lookup(11456) + ViewHelper.Translate(StringResources.Lookup(11482));
        // imageMode and quantityMode govern both row visibility and the send checks.
        this.currentImageMode = imageMode;
        this.currentQuantityMode = quantityMode;
    }

    [Obsolete]
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        this.m_Contesto = (MainActivity)base.Activity;
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.rootView = inflater.Inflate(Resource.Layout.fragment_review, container, false);

        this.rootView.FindViewById<Button>(Resource.Id.exitButton).Click += new EventHandler(this.OnBackClick);
        this.rootView.FindViewById<Button>(Resource.Id.nextButton).Click += new EventHandler(this.OnAlternateClick);
        this.rootView.FindViewById<Button>(Resource.Id.btnSend).Click += new EventHandler(this.OnConfirmClick);

        // As in the other steps, the alternate button is removed on step 1.
        if (this.step == 1)
        {
            this.rootView.FindViewById<Button>(Resource.Id.nextButton).Visibility = ViewStates.Gone;
        }
        this.rootView.FindViewById<TextView>(Resource.Id.pageTitleText).Text = this.strTitolo;

        this.rootView.FindViewById<TextView>(Resource.Id.headerText).Text = this.strDescrizione;

        ButtonLayoutHelper.ShowNthImage(this.rootView, this.step, this.count);
        this.FillTable();
        this.ApplyLabels();

        return this.rootView;
    }

    private void OnBackClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    /// <summary>
    /// No checks here. The alternate path is taken whatever the summary shows.
    /// </summary>
    private void OnAlternateClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
        this.ResultCallback(true);
    }

    private void OnConfirmClick(object sender, EventArgs e)
    {
        // Images are checked before quantity, so with both missing only the image message is
        // shown.
        if (this.currentImageMode == FeatureFlags.ViewMode.Detail)
        {
            if (this.currentImageList.Count == 0)
            {
                Dialogs.ShowMessage(this.m_Contesto, ViewHelper.Translate(StringResources.Lookup(10926)));
                return;
            }
        }

        if (this.currentQuantityMode == FeatureFlags.ViewMode.Detail)
        {
            if (this.currentQuantity == 0)
            {
                Dialogs.ShowMessage(this.m_Contesto, ViewHelper.Translate(StringResources.Lookup(9229)));
                return;
            }
        }

        FragmentNavigator.Pop();
        // Click handlers run on the UI thread, where RunOnUiThread executes NotifyConfirmed
        // immediately, after the pop.
        this.m_Contesto.RunOnUiThread(new Action(this.NotifyConfirmed));
    }

    private void FillTable()
    {
        DetailsBuilder table = new DetailsBuilder();
        string VS;

        // When an option is set, its text comes from Dialogs.GetKindDescription with
        // ItemKind.Note. Otherwise a translated placeholder is shown with the flag set to true.
        if (TextParser.HasText(this.strOpzione) == true)
        {
            VS = Dialogs.GetKindDescription(FeatureFlags.ItemKind.Note, this.strOpzione);
            table.AddRow(ViewHelper.Translate(StringResources.Lookup(9289)), VS, false);
        }
        else
        {
            table.AddRow(ViewHelper.Translate(StringResources.Lookup(9289)), ViewHelper.Translate(StringResources.Lookup(9328)), true);
        }


        table.AddRow(ViewHelper.Translate(StringResources.Lookup(9348)), this.strCodice, false);
        // ToShortDateString uses the current culture, so the day and month order follows the
        // device settings.
        table.AddRow(ViewHelper.Translate(StringResources.Lookup(9363)), this.currentData.ToShortDateString(), false);

        // The quantity row is omitted in List mode. Otherwise a quantity of 0 shows a placeholder
        // text instead of the number.
        if (this.currentQuantityMode != FeatureFlags.ViewMode.List)
        {
            if (this.currentQuantity == 0)
            {
                table.AddRow(ViewHelper.Translate(StringResources.Lookup(9544)), ViewHelper.Translate(StringResources.Lookup(9557)), true);
            }
            else
            {
                table.AddRow(ViewHelper.Translate(StringResources.Lookup(9544)), this.currentQuantity, false);
            }
        }

        // The image row follows the same rule: hidden in List mode, otherwise the count or a
        // placeholder when the list is empty.
        if (this.currentImageMode != FeatureFlags.ViewMode.List)
        {
            if (this.currentImageList.Count > 0)
            {
                table.AddRow(ViewHelper.Translate(StringResources.Lookup(9664)), this.currentImageList.Count.ToString(), false);
            }
            else
            {
                table.AddRow(ViewHelper.Translate(StringResources.Lookup(9664)), ViewHelper.Translate(StringResources.Lookup(9673)), true);
            }
        }

        this.rootView.FindViewById<ListView>(Resource.Id.detailListView).Adapter = new DetailAdapter(this.m_Contesto, table.Rows, 140, 140);
    }

    /// <summary>
    /// Sets the captions of the alternate and send buttons from resource ids.
    /// </summary>
    private void ApplyLabels()
    {
        ViewHelper.SetButtonText(this.rootView, Resource.Id.nextButton, StringResources.Lookup(15489));
        ViewHelper.SetButtonText(this.rootView, Resource.Id.btnSend, StringResources.Lookup(15525));
    }

    /// <summary>
    /// Reports a confirmed result, which is the send path with alternate false.
    /// </summary>
    private void NotifyConfirmed()
    {
        this.ResultCallback(false);
    }
}
