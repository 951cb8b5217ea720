using System;
using Android.Views;

partial class HomeFragment
{
    [Obsolete]
    partial void AddJobEntries()
    {
        View jobList = this.view.FindViewById(Resource.Id.jobListButton);
        if (jobList != null)
        {
            jobList.Click += (sender, e) => FragmentNavigator.Push(new PageListFragment());
            this.view.FindViewById(Resource.Id.jobHubButton).Click += (sender, e) => FragmentNavigator.Push(new ExtrasFragment());
            this.view.FindViewById(Resource.Id.scanEntryButton).Click += (sender, e) => FragmentNavigator.Push(new ScanFragment());
        }
    }
}
