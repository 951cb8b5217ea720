using Android.Views;
using Android.Widget;

/// <summary>
/// The hub's summary page: the job's items with their status (the ones still to do highlighted,
/// as the hub counts them), and the job's amount, which the user splits into its three kinds.
/// </summary>
class SummaryPageFragment : HubPageFragment
{
    private decimal firstAmount, secondAmount, thirdAmount;

    public SummaryPageFragment() : base(44952)
    {
    }

    protected override void Show()
    {
        Button amountButton = this.view.FindViewById<Button>(Resource.Id.amountButton);
        amountButton.Visibility = ViewStates.Visible;
        ViewHelper.SetButtonText(this.view, Resource.Id.amountButton, StringResources.Lookup(23617));
        amountButton.Click += this.OnAmountClick;
        this.ShowAmounts();
    }

    private void OnAmountClick(object sender, System.EventArgs e)
    {
        AppState2.Record record = AppState2.GetFirstRecord();
        FragmentNavigator.Push(new AmountFragment2(record.Code, record.Amount, decimal.Zero, true, true, true, this.firstAmount, this.secondAmount, this.thirdAmount)
        {
            Callback = (first, second, third) =>
            {
                this.firstAmount = first;
                this.secondAmount = second;
                this.thirdAmount = third;
                this.ShowAmounts();
            }
        });
    }

    private void ShowAmounts()
    {
        AppState2.Record record = AppState2.GetFirstRecord();
        DetailsBuilder builder = new DetailsBuilder();
        foreach (AppState2.Item item in record.Items)
        {
            builder.AddRow(item.Title, item.Status, item.Check == AppState2.CheckState.Unchecked && item.Status == StringResources.Lookup(34589));
        }
        builder.AddSeparator();
        builder.AddRow(ViewHelper.Translate(StringResources.Lookup(50897)), record.Amount, 2, false);
        builder.AddRow(ViewHelper.Translate(StringResources.Lookup(23650)), this.firstAmount, 2, false);
        builder.AddRow(ViewHelper.Translate(StringResources.Lookup(23565)), this.secondAmount, 2, false);
        builder.AddRow(ViewHelper.Translate(StringResources.Lookup(23716)), this.thirdAmount, 2, false);
        this.ShowRows(builder);
    }
}
