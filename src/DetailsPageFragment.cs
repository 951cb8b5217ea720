/// <summary>
/// The hub's details page: the job's items of the custom category (the ones the hub counts for
/// it), each with its details.
/// </summary>
class DetailsPageFragment : HubPageFragment
{
    public DetailsPageFragment() : base(53397)
    {
    }

    protected override void Show()
    {
        DetailsBuilder builder = new DetailsBuilder();
        foreach (AppState2.Item item in AppState2.GetFirstRecord().Items)
        {
            if (item.Category != AppState2.Category.Custom)
            {
                continue;
            }
            builder.AddRow(item.Title, item.Code, true);
            foreach (AppState2.Detail detail in item.Details)
            {
                builder.AddRow(detail.Code, detail.Comment, false);
            }
            builder.AddSeparator();
        }
        this.ShowRows(builder);
    }
}
