using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelneRex.TableItems;

/// <summary>
/// A wizard step of the pages the wizards name but the app lacked: title, message and step dots,
/// with Exit, Back (not on the first step) and Continue. Continue runs Check, then closes the page
/// and reports forward; Back keeps what was entered and reports back. A page with no step count
/// is a single screen without Back.
/// </summary>
abstract class WizardPage : Android.App.Fragment
{
    protected MainActivity activity;
    protected View view;
    private readonly string title;
    private readonly string message;
    private readonly int step;
    private readonly int count;

    protected WizardPage(string title, string message, int step, int count)
    {
        this.title = title;
        this.message = message;
        this.step = step;
        this.count = count;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.activity = (MainActivity)this.Activity;
        this.view = inflater.Inflate(Resource.Layout.fragment_wizard_page, container, false);
        this.view.FindViewById<TextView>(Resource.Id.titleText).Text = this.title;
        this.view.FindViewById<TextView>(Resource.Id.descriptionText).Text = this.message;
        this.view.FindViewById(Resource.Id.exitButton).Click += (sender, e) => FragmentNavigator.Pop();
        this.view.FindViewById(Resource.Id.continueButton).Click += (sender, e) =>
        {
            if (this.Check())
            {
                FragmentNavigator.Pop();
                this.Report(false);
            }
        };
        this.view.FindViewById(Resource.Id.nextButton).Click += (sender, e) =>
        {
            this.Keep();
            FragmentNavigator.Pop();
            this.Report(true);
        };
        this.view.FindViewById(Resource.Id.nextButton).Visibility = this.step > 1 ? ViewStates.Visible : ViewStates.Gone;
        ViewHelper.SetButtonText(this.view, Resource.Id.exitButton, "annulla");
        ViewHelper.SetButtonText(this.view, Resource.Id.nextButton, "indietro");
        ViewHelper.SetButtonText(this.view, Resource.Id.continueButton, "avanti");
        ViewHelper.SetButtonText(this.view, Resource.Id.pageAddButton, "aggiungi");
        if (this.count > 0)
        {
            ButtonLayoutHelper.ShowNthImage(this.view, this.step, this.count);
        }
        else
        {
            this.view.FindViewById(Resource.Id.stepRow).Visibility = ViewStates.Gone;
        }
        this.Fill();
        return this.view;
    }

    /// <summary>
    /// Shows one of the layout's content views, which start hidden.
    /// </summary>
    protected T Show<T>(int id) where T : View
    {
        T found = this.view.FindViewById<T>(id);
        found.Visibility = ViewStates.Visible;
        return found;
    }

    protected string Text(int id)
    {
        return this.view.FindViewById<TextView>(id).Text;
    }

    protected void ShowList(List<string> rows)
    {
        this.Show<ListView>(Resource.Id.pageList).Adapter = new ArrayAdapter<string>(this.activity, Android.Resource.Layout.SimpleListItem1, rows);
    }

    protected bool Refuse(string key)
    {
        Dialogs.ShowMessage(this.activity, ViewHelper.Translate(key));
        return false;
    }

    protected abstract void Fill();

    /// <summary>
    /// Reads the page's views into its fields.
    /// </summary>
    protected virtual void Keep()
    {
    }

    protected virtual bool Check()
    {
        this.Keep();
        return true;
    }

    protected abstract void Report(bool goBack);
}

/// <summary>
/// The last page of a wizard: what was collected, as rows, saved on Continue.
/// </summary>
abstract class ReviewPage : WizardPage
{
    protected ReviewPage(string title, string message, int step, int count) : base(title, message, step, count)
    {
    }

    protected override void Fill()
    {
        DetailsBuilder builder = new DetailsBuilder();
        this.AddRows(builder);
        List<string> rows = new List<string>();
        foreach (DetailRow row in builder.Rows)
        {
            rows.Add(row.Description + " " + row.Remarks);
        }
        this.ShowList(rows);
    }

    protected static void AddImages(DetailsBuilder builder, List<SelneRex.Structs.Immagine> images)
    {
        builder.AddRow(ViewHelper.Translate("foto"), images.Count, false);
    }

    protected abstract void AddRows(DetailsBuilder builder);

    protected abstract bool Save();

    protected override bool Check()
    {
        return this.Save() || this.Refuse("errore_salvataggio");
    }
}
