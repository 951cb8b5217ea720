using System;
using System.Threading.Tasks;
using Android.Content;

namespace SelneRex.Classi
{
    internal static class InternalBrowser
    {
        /// <summary>
        /// Opens the link in the device's browser.
        /// </summary>
        public static Task OpenBrowser(Uri uri)
        {
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.ToString()));
            intent.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);
            return Task.CompletedTask;
        }
    }
}
