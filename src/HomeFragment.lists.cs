using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;

partial class HomeFragment
{
    // One entry per list loader that no screen opens; each is named by its request's command.
    partial void AddListEntries()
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
        ViewHelper.SetButtonText(this.view, Resource.Id.reportEntry, StringResources.Lookup(3319));
        this.view.FindViewById<Button>(Resource.Id.reportEntry).Click += (sender, e) => new InputDialogFragment(this.activity).Show(this.FragmentManager, "report");
    }

    private void AddListEntry(int id, string title, ListPageFragment.LoadHandler load, ListPageFragment.RowHandler rowClicked = null)
    {
        ViewHelper.SetButtonText(this.view, id, title);
        this.view.FindViewById<Button>(id).Click += (sender, e) => FragmentNavigator.Push(new ListPageFragment(title, load) { RowClicked = rowClicked });
    }
}
