/// <summary>
/// Shows a two-choice dialog and passes the user's choice to a callback. ShowConfirm routes the
/// dialog's first choice to OnPositive and its second to OnNegative. Each of these reads its public
/// callback field when the choice is made, so a callback assigned after ShowConfirm still runs.
/// </summary>
internal class ConfirmDialogLauncher
{

    public delegate void PositiveHandler();

    public delegate void NegativeHandler();

    public ConfirmDialogLauncher.PositiveHandler PositiveCallback;

    public ConfirmDialogLauncher.NegativeHandler NegativeCallback;

    public void ShowConfirm(Android.App.Activity activity, string message)
    {
        TwoChoiceDialog.FirstChoiceHandler first = new TwoChoiceDialog.FirstChoiceHandler(this.OnPositive);
        TwoChoiceDialog.SecondChoiceHandler second = new TwoChoiceDialog.SecondChoiceHandler(this.OnNegative);
        new TwoChoiceDialog(activity, message) { FirstChosen = first, SecondChosen = second }.Show(activity.FragmentManager, StringResources.Lookup(43991));
    }

    private void OnPositive()
    {
        // If no callback is assigned, the choice is silently ignored rather than throwing.
        if (this.PositiveCallback != null)
        {
            this.PositiveCallback();
        }
    }

    private void OnNegative()
    {
        if (this.NegativeCallback != null)
        {
            this.NegativeCallback();
        }
    }

    private void OnPositiveClick(object sender, Android.Content.DialogClickEventArgs e)
    {
        if (this.PositiveCallback != null)
        {
            this.PositiveCallback();
        }
    }

    private void OnNegativeClick(object sender, Android.Content.DialogClickEventArgs e)
    {
        if (this.NegativeCallback != null)
        {
            this.NegativeCallback();
        }
    }
}
