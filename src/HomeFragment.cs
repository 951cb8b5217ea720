using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Linq;
using Android.App;
using System.Threading;

/// <summary>
/// The operator's page after login. It is the fixed home that FragmentNavigator pushes screens
/// over and pops back to, and it holds the entries to the app's parts.
/// </summary>
class HomeFragment : Android.App.Fragment
{
    protected MainActivity activity;
    protected View view;

    protected virtual int LayoutId
    {
        get { return Resource.Layout.fragment_home; }
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        this.activity = (MainActivity)this.Activity;
        FragmentNavigator.Initialize(this.FragmentManager, this);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.view = inflater.Inflate(this.LayoutId, container, false);
        this.view.FindViewById<TextView>(Resource.Id.homeTitle).Text = AppState.UserName;
        this.AddJobEntries();
        this.AddScreenEntries();
        this.AddWizardEntries();
        this.AddListEntries();
        this.AddServiceEntries();
        return this.view;
    }

    [Obsolete]
    private void AddJobEntries()
    {
        View jobList = this.view.FindViewById(Resource.Id.jobListButton);
        if (jobList != null)
        {
            this.AddScreenEntry(Resource.Id.jobListButton, StringResources.Lookup(14192), () => new PageListFragment());
            this.AddScreenEntry(Resource.Id.jobHubButton, StringResources.Lookup(60127), () => new ExtrasFragment());
            this.AddScreenEntry(Resource.Id.scanEntryButton, StringResources.Lookup(21250), () => new ScanFragment());
        }
    }

    // One entry per list loader that no screen opens; each is named by its request's command.
    private void AddListEntries()
    {
        if (this.view.FindViewById<Button>(Resource.Id.itemListEntry) == null)
        {
            return;
        }
        this.AddListEntry(Resource.Id.itemListEntry, StringResources.Lookup(52301), act =>
        {
            List<CustomerRecord> rows = new List<CustomerRecord>();
            return new ItemListLoader().LoadItems(ref rows) ? new OrderDetailAdapter(act, rows) : null;
        });
        this.AddListEntry(Resource.Id.recordListEntry, StringResources.Lookup(7663), act =>
        {
            List<DetailRow2> rows = new List<DetailRow2>();
            return new RecordListLoader().LoadRecords(ref rows) ? new DetailListAdapter(act, rows) : null;
        });
        this.AddListEntry(Resource.Id.waybillListEntry, StringResources.Lookup(53879), act =>
        {
            List<DetailRow2> rows = new List<DetailRow2>();
            return new ExtendedRecordListLoader().LoadRecords(ref rows) ? new DetailListAdapter(act, rows) : null;
        });
        this.AddListEntry(Resource.Id.recordItemsEntry, StringResources.Lookup(6865), act =>
        {
            ItemListLoader2 loader = new ItemListLoader2();
            return loader.LoadItems((short)AppState.RecordId) ? new SectionAdapter(act, loader.Items) : null;
        });
        this.AddListEntry(Resource.Id.codeItemsEntry, StringResources.Lookup(62792), act =>
        {
            ItemListLoader3 loader = new ItemListLoader3();
            return loader.Load(AppState.RecordId) ? new TwoLineAdapter(act, loader.Items.Select(i => new TwoLineItem { Text = i.Label, Detail = i.Position.ToString() }).ToList()) : null;
        });
        // A task row shows its text cut short; the whole text opens in a message.
        ItemLoader tasks = new ItemLoader();
        this.AddListEntry(Resource.Id.taskListEntry, StringResources.Lookup(1739), act => tasks.Load() ? new OptionalLabelListAdapter(act, tasks.Items) : null,
            (act, position) => new MessageDialog(act, tasks.Items[position].Code, tasks.Items[position].Note).Show(act.FragmentManager, "task"));
        MessageLoader messages = new MessageLoader();
        this.AddListEntry(Resource.Id.messageListEntry, StringResources.Lookup(2980), act => messages.Load() ? new InvoiceLineAdapter(act, messages.Messages) : null,
            (act, position) => new MessageDialogFragment(act, messages.Messages[position].Id, messages.Messages[position].Origin, messages.Messages[position].Detail, false).Show(act.FragmentManager, "message"));
        this.AddListEntry(Resource.Id.documentListEntry, StringResources.Lookup(7542), act =>
        {
            DocumentLoader loader = new DocumentLoader();
            return loader.Load() ? new IconTextAdapter(act, loader.Files) : null;
        });
        this.AddListEntry(Resource.Id.fileListEntry, StringResources.Lookup(4396), act =>
        {
            FileListLoader loader = new FileListLoader();
            return loader.Load(AppState.RecordId) ? new IconTextAdapter(act, loader.Files) : null;
        });
        this.AddListEntry(Resource.Id.projectListEntry, StringResources.Lookup(5941), act =>
        {
            ProjectSync loader = new ProjectSync();
            return loader.Load(AppState.RecordId) ? new ItemListAdapter(act, loader.Projects.Select(p => new ItemRow
            {
                Title = p.Title, Code = p.Code, Description = p.Description, Status = p.Status, Operator = p.Owner, Location = p.Location,
                Reference = p.Reference, Category = p.Category, Notes = p.Notes, Quantity = p.ItemCount, IsCompleted = p.IsLocked
            }).ToList()) : null;
        });
        // Lists of what the app already holds: the job's records, and what login loaded; each is named
        // by the first label of its rows, or by the command that loaded it.
        this.AddListEntry(Resource.Id.jobScheduleEntry, StringResources.Lookup(27757), act => new RecordAdapter(act, new ObservableCollection<ScheduleRecord>(AppState2.Records.Select(r => new ScheduleRecord
        {
            Code = r.Code, Label = r.CustomerName, Region = r.City, Owner = r.Contact, UltimaVendita = r.ScheduledAt, Attivo = !r.IsClosed
        }))));
        this.AddListEntry(Resource.Id.jobItemsEntry, StringResources.Lookup(28600), act => new ItemDetailListAdapter(act, AppState2.Records.Where(r => r.Items != null).SelectMany(r => r.Items).Select(i => new ItemDetailRow
        {
            Kind = StringResources.Lookup(28586), Description = i.Title, Reference = i.Reference, Article = i.Code, Note = i.Comment ?? "", Quantity = i.Number1
        }).ToList()));
        // Each record as a header, with its items under it.
        this.AddListEntry(Resource.Id.jobRecordsEntry, StringResources.Lookup(26894), act => new MultiViewListAdapter(act, AppState2.Records.SelectMany(r => new[] { new InvoiceDetails
        {
            Kind = StringResources.Lookup(26804), Description = r.Title, Street = r.Street, PostalCode = r.PostalCode, City = r.City, Province = r.Province, Customer = r.CustomerName
        } }.Concat((r.Items ?? new List<AppState2.Item>()).Select(i => new InvoiceDetails
        {
            VatNumber = i.Title, FiscalCode = i.Code, PaymentTerms = i.Reference, Memo = i.Comment, Data = i.Date, TotalQuantity = i.Number1
        }))).ToList()));
        this.AddListEntry(Resource.Id.contactListEntry, StringResources.Lookup(27836), act => new MixedRowAdapter(act, FeatureFlags.ContactRecords.Select(c => new ContactRecord
        {
            Reference = c.FullName, Phone = c.PhoneNumber, Email = c.Email, Mode = c.IsPrimary ? ContactRecord.ServiceMode.Premium : ContactRecord.ServiceMode.Basic
        }).ToList()));
        this.AddListEntry(Resource.Id.contactStatusEntry, StringResources.Lookup(49557), act => new StatusRowAdapter(act, new ObservableCollection<TextBlock>(
            FeatureFlags.ContactRecords.Select(c => new TextBlock { Subtitle = c.FullName, Summary = c.PhoneNumber, IsEnabled = c.IsPrimary, Footer = "" }))));
        this.AddListEntry(Resource.Id.codeListEntry, StringResources.Lookup(50406), act => new SelectableAdapter(act, new ObservableCollection<LoginRequest>(
            FeatureFlags.ItemRecords.Select(i => new LoginRequest { UserName = i.Title, Password = i.Subtitle }))));
        this.AddListEntry(Resource.Id.linkListEntry, StringResources.Lookup(50266), act => new TwoLineListAdapter(act, FeatureFlags.LinkRecords.Select(l => new LabelPair { First = l.Name, Second = l.Address }).ToList()));
        this.AddListEntry(Resource.Id.countListEntry, StringResources.Lookup(56353), act => new HeaderTextAdapter(act, FeatureFlags.CountedRecords.Select(c => new LabelPair { First = c.Label, Second = c.Detail }).ToList()));
        // The settings are the flags the server's settings answer sets; the login lists are not among them.
        this.AddListEntry(Resource.Id.settingListEntry, "IMPOSTAZIONI", act => new PairAdapter(act, typeof(FeatureFlags).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string)).Select(p => new SettingEntry { Key = p.Name, Value = Convert.ToString(p.GetValue(null)) }).ToList()));
        this.Entry(Resource.Id.reportEntry, StringResources.Lookup(3319), () => new InputDialogFragment(this.activity).Show(this.FragmentManager, "report"));
    }

    private void AddListEntry(int id, string title, ListPageFragment.LoadHandler load, ListPageFragment.RowHandler rowClicked = null)
    {
        this.Entry(id, title, () => FragmentNavigator.Push(new ListPageFragment(title, load) { RowClicked = rowClicked }));
    }

    // The last value each chooser handed back: shown under the entries, and preselected when it opens again.
    private int amountChoice;
    private int numberChoice;
    private string textChoice = "";

    private void AddScreenEntries()
    {
        if (this.view.FindViewById<Button>(Resource.Id.scanEntryEntry) == null)
        {
            return;
        }
        this.AddScreenEntry(Resource.Id.scanListEntry, StringResources.Lookup(16739), () => new ScanListFragment());
        this.AddScreenEntry(Resource.Id.scanEntryEntry, StringResources.Lookup(17982),
            () => new ScanEntryFragment2(AppState.UserId, AppState.UserName, AppState.UserName, DateTime.Now) { Callback = (id, text, time, count) => this.ShowScreenResult(count.ToString()) });
        this.AddScreenEntry(Resource.Id.amountSelectionEntry, "Newsalesman1",
            () => new AmountSelectionFragment(this.amountChoice) { OnAmountSelected = value => this.ShowScreenResult((this.amountChoice = value).ToString()) });
        this.AddScreenEntry(Resource.Id.numberChoiceEntry, StringResources.Lookup(26288),
            () => new NumberChoiceFragment(this.numberChoice) { SelectionChanged = value => this.ShowScreenResult((this.numberChoice = value).ToString()) });
        this.AddScreenEntry(Resource.Id.textChoiceEntry, StringResources.Lookup(26337),
            () => new TextChoiceFragment(this.textChoice) { SelectionChanged = value => this.ShowScreenResult(this.textChoice = value) });
    }

    private void AddScreenEntry(int id, string key, Func<Android.App.Fragment> screen)
    {
        this.Entry(id, key, () => FragmentNavigator.Push(screen()));
    }

    private void ShowScreenResult(string text)
    {
        this.view.FindViewById<TextView>(Resource.Id.screenResult).Text = text;
    }

    private void AddServiceEntries()
    {
        // Named by the command of the first values that the page fetches.
        this.AddScreenEntry(Resource.Id.servicesButton, StringResources.Lookup(163), () => new ServicesFragment());
        TextView message = this.view.FindViewById<TextView>(Resource.Id.serverMessage);
        ThreadPool.QueueUserWorkItem(o =>
        {
            ServerMessageFetcher fetcher = new ServerMessageFetcher();
            if (fetcher.FetchMessage())
            {
                this.activity.RunOnUiThread(() => message.Text = fetcher.Message);
            }
        });
    }

    [Obsolete]
    private void AddWizardEntries()
    {
        View first = this.view.FindViewById(Resource.Id.wizardFlowEntry);
        if (first == null)
        {
            return;
        }
        this.Entry(Resource.Id.wizardFlowEntry, StringResources.Lookup(41205), () => new WizardFlow().Initialize(RecordId(), ItemId()));
        this.Entry(Resource.Id.selectionPanelEntry, StringResources.Lookup(43812), () => new SelneRex.SelectionPanel().BeginReview(RecordId(), ItemId()));
        this.Entry(Resource.Id.selectionPanelDefaultsEntry, StringResources.Lookup(41065), () => new SelneRex.SelectionPanel().BeginApproval(RecordId(), ItemId()));
        this.Entry(Resource.Id.attachmentPickerEntry, StringResources.Lookup(53707), () => new AttachmentPicker().BuildSteps());
        this.Entry(Resource.Id.itemPickerEntry, StringResources.Lookup(54074), () => new ItemPicker().BuildSteps());
        this.Entry(Resource.Id.textPickerEntry, StringResources.Lookup(44098), () => new TextPicker().BuildSteps());
        this.Entry(Resource.Id.fieldCreateEntry, StringResources.Lookup(54784), () => new FieldEditor().BeginCreate(RecordId(), ItemId()));
        this.Entry(Resource.Id.fieldUpdateEntry, StringResources.Lookup(54200), () => new FieldEditor().BeginUpdate(RecordId(), ItemId()));
        this.Entry(Resource.Id.fieldDeleteEntry, StringResources.Lookup(54126), () => new FieldEditor().BeginDelete(RecordId(), ItemId()));
        this.Entry(Resource.Id.choiceEditorEntry, StringResources.Lookup(53391), () => new ChoiceEditor().BuildSteps());
        // The stand-alone signature is queued as an image named after the signer.
        this.AddScreenEntry(Resource.Id.signatureEntry, StringResources.Lookup(2034), () => new SignatureFragment("", "", new System.Drawing.PointF[0])
        {
            SignatureConfirmed = (name, points, image) => new ImageUploader().Upload(this.activity, image, name)
        });
    }

    // An entry shows its key's text and runs its start when tapped. Each wizard's entry shows the
    // title of its first page; the signature's, the command it queues.
    private void Entry(int id, string key, Action start)
    {
        ViewHelper.SetButtonText(this.view, id, key);
        this.view.FindViewById(id).Click += (sender, e) => start();
    }

    /// <summary>
    /// The wizards work on the first item of the operator's current job.
    /// </summary>
    private static short RecordId()
    {
        return AppState2.GetFirstRecord().Id;
    }

    private static short ItemId()
    {
        AppState2.Record record = AppState2.GetFirstRecord();
        return record.Items != null && record.Items.Count > 0 ? record.Items[0].Id : (short)0;
    }
}
