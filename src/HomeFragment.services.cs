using System.Threading;
using Android.Widget;

partial class HomeFragment
{
    partial void AddServiceEntries()
    {
        this.view.FindViewById<Button>(Resource.Id.servicesButton).Click += (sender, e) => FragmentNavigator.Push(new ServicesFragment());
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
}
