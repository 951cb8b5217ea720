using System;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelneRex.Classi;
using SelneRex.Static;

/// <summary>
/// The values the server holds for this device, user and current record, one row each, with the
/// server's checks and the sends no job screen makes. The circle fills as the rows load.
/// </summary>
class ServicesFragment : Fragment
{
    private const int LoadedRows = 14;
    private const int PickPhoto = 1;
    private Activity activity;
    private View view;
    private int loaded;

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.activity = this.Activity;
        this.view = inflater.Inflate(Resource.Layout.fragment_services, container, false);
        this.view.FindViewById<Button>(Resource.Id.authCheckButton).Click += (sender, e) =>
        {
            int code = TextParser.ToInt(this.view.FindViewById<EditText>(Resource.Id.serviceCode).Text);
            AuthCheck check = new AuthCheck();
            this.Run(() => this.Show(Resource.Id.authCheckRow, check.Validate(code), check.IsValid.ToStringSiNo()));
        };
        this.view.FindViewById<Button>(Resource.Id.activityButton).Click += (sender, e) =>
        {
            string note = this.view.FindViewById<EditText>(Resource.Id.serviceNote).Text;
            this.Run(() => this.Report(new ActivityDataExporter().ExportActivityData(this.activity, AppState2.GetFirstRecord().Id, AppState.accuracy, AppState.latitude, AppState.longitude, note)));
        };
        // The gallery picks a picture and hands back its URI, read as the app's pickers read theirs.
        this.view.FindViewById<Button>(Resource.Id.photoButton).Click += (sender, e) => this.StartActivityForResult(new Intent(Intent.ActionGetContent).SetType("image/*"), PickPhoto);
        this.view.FindViewById<Button>(Resource.Id.checklistButton).Click += (sender, e) => FragmentNavigator.Push(
            new ChecklistFragment(Dialogs.FilterMode.Delivery, AppState.ChecklistId, AppState.ChecklistCode, AppState.ChecklistVersion, AppState.ChecklistRequired,
                ViewHelper.Translate(StringResources.Lookup(14341)), ViewHelper.Translate(StringResources.Lookup(14404)))
            {
                OnSubmit = (items, images, notes) => this.Run(() => this.Report(new ReportExporter().Export(items, images, AppState.UserName)))
            });
        this.view.FindViewById<Button>(Resource.Id.exitButton).Click += (sender, e) => FragmentNavigator.Pop();
        ViewHelper.SetButtonText(this.view, Resource.Id.exitButton, "pagina_precedente");
        ViewHelper.SetButtonText(this.view, Resource.Id.authCheckButton, StringResources.Lookup(61738));
        ViewHelper.SetButtonText(this.view, Resource.Id.activityButton, StringResources.Lookup(52765));
        ViewHelper.SetButtonText(this.view, Resource.Id.photoButton, StringResources.Lookup(2034));
        ViewHelper.SetButtonText(this.view, Resource.Id.checklistButton, StringResources.Lookup(55118));
        this.Run(this.Load);
        return this.view;
    }

    public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        if (requestCode == PickPhoto && resultCode == Result.Ok)
        {
            // A file that is no picture gives no bitmap: the user is warned and nothing is sent.
            Bitmap picture = BitmapHelpers.GetBitmap(data.Data);
            if (picture == null)
            {
                Dialogs.ShowMiddleToast(this.activity, ViewHelper.GetTestoByKey(MessagesKeys.adialog_downloaded_images_folder_problem));
                return;
            }
            this.Run(() => this.Report(new ImageUploader().Upload(this.activity, picture, Path.GetFileName(data.Data.Path))));
        }
    }

    private void Load()
    {
        int record = AppState.RecordId;
        ProfileReader profile = new ProfileReader();
        this.Show(Resource.Id.profileRow, profile.Read(), profile.Number, profile.Date.ToShortDateTimeString(), profile.Title, profile.Text);
        StatusFetcher status = new StatusFetcher();
        this.Show(Resource.Id.statusRow, status.Fetch(0, AppState.RecordKind, record), status.Status, status.Message, status.Retries);
        RecordHeader header = new RecordHeader();
        this.Show(Resource.Id.headerRow, header.ReadHeader(), header.Timestamp.ToShortDateTimeString(), header.Sequence, header.Rank, header.Quantity, header.Total,
            header.Offset, header.Limit, header.Width, header.Height, header.Depth, header.Scale, header.Ratio, header.Margin, header.Version);
        DimensionsFetcher dimensions = new DimensionsFetcher();
        this.Show(Resource.Id.dimensionsRow, dimensions.Fetch(), dimensions.Width, dimensions.Height);
        ConfigFetcher config = new ConfigFetcher();
        this.Show(Resource.Id.configRow, config.Fetch(record), config.Data.Length);
        CountFetcher count = new CountFetcher();
        this.Show(Resource.Id.countRow, count.Fetch(), count.Count);
        CountFetcher2 count2 = new CountFetcher2();
        this.Show(Resource.Id.count2Row, count2.Load(), count2.Count);
        SessionLoader session = new SessionLoader();
        this.Show(Resource.Id.sessionRow, session.LoadSession(), session.ResultCode);
        DetailReader detail = new DetailReader();
        this.Show(Resource.Id.detailRow, detail.Load(record), detail.Title, detail.Kind, detail.Description, detail.Number, detail.Count);
        DetailRecordReader details = new DetailRecordReader();
        this.Show(Resource.Id.detailRecordRow, details.Load(record), details.Name, details.Title, details.Region, details.City, details.PostalCode, details.Country,
            details.Phone, details.Email, details.Website, details.Notes, details.Reference, details.Owner, details.Category, details.Origin, details.Number,
            details.Description, details.Level, details.Comment, details.IsEnabled.ToStringSiNo(), details.IsVerified.ToStringSiNo());
        bool imported = new RecordImporter().ImportRecords(record);
        AppState2.Record first = AppState2.GetFirstRecord();
        this.Show(Resource.Id.importRow, imported, first.Amount, first.Quantity, first.StartDate.ToShortDateTimeString(), first.EndDate.ToShortDateTimeString());
        this.Show(Resource.Id.updateRow, new UpdateApplier().ApplyUpdates(), true.ToStringSiNo());
        StatusChecker state = new StatusChecker();
        this.Show(Resource.Id.statusCheckRow, state.Check(), state.IsActive.ToStringSiNo(), state.IsPending.ToStringSiNo());
        AuthorizationChecker authorization = new AuthorizationChecker();
        this.Show(Resource.Id.authorizationRow, authorization.Authorize(record), authorization.IsAuthorized.ToStringSiNo());
    }

    private void Run(Action work)
    {
        ThreadPool.QueueUserWorkItem(o => work());
    }

    /// <summary>
    /// Shows the values in the row when the call went through; a failed call leaves it empty.
    /// </summary>
    private void Show(int row, bool ok, params object[] values)
    {
        string text = ok ? string.Join(" | ", values) : "";
        this.activity.RunOnUiThread(() =>
        {
            this.view.FindViewById<TextView>(row).Text = text;
            this.view.FindViewById<CircleProgressView>(Resource.Id.serviceProgress).CircleRadius(Math.Min(100, 100 * ++this.loaded / LoadedRows));
        });
    }

    private void Report(bool sent)
    {
        if (!sent)
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
        }
    }
}
