using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelneRex.Classi;

/// <summary>
/// The page after a job is picked or left: the picked job, the jobs with their closed state, and
/// the entry into the hub for the current record, chosen by its type as the hub screens choose
/// among each other.
/// </summary>
[Obsolete]
internal class ExtrasFragment : Android.App.Fragment
{
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        View view = inflater.Inflate(Resource.Layout.fragment_extras, container, false);
        // The job picked on the job list, as PageListFragment keeps it: each field that holds text.
        string[] job = { AppState.PickedDisplayName, AppState.PickedReference, AppState.PickedRemarks, AppState.PickedAreaAddress, AppState.PickedSecondAddress, AppState.PickedLocation, AppState.PickedArea, AppState.PickedNotes, AppState.PickedLabel, AppState.PickedMeasurements, AppState.PickedSummary, AppState.PickedDocumentRemarks };
        view.FindViewById<TextView>(Resource.Id.extrasJob).Text = string.Join("\n", Array.FindAll(job, TextParser.HasText));
        string records = "";
        foreach (AppState2.Record record in AppState2.Records)
        {
            records += record.Code + " " + record.Title + " " + record.IsClosed.ToStringSiNo() + "\n";
        }
        view.FindViewById<TextView>(Resource.Id.extrasRecords).Text = records.TrimEnd();
        view.FindViewById<Button>(Resource.Id.extrasHubButton).Click += (sender, e) => OpenHub();
        ViewHelper.SetButtonText(view, Resource.Id.extrasHubButton, StringResources.Lookup(60127));
        ViewHelper.SetButtonText(view, Resource.Id.extrasBackButton, "pagina_precedente");
        view.FindViewById<Button>(Resource.Id.extrasBackButton).Click += (sender, e) => FragmentNavigator.Pop();
        return view;
    }

    private static void OpenHub()
    {
        switch (AppState2.GetFirstRecord().Type)
        {
            case AppState2.RecordType.Open:
                FragmentNavigator.Push(new OrderSummaryFragment());
                break;
            case AppState2.RecordType.Closed:
                FragmentNavigator.Push(new ChecklistFragment2());
                break;
            case AppState2.RecordType.Pending:
                FragmentNavigator.Push(new SummaryFragment());
                break;
        }
    }
}
