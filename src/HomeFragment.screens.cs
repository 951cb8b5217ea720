using System;
using Android.Views;
using Android.Widget;

partial class HomeFragment
{
    // The last value each chooser handed back: shown under the entries, and preselected when it opens again.
    private int amountChoice;
    private int numberChoice;
    private string textChoice = "";

    partial void AddScreenEntries()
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
        ViewHelper.SetButtonText(this.view, id, key);
        this.view.FindViewById<Button>(id).Click += (sender, e) => FragmentNavigator.Push(screen());
    }

    private void ShowScreenResult(string text)
    {
        this.view.FindViewById<TextView>(Resource.Id.screenResult).Text = text;
    }
}
