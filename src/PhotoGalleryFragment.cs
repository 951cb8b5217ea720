/*
 * Lets the user step through the entries of the first record and attach photos to each one, either
 * from a camera app started for a result or by watching a public Pictures folder that an external
 * camera writes to. OnCreateView flattens the record into items, and ShowItem displays the entry
 * at currentIndex. Each photo added here is stamped with that entry's four key values, and
 * RefreshPhotos filters photos by those values into photoEntries for the list. Camera results
 * reach OnActivityResult through photoUri, which OnTakePhotoClick sets. Folder watching runs a 2 s
 * timer on pool threads and posts new photos back to the UI thread.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.Views;
using Android.OS;
using Android.Widget;
using Android.Preferences;
using Android.Graphics;
using Android.Provider;

using AndroidX.Core.Content;

using Java.IO;

using SelneRex.Classi;

[Obsolete]
class PhotoGalleryFragment : Android.App.Fragment
{
    /// <summary>
    /// Receives the full photos list on save. It must be assigned before the save button is
    /// pressed, because OnSaveClick invokes it without a null check.
    /// </summary>
    public SaveCallback SaveCallback_Instance;
    private MainActivity mainActivity;
    private View rootView;
    /// <summary>
    /// Rows for the current entry only, rebuilt by RefreshPhotos. Their order matches the ListView
    /// positions, so e.Position in OnPhotoItemClick indexes this list directly.
    /// </summary>
    private List<PhotoEntry> photoEntries = new List<PhotoEntry>();
    /// <summary>
    /// Photos for every entry. This is the list handed to the save callback. Entries are matched
    /// back to an item by Id, Title, Kind and Taken, and they are told apart by Description.
    /// </summary>
    private List<ChecklistFragment2.PhotoEntry> photos = new List<ChecklistFragment2.PhotoEntry>();
    /// <summary>
    /// Snapshot of the file paths in the watched folder. It also serves as the lock object for
    /// timer ticks.
    /// </summary>
    private List<string> knownFiles = new List<string>();
    private System.Timers.Timer watchTimer;
    /// <summary>
    /// Index into items of the entry being shown. It starts at 0, and the previous and next
    /// handlers wrap it around.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Set in OnTakePhotoClick before the camera starts, and read back in OnActivityResult to load
    /// the captured image.
    /// </summary>
    private Android.Net.Uri photoUri;
    private Java.IO.File pictureDir;
    private List<ItemInfo> items = new List<ItemInfo>();

    /// <summary>
    /// Copies the caller's entries one by one, so adding or removing photos here does not change
    /// the caller's list.
    /// </summary>
    public PhotoGalleryFragment(List<ChecklistFragment2.PhotoEntry> photos)
    {
        foreach (ChecklistFragment2.PhotoEntry photo in photos)
        {
            this.photos.Add(photo);
        }
    }

    [Obsolete]
    public override void OnCreate(Android.OS.Bundle savedInstanceState)
    {
        // Replaces the process-wide StrictMode VM policy with one that has no detections enabled.
        // This affects the whole app, not only this fragment.
        Android.OS.StrictMode.SetVmPolicy(new Android.OS.StrictMode.VmPolicy.Builder().Build());

        base.OnCreate(savedInstanceState);

        // Stored for permission checks, toasts, RunOnUiThread and the list adapter. Those calls
        // all come after OnCreate.
        mainActivity = (MainActivity)Activity;
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        rootView = inflater.Inflate(Resource.Layout.fragment_photo_gallery, container, false);

        Button btnBack = rootView.FindViewById<Button>(Resource.Id.exitButton);
        Button btnTakePhoto = rootView.FindViewById<Button>(Resource.Id.btnTakePhoto);
        Button btnSave = rootView.FindViewById<Button>(Resource.Id.confirmButton);
        Button btnExternalCamera = rootView.FindViewById<Button>(Resource.Id.btnExternalCamera);
        ImageButton btnPrevious = rootView.FindViewById<ImageButton>(Resource.Id.btnPrevious);
        ImageButton btnNext = rootView.FindViewById<ImageButton>(Resource.Id.btnNext);
        Button btnStopWatch = rootView.FindViewById<Button>(Resource.Id.btnStopWatch);
        ListView listView = rootView.FindViewById<ListView>(Resource.Id.listView);

        btnBack.Click += OnBackClick;
        btnExternalCamera.Click += OnExternalCameraClick;
        btnSave.Click += OnSaveClick;
        btnPrevious.Click += OnPreviousClick;
        btnNext.Click += OnNextClick;
        btnTakePhoto.Click += OnTakePhotoClick;
        btnStopWatch.Click += OnStopWatchClick;
        listView.ItemClick += OnPhotoItemClick;

        btnStopWatch.Enabled = false;

        if (!FeatureFlags.IsTransferring)
            btnExternalCamera.Enabled = false;

        // Runs after the inflate, because ApplyTexts looks up views in rootView.
        ApplyTexts();

        items.Clear();

        // With IsPinned set, each record item adds one summary entry whose Label, Caption and Note
        // stay null. With IsReversed set, each item adds one entry per detail. With both set, an
        // item with 2 details yields 3 entries: the summary first, then its details.
        foreach (AppState2.Item item in AppState2.GetFirstRecord().Items)
        {
            if (FeatureFlags.IsPinned)
            {
                ItemInfo itemInfo = new ItemInfo();

                itemInfo.Key = item.Key;
                itemInfo.Title = item.Title;
                itemInfo.Subtitle = item.Info2;
                itemInfo.Kind = item.Id;

                items.Add(itemInfo);
            }

            if (FeatureFlags.IsReversed)
            {
                // For items of this type code, the details come from the item returned by
                // FindItemByKey, and the item is skipped when that result has Kind 0. Other items
                // use their own Details.
                if (item.TypeCode == StringResources.Lookup(18427))
                {
                    AppState2.Item found = AppState2.FindItemByKey(item.Key);

                    if (found.Kind == 0)
                        continue;

                    foreach (AppState2.Detail detail in found.Details)
                    {
                        ItemInfo detailInfo;

                        detailInfo.Key = item.Key;
                        detailInfo.Title = item.Title;
                        detailInfo.Subtitle = item.Info2;
                        detailInfo.Kind = item.Id;
                        detailInfo.Label = detail.Code;
                        detailInfo.Caption = detail.SubCode;
                        detailInfo.Note = detail.Comment;
                        detailInfo.Taken = detail.Date;

                        items.Add(detailInfo);
                    }
                }
                else
                {
                    foreach (AppState2.Detail detail in item.Details)
                    {
                        ItemInfo detailInfo;

                        detailInfo.Key = item.Key;
                        detailInfo.Title = item.Title;
                        detailInfo.Subtitle = item.Info2;
                        detailInfo.Kind = item.Id;
                        detailInfo.Label = detail.Code;
                        detailInfo.Caption = detail.SubCode;
                        detailInfo.Note = detail.Comment;
                        detailInfo.Taken = detail.Date;

                        items.Add(detailInfo);
                    }
                }
            }
        }

        // Needs rootView and items to be ready. currentIndex is still 0 here, so the first entry
        // is shown.
        ShowItem();

        return rootView;
    }

    [Obsolete]
    public override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);

        // The request code is not checked, so any result that is not cancelled is treated as a
        // photo taken for photoUri.
        if (resultCode == Android.App.Result.Canceled)
            return;

        // A result that cannot be decoded as a bitmap is dropped, so no entry points at a missing
        // or empty file. With no item to tie it to, the photo is dropped too.
        if (SelneRex.Classi.BitmapHelpers.GetBitmap(photoUri) == null || items.Count == 0)
            return;

        // The photo is tied to the entry shown at the time of the result, through the same four
        // fields that RefreshPhotos compares.
        ChecklistFragment2.PhotoEntry entry = new ChecklistFragment2.PhotoEntry();

        entry.Label = StringResources.Lookup(16900);
        entry.Taken = items[currentIndex].Taken;
        entry.Location = photoUri;

        // The new GUID becomes the row caption in the list, and OnPhotoItemClick uses it to find
        // the photo to remove.
        Guid id = Guid.NewGuid();

        entry.Description = id.ToString();

        entry.Kind = items[currentIndex].Note;

        entry.Thumbnail = SelneRex.Classi.BitmapHelpers.GetThumbnail(photoUri, 96, 96);

        entry.Id = items[currentIndex].Kind;

        entry.Title = items[currentIndex].Caption;

        photos.Add(entry);

        RefreshPhotos();
    }

    private void OnBackClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    private void OnTakePhotoClick(object sender, EventArgs e)
    {
        if (!Dialogs.CheckCameraPermission(mainActivity))
            return;

        // Photos go to the app-specific Pictures folder on external storage, which is created on
        // first use. Each file name is formatted with a new GUID, so every shot gets its own file.
        pictureDir = new Java.IO.File(Android.App.Application.Context.GetExternalFilesDir(null), Android.OS.Environment.DirectoryPictures);

        if (!pictureDir.Exists())
            pictureDir.Mkdirs();

        Java.IO.File photoFile = new Java.IO.File(pictureDir, string.Format(StringResources.Lookup(16941), Guid.NewGuid()));

        try
        {
            photoUri = FileProvider.GetUriForFile(Android.App.Application.Context, StringResources.Lookup(16957), photoFile);
        }
        catch (Java.Lang.IllegalArgumentException)
        {
        }

        if (!Dialogs.CheckStoragePermission(mainActivity))
            return;

        try
        {
            // Only an SDK above CameraMinSdk starts the camera. Otherwise a toast is shown, and no
            // photo is taken.
            if (Dialogs.GetSdkVersion() > Dialogs.CameraMinSdk)
            {
                LaunchCamera();
                return;
            }
            else
            {
                mainActivity.RunOnUiThread(new Action(ShowCameraUnavailable));

                System.GC.Collect();

                System.Threading.Thread.Sleep(1000);
            }
        }
        catch (Exception)
        {

        }
    }

    public void LaunchCamera()
    {
        Intent intent = new Intent(StringResources.Lookup(17103));

        intent.PutExtra(StringResources.Lookup(17138), photoUri);

        // Request code 22 starts the camera app. Its result returns through OnActivityResult.
        StartActivityForResult(intent, 22);
    }

    /// <summary>
    /// Starts the camera only for request code 110, and only when the first two grant results are
    /// both 0, the Android value for a granted permission.
    /// </summary>
    public void HandleCameraPermission(int requestCode, string[] permissions, int[] grantResults)
    {
        if (requestCode == 110)
        {
            if (grantResults.Length != 0)
                if (grantResults[0] == 0)
                    if (grantResults[1] == 0)
                        LaunchCamera();
        }
    }

    private void OnSaveClick(object sender, EventArgs e)
    {
        // Passes every photo, including those of entries not shown, then leaves the gallery.
        SaveCallback_Instance.Invoke(photos);

        FragmentNavigator.Pop();
    }

    private void OnExternalCameraClick(object sender, EventArgs e)
    {
        // The folder is created under the public Pictures directory. If it cannot be created, a
        // message is shown and nothing else happens.
        Java.IO.File watchDir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), StringResources.Lookup(17182));

        if (!watchDir.Exists())
            try
            {
                Directory.CreateDirectory(watchDir.Path);
            }
            catch
            {
                Dialogs.ShowMessage(mainActivity, ViewHelper.Translate(StringResources.Lookup(17194)));
                return;
            }

        bool watching = true;

        try
        {
            // Above ExternalCameraMinSdk, the app named by the lookup is started and watching
            // begins. If starting it throws, the method returns before any button or timer
            // changes.
            if (Dialogs.GetSdkVersion() > Dialogs.ExternalCameraMinSdk)
                StartActivity(Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(StringResources.Lookup(17236)));
            else
            {
                watching = false;

                mainActivity.RunOnUiThread(new Action(ShowExternalCameraUnavailable));

                System.GC.Collect();

                System.Threading.Thread.Sleep(1000);
            }
        }
        catch
        {
            return;
        }

        Button btnBack = rootView.FindViewById<Button>(Resource.Id.exitButton);
        Button btnTakePhoto = rootView.FindViewById<Button>(Resource.Id.btnTakePhoto);
        Button btnSave = rootView.FindViewById<Button>(Resource.Id.confirmButton);
        Button btnExternalCamera = rootView.FindViewById<Button>(Resource.Id.btnExternalCamera);
        ImageButton btnPrevious = rootView.FindViewById<ImageButton>(Resource.Id.btnPrevious);
        ImageButton btnNext = rootView.FindViewById<ImageButton>(Resource.Id.btnNext);
        Button btnStopWatch = rootView.FindViewById<Button>(Resource.Id.btnStopWatch);

        // While watching, every control except the stop button is disabled. This keeps
        // currentIndex fixed, since the timer thread reads it to tag each new file.
        if (watching)
        {
            btnBack.Enabled = false;
            btnTakePhoto.Enabled = false;
            btnSave.Enabled = false;
            btnExternalCamera.Enabled = false;
            btnPrevious.Enabled = false;
            btnNext.Enabled = false;
            btnStopWatch.Enabled = true;
        }

        if (watching == true)
        {
            knownFiles.Clear();

            // Snapshot of the files already present, taken before the timer starts, so existing
            // pictures are not imported as new photos. A folder that cannot be listed gives an
            // empty snapshot.
            Java.IO.File[] files = watchDir.ListFiles() ?? new Java.IO.File[0];

            for (int i = 0; i < files.Length; i++)
            {
                Java.IO.File file = files[i];

                if (file.IsFile)
                    knownFiles.Add(file.Path);
            }
        }

        if (watching == true)
            watchTimer = new System.Timers.Timer();

        if (watching == true)
        {
            // Ticks run one at a time, so a tick that outlasts the interval does not share the
            // snapshot with the next.
            watchTimer.Elapsed += (source, args) => { lock (knownFiles) { OnWatchTimerElapsed(source, args); } };
            // Each tick compares the folder against knownFiles. Stopping is only done through
            // OnStopWatchClick.
            watchTimer.Interval = 2000; //2000ms = 2s
            watchTimer.Enabled = true;
        }

        if (watching == true)
            watchTimer.Start();
    }

    /// <summary>
    /// Runs on a pool thread under the knownFiles lock. Example: with a snapshot of {a, b} and a
    /// listing of {b, c}, c is imported for the current entry and the snapshot becomes {b, c}.
    /// </summary>
    private void OnWatchTimerElapsed(object sender, ElapsedEventArgs e)
    {
        // The folder is rebuilt from its lookup on each tick. If it is missing, the tick does
        // nothing and the snapshot is kept.
        Java.IO.File watchDir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), StringResources.Lookup(23786));

        if (!watchDir.Exists())
            return;

        List<string> currentFiles = new List<string>();

        try
        {
            Java.IO.File[] files = watchDir.ListFiles();

            for (int i = 0; i < files.Length; i++)
            {
                Java.IO.File file = files[i];

                if (file.IsFile)
                    currentFiles.Add(file.Path);
            }
        }
        catch
        {
            return;
        }

        // Each file not in the last snapshot is new, also when another file was deleted in the
        // same 2 s tick.
        if (currentFiles.Count > 0)
        {
            foreach (string s in currentFiles)
            {
                if (!knownFiles.Contains(s))
                {
                    try
                    {
                        ChecklistFragment2.PhotoEntry photo = new ChecklistFragment2.PhotoEntry() { Id = items[currentIndex].Kind, Title = items[currentIndex].Caption, Kind = items[currentIndex].Note, Taken = items[currentIndex].Taken, Description = Guid.NewGuid().ToString(), Label = StringResources.Lookup(23798), FilePath = s, Thumbnail = SelneRex.Classi.BitmapHelpers.GetThumbnail(s, 96, 96) };

                        // The Elapsed handler runs on a thread-pool thread, so the photo is added
                        // and the list rebuilt through RunOnUiThread, where RefreshPhotos reads it.
                        mainActivity.RunOnUiThread(() => { photos.Add(photo); OnPhotosChanged(); });
                        knownFiles.Add(s);
                    }
                    catch
                    {
                        // On the first failing file the tick ends before the snapshot is replaced.
                        // The files just added are already in knownFiles; the failing file and the
                        // ones after it are seen again as new on the next tick.
                        return;
                    }
                }
            }
        }

        // Replacing the snapshot with the current listing drops deleted files. A file that is
        // deleted and later copied back under the same path is then imported again.
        knownFiles.Clear();

        foreach (string s in currentFiles)
            knownFiles.Add(s);
    }

    /// <summary>
    /// Stop prevents further ticks. A tick already running on a pool thread can still finish and
    /// post photos after this.
    /// </summary>
    private void OnStopWatchClick(object sender, System.EventArgs e)
    {
        Button btnBack = rootView.FindViewById<Button>(Resource.Id.exitButton);
        Button btnSave = rootView.FindViewById<Button>(Resource.Id.confirmButton);
        Button btnExternalCamera = rootView.FindViewById<Button>(Resource.Id.btnExternalCamera);
        Button btnTakePhoto = rootView.FindViewById<Button>(Resource.Id.btnTakePhoto);
        ImageButton btnPrevious = rootView.FindViewById<ImageButton>(Resource.Id.btnPrevious);
        ImageButton btnNext = rootView.FindViewById<ImageButton>(Resource.Id.btnNext);
        Button btnStopWatch = rootView.FindViewById<Button>(Resource.Id.btnStopWatch);

        if (watchTimer != null)
        {
            watchTimer.Stop();
            watchTimer = null;
        }

        // Restores the controls that were disabled in OnExternalCameraClick.
        btnBack.Enabled = true;
        btnSave.Enabled = true;
        btnExternalCamera.Enabled = true;
        btnTakePhoto.Enabled = true;
        btnPrevious.Enabled = true;
        btnNext.Enabled = true;
        btnStopWatch.Enabled = false;
    }

    private void OnPreviousClick(object sender, System.EventArgs e)
    {
        // Wraps around both ways. With 3 entries, pressing previous at 0 goes to 2, and pressing
        // next at 2 goes back to 0.
        if (this.currentIndex == 0)
            this.currentIndex = this.items.Count - 1;
        else
            this.currentIndex--;

        ShowItem();
    }

    private void OnNextClick(object sender, System.EventArgs e)
    {
        if (this.currentIndex == this.items.Count - 1)
            this.currentIndex = 0;
        else
            this.currentIndex++;

        ShowItem();
    }

    private void OnPhotoItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
    {
        if (photoEntries.Count == 0)
            return;

        // Removes the first photo of the current entry whose Description equals the clicked row's
        // caption. The break matters, because removing and then continuing the foreach would throw
        // for a modified list.
        foreach (ChecklistFragment2.PhotoEntry entry in photos)
        {
            if (entry.Id == items[currentIndex].Kind)
                if (entry.Title == items[currentIndex].Caption)
                    if (entry.Kind == items[currentIndex].Note)
                        if (entry.Taken == items[currentIndex].Taken)
                            if (entry.Description == photoEntries[e.Position].Caption)
                            {
                                photos.Remove(entry);

                                break;
                            }
        }

        RefreshPhotos();
    }

    private void ShowItem()
    {
        // Nothing is shown if items is empty, which happens when neither flag adds an item in
        // OnCreateView.
        if (items.Count == 0)
            return;

        ItemInfo item = items[currentIndex];

        TextView textView = rootView.FindViewById<TextView>(Resource.Id.infoText);

        // The text is rebuilt from scratch, with key, title and subtitle lines built from
        // translated labels and looked-up separators.
        textView.Text = "";

        textView.Text = textView.Text + ViewHelper.Translate(StringResources.Lookup(24466)) + StringResources.Lookup(24416) + item.Key + StringResources.Lookup(24423);
        textView.Text = textView.Text + ViewHelper.Translate(StringResources.Lookup(24478)) + StringResources.Lookup(24416) + item.Title + StringResources.Lookup(24423);
        textView.Text = textView.Text + ViewHelper.Translate(StringResources.Lookup(24401)) + StringResources.Lookup(24416) + item.Subtitle + StringResources.Lookup(24423);

        // If Caption has text, Label and Note are shown. Otherwise a translated placeholder is
        // shown in upper case, which is the case for summary entries, whose Caption is null.
        if (TextParser.HasText(item.Caption))
        {
            textView.Text = textView.Text + ViewHelper.Translate(StringResources.Lookup(24495)) + StringResources.Lookup(24416) + item.Label + StringResources.Lookup(21765) + item.Note;
        }
        else
        {
            textView.Text = textView.Text + ViewHelper.Translate(StringResources.Lookup(24495)) + StringResources.Lookup(24416) + ViewHelper.Translate(StringResources.Lookup(21791)).ToUpper();
        }

        // Refreshes the list each time the shown entry changes, so only that entry's photos are
        // listed.
        RefreshPhotos();
    }

    private void RefreshPhotos()
    {
        photoEntries.Clear();

        // A photo is listed only if its Id, Title, Kind and Taken equal the current entry's Kind,
        // Caption, Note and Taken. These are the same fields used when photos are added.
        foreach (ChecklistFragment2.PhotoEntry entry in photos)
        {
            if (entry.Id == items[currentIndex].Kind)
                if (entry.Title == items[currentIndex].Caption)
                    if (entry.Kind == items[currentIndex].Note)
                        if (entry.Taken == items[currentIndex].Taken)
                        {
                            photoEntries.Add(new PhotoEntry() { Caption = entry.Description, Photo = entry.Thumbnail });
                        }
        }

        // A new adapter is set on every call, so the list always shows the current contents of
        // photoEntries.
        rootView.FindViewById<ListView>(Resource.Id.listView).Adapter = new RemovableItemAdapter(mainActivity, photoEntries);
    }

    private void ApplyTexts()
    {
        ViewHelper.SetText(rootView, Resource.Id.loginText4, StringResources.Lookup(21961));

        ViewHelper.SetButtonText(rootView, Resource.Id.confirmButton, StringResources.Lookup(22066));
        ViewHelper.SetButtonText(rootView, Resource.Id.btnTakePhoto, StringResources.Lookup(22078));
    }

    private void ShowCameraUnavailable()
    {
        Toast.MakeText(mainActivity, ViewHelper.Translate(StringResources.Lookup(22084)), ToastLength.Long).Show();
    }

    private void ShowExternalCameraUnavailable()
    {
        Toast.MakeText(mainActivity, ViewHelper.Translate(StringResources.Lookup(22114)), ToastLength.Long).Show();
    }

    /// <summary>
    /// Called through RunOnUiThread from the timer tick, so the list is rebuilt on the UI thread.
    /// </summary>
    private void OnPhotosChanged()
    {
        RefreshPhotos();
    }

    /// <summary>
    /// Receives the gallery's full photos list when the user saves.
    /// </summary>
    public delegate void SaveCallback(List<ChecklistFragment2.PhotoEntry> photos);

    /// <summary>
    /// One displayable entry, either an item summary or one of its details. Kind, Caption, Note and
    /// Taken form the key that links photos to the entry.
    /// </summary>
    private struct ItemInfo
    {
        public string Key;
        public string Title;
        public string Subtitle;
        public short Kind;
        public string Label;
        public string Caption;
        public string Note;
        public DateTime Taken;
    }
}
