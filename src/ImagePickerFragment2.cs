/*
 * Builds a list of photos for one step of a multi-step flow and returns it through Callback when a
 * save button is pressed. Photos come from two sources. The camera is launched by an intent that
 * writes to a file-provider URI, and the result is read back in OnActivityResult. An external
 * gallery app is launched, and its output subfolder is polled by a timer until the user ends the
 * import. Both paths append Immagine entries with 96x96 thumbnails to mListaFoto and rebuild the
 * list view through RefreshListaFoto, whose row action removes entries by key. mNuoveImmagini
 * holds the last listing of the polled subfolder and is shared, under a lock, between the gallery
 * click and the timer ticks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AndroidX.Core.Content;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using SelneRex.Classi;
using SelneRex.Static;
using SelneRex.Structs;
using System.Timers;

[Obsolete]

class ImagePickerFragment2 : Fragment
{
    /// <summary>
    /// The flag is true when the save-and-add button closed the fragment and false for plain save;
    /// the list passed is the mListaFoto field itself.
    /// </summary>
    public delegate void SelectionCallback(bool btnSalva_Altro, List<Immagine> mListaFoto);
    /// <summary>
    /// Both save handlers invoke this without a null check, so it must be assigned before either
    /// save button can be pressed.
    /// </summary>
    public SelectionCallback Callback;

    private string sAdditionalMessage;
    /// <summary>
    /// Holds the help text (the constructor's sHelpText) shown in lblHelp; the constructor
    /// parameter with the same name only picks the ending of sAdditionalMessage.
    /// </summary>
    private string sTitolo;

    /// <summary>
    /// The constructor copies the caller's entries into this new list, so adding or removing photos
    /// here leaves the caller's list unchanged.
    /// </summary>
    private List<Immagine> mListaFoto;

    private MainActivity mTheActivity;
    
    private View mTheMainView;

    /// <summary>
    /// Set on each camera click and read in OnActivityResult, so a camera result is always matched
    /// to the URI of the most recent click.
    /// </summary>
    private Android.Net.Uri mUriInternalCameraOutput;
    private Java.IO.File m_mediaStorageDir;
    /// <summary>
    /// Non-null only while a gallery import is polling; btnStopImportClick stops it and sets it
    /// back to null.
    /// </summary>
    private System.Timers.Timer thTimerPreview;
    private List<string> mNuoveImmagini;
    
    /// <summary>
    /// When true, plain save is refused while no photo has been chosen.
    /// </summary>
    private bool m_bFromFiltro;
    /// <summary>
    /// Step 1 hides the save-and-add button; later steps show it and disable it during an import.
    /// </summary>
    private int m_stepNumber;
    private int m_stepCount;

    /// <summary>
    /// The gallery button stays enabled only when this and FeatureFlags.IsTransferring are both
    /// true.
    /// </summary>
    private bool on_edit_photo;

    /// <summary>
    /// The top message is sMessage, then MessagesKeys.helpEditing, then either sTitolo or a
    /// localized default. For example, sTitolo "Front" yields sMessage + helpEditing + "Front",
    /// while a blank or whitespace sTitolo uses the default text. ListaFotoEditing must not be
    /// null, because the foreach would throw.
    /// </summary>
    public ImagePickerFragment2(string sMessage, string sTitolo, string sHelpText, int stepNumber, int stepCount, bool fromFiltro, List<Immagine> ListaFotoEditing, bool pOn_edit_photo)
    {
        sAdditionalMessage = string.Empty;
        this.sTitolo = string.Empty;

        mListaFoto = new List<Immagine>();
        mNuoveImmagini = new List<string>();

        this.m_bFromFiltro = fromFiltro;
        this.on_edit_photo = pOn_edit_photo;
        
        if(!string.IsNullOrWhiteSpace(sTitolo))
        { 
            sAdditionalMessage = sMessage + MessagesKeys.helpEditing + sTitolo;
        }
        else
        { 
            sAdditionalMessage = sMessage + MessagesKeys.helpEditing + 
                ViewHelper.GetTestoByKey(MessagesKeys.registrazione_intervento_default_photo_string);
        }

        this.m_stepNumber = stepNumber;
        this.m_stepCount = stepCount;
        this.sTitolo = sHelpText;

        foreach(Immagine FotoItem in ListaFotoEditing)
        {
            this.mListaFoto.Add(FotoItem);
        }
    }

    public override void OnCreate(Bundle savedInstanceState) 
    { 
        // A builder with no detections enabled produces an empty VM policy, and installing it
        // replaces any VM policy already set for the whole process.
        StrictMode.VmPolicy m_policy = new StrictMode.VmPolicy.Builder().Build();
        StrictMode.SetVmPolicy(m_policy);

        base.OnCreate(savedInstanceState);

        // The cast throws if the hosting activity is not a MainActivity; every later handler
        // relies on this field.
        mTheActivity = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState) 
    { 
        base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater thoInflater, ViewGroup thoViewGroup, Bundle bund)
    { 
        Button btnAdd = null;
        Button btnDelete = null;
        Button btnBack = null;
        Button btnSalva = null;
        Button btnPhoto = null;
        Button Btnsalvaaltro = null;
        
        mTheMainView = thoInflater.Inflate(Resource.Layout.aggiungi_info, thoViewGroup, false);

        btnAdd = mTheMainView.FindViewById<Button>(Resource.Id.btnAdd);
        btnDelete = mTheMainView.FindViewById<Button>(Resource.Id.btnDelete);
        btnBack = mTheMainView.FindViewById<Button>(Resource.Id.btnBack);
        btnSalva = mTheMainView.FindViewById<Button>(Resource.Id.btnSalva);
        btnPhoto = mTheMainView.FindViewById<Button>(Resource.Id.btngalleria);
        Btnsalvaaltro = mTheMainView.FindViewById<Button>(Resource.Id.btnsalvaaltro);

        btnBack.Click += backButtonClick;
        btnAdd.Click += btnCameraButtonClick;
        btnPhoto.Click += btnGalleryButtonClick;
        btnSalva.Click += btnSalvaCliccata;
        btnDelete.Click += btnStopImportClick;
        Btnsalvaaltro.Click += Btnsalvaaltro_Click;
        btnDelete.Visibility = ViewStates.Gone;

        // Enabling needs both conditions, so either flag being false leaves the gallery button
        // disabled.
        if (!FeatureFlags.IsTransferring || !on_edit_photo) btnPhoto.Enabled = false;
        if (m_stepNumber == 1) Btnsalvaaltro.Visibility = ViewStates.Gone;

        // This runs on the UI thread, so the RunOnUiThread inside RefreshListaFoto assigns the
        // adapter immediately and the list shows any photos passed in for editing.
        this.RefreshListaFoto();

        mTheMainView.FindViewById<TextView>(Resource.Id.lblMessaggio).Text = sAdditionalMessage;
        mTheMainView.FindViewById<TextView>(Resource.Id.lblHelp).Text = sTitolo;

        ButtonLayoutHelper.ShowNthImage(mTheMainView, m_stepNumber, m_stepCount);

        this.AggiornaTestiPulsanti();

        return mTheMainView;
    }
    
    /// <summary>
    /// The request code is not checked, so any result other than Canceled is taken as a camera
    /// photo stored at mUriInternalCameraOutput. When GetBitmap returns null, no photo is added.
    /// The full bitmap is used only to derive the 96x96 thumbnail, while the entry keeps the URI.
    /// </summary>
    public override void OnActivityResult(int intLocalReqCode, Result resBool, Intent intIntent)
    {
        base.OnActivityResult(intLocalReqCode, resBool, intIntent);

        if (resBool == Result.Canceled) return;
        
        Bitmap bmpImageBitmap = BitmapHelpers.GetBitmap(mUriInternalCameraOutput);
        
        if (bmpImageBitmap == null) return;

        mListaFoto.Add(new Immagine()
        {
            Key = Guid.NewGuid().ToString(),
            FileReferenceType = Immagine.FileRef.ByUri,
            FileUri = mUriInternalCameraOutput,
            BmpThumbNail = BitmapHelpers.GetThumbnail(mUriInternalCameraOutput, bmpImageBitmap, 96, 96)
        });
        
        this.RefreshListaFoto();
    }

    #region "Btn Event handler(s)"

    private void backButtonClick(object sender, EventArgs events)
    {
        FragmentNavigator.Pop();
    }

    /// <summary>
    /// File names take the form "photo_" followed by a GUID with its dashes removed and
    /// upper-cased, which is 32 hex characters, plus ".jpg". The file goes in the Pictures folder
    /// inside the app's external files directory.
    /// </summary>
    private void btnCameraButtonClick(object sender, EventArgs events)
    {
        if (Dialogs.PermessiConcessi(this.mTheActivity) == false) return;
        
        m_mediaStorageDir = new Java.IO.File(Application.Context.GetExternalFilesDir(null), Android.OS.Environment.DirectoryPictures);

        if (!m_mediaStorageDir.Exists()) m_mediaStorageDir.Mkdirs();

        Java.IO.File photo = new Java.IO.File(m_mediaStorageDir, "photo_" + Guid.NewGuid().ToString().Replace("-", "").ToUpper() + ".jpg");

        try
        {
            // The authority string must match a FileProvider declared by the app, or GetUriForFile
            // throws IllegalArgumentException.
            mUriInternalCameraOutput = FileProvider.GetUriForFile(Application.Context, "selnerex.camera.android.selnerex.fileprovider", photo);
        }

        catch (Java.Lang.IllegalArgumentException)
        {
        }

        // The storage check runs only after the file name and URI are prepared; when it fails, the
        // camera is not launched.
        if (!Dialogs.RemainingStorageForCameraPicture(mTheActivity)) return;

        try
        {
            // The camera opens only when the SDK version is above Dialogs.CameraMinSdk. Otherwise
            // a warning toast is shown and the thread blocks for one second.
            if (Dialogs.GetSdkVersion() > Dialogs.CameraMinSdk)
            {
                this.LaunchCamera();
                return;
            }

            else
            {
                mTheActivity.RunOnUiThread(ShowCameraHiddenWarnMessage);

                System.GC.Collect();
                Thread.Sleep(1000);
            }
        }
        catch (Exception) 
        {
            
        }
    }

    /// <summary>
    /// Request code 22 routes the result to OnActivityResult. mUriInternalCameraOutput must already
    /// be set, because the camera writes to whatever URI the last camera click produced.
    /// </summary>
    public void LaunchCamera()
    {
        Intent iIntent = new Intent("android.media.action.IMAGE_CAPTURE");

        iIntent.PutExtra(MediaStore.ExtraOutput, mUriInternalCameraOutput);

        this.StartActivityForResult(iIntent, 22);
    }

    /// <summary>
    /// The camera is launched only for request 110 when the first two grant results both equal 0,
    /// which is Android's PERMISSION_GRANTED value.
    /// </summary>
    public void OnPermissionsResult(int requestCode, string[] permissions, int[] grantResults)
    {
        if (requestCode != 110) return;
        if (grantResults.Length <= 0) return;
        if (grantResults[0] != 0) return;
        if (grantResults[1] != 0) return;

        LaunchCamera();
    }

    /// <summary>
    /// The app's folder under the public Pictures directory is created first. If creation fails, a
    /// toast is shown and nothing is launched.
    /// </summary>
    private void btnGalleryButtonClick(object sender, EventArgs events)
    {
        Java.IO.File mMediaStorageDir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "SelneRex");
        if (!mMediaStorageDir.Exists())
        { 
            try
            { 
                System.IO.Directory.CreateDirectory(mMediaStorageDir.Path);
            }

            catch
            {
                Dialogs.ShowMiddleToast(mTheActivity, ViewHelper.GetTestoByKey(MessagesKeys.adialog_downloaded_images_folder_problem));

                return;
            }
        }

        // Stays true only when the gallery app was started, which is the one case where the
        // controls switch to import mode and polling begins.
        bool bInvokeException = true;

        try
        { 
            if (Dialogs.GetSdkVersion() > Dialogs.ExternalCameraMinSdk)
            {
                // Any exception raised while launching the package goes to the catch below.
                StartActivity(Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage("selnerex.gallery.android.selnerex"));
            }
            else
            {
                bInvokeException = false;
                mTheActivity.RunOnUiThread(ShowGalleryHiddenWarnMessage);

                System.GC.Collect();
                Thread.Sleep(1000);
            }
        }

        catch
        {
            // The catch shows a toast, waits one second, opens the store page for the gallery
            // package with an ACTION_VIEW intent, and returns without starting any polling.
            mTheActivity.RunOnUiThread(ShowNotHavingGalleryAppInstalledMessage);

            Thread.Sleep(1000);

            Intent iIntent3;

            iIntent3 = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + "selnerex.gallery.android.selnerex"));
            StartActivity(iIntent3);

            return;
        }

        Button btnAdd = mTheMainView.FindViewById<Button>(Resource.Id.btnAdd);
        Button btnDelete = mTheMainView.FindViewById<Button>(Resource.Id.btnDelete);
        Button btnBack = mTheMainView.FindViewById<Button>(Resource.Id.btnBack);
        Button btnSalva = mTheMainView.FindViewById<Button>(Resource.Id.btnSalva);
        Button btnPhoto = mTheMainView.FindViewById<Button>(Resource.Id.btngalleria);
        Button Btnsalvaaltro = mTheMainView.FindViewById<Button>(Resource.Id.btnsalvaaltro);

        // During an import only the stop button is usable: the gallery button is hidden, the stop
        // button is shown, and back, add and save are disabled.
        if (bInvokeException)
        { 
            btnPhoto.Visibility = ViewStates.Gone;
            btnDelete.Visibility = ViewStates.Visible;

            btnBack.Enabled = false;
            btnAdd.Enabled = false;
            btnSalva.Enabled = false;

            if (this.m_stepNumber > 1)
            { 
                Btnsalvaaltro.Enabled = false;
            }

            // This snapshot of files already present in the polled import subfolder is the
            // baseline for the first poll, so old files are not imported as new. A subfolder not
            // yet made gives an empty baseline.
            mNuoveImmagini.Clear();

            Java.IO.File[] Files = new Java.IO.File(mMediaStorageDir, "tmp_imp").ListFiles() ?? new Java.IO.File[0];

            for (int i = 0; i < Files.Length; i++)
            {
                if (Files[i].IsFile)
                {
                    mNuoveImmagini.Add(Files[i].Path);
                }
            }

            // System.Timers.Timer raises Elapsed on a thread-pool thread every 2000 ms until
            // btnStopImportClick stops it. UI work from the handler must go through RunOnUiThread.
            // Ticks run one at a time, so a tick that outlasts the interval does not share the
            // baseline with the next.
            thTimerPreview = new System.Timers.Timer();
            // The list itself is the lock object. Ticks only clear and refill it and never replace
            // the reference, so the lock always guards the same object.
            thTimerPreview.Elapsed += (source, args) => { lock (mNuoveImmagini) { OnTimedEventGetGalleryImages(source, args); } };

            // Setting Enabled to true already starts the timer; the Start call that follows has
            // the same effect.
            thTimerPreview.Interval = 2000;
            thTimerPreview.Enabled = true;

            thTimerPreview.Start();
        }
    }

    /// <summary>
    /// Each tick lists the files in tmp_imp, adds a photo for each path missing from the baseline,
    /// then replaces the baseline with the current listing. For example, a baseline of {a} and a
    /// listing of {a, b} add b and leave the baseline as {a, b}. If a is later deleted, the listing
    /// {b} adds nothing and the baseline becomes {b}. Deleted files never remove photos from
    /// mListaFoto.
    /// </summary>
    private void OnTimedEventGetGalleryImages(Object source, ElapsedEventArgs e)
    { 
        int i;

        Java.IO.File fSelneRex = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "SelneRex/tmp_imp");

        // When the folder is missing, the tick returns and the baseline is left as it was.
        if (!fSelneRex.Exists()) return;

        List<string> mFilesSelneRex = new List<string>();

        Java.IO.File[] Files;

        try
        {
            // A null listing throws at Files.Length and is caught like any other listing error,
            // ending the tick with the baseline unchanged.
            Files = fSelneRex.ListFiles();

            for (i = 0; i < Files.Length; i++)
            {
                if (Files[i].IsFile)
                {
                    mFilesSelneRex.Add(Files[i].Path);
                }
            }
        }

        catch(Exception) 
        {
            return;
        }

        // Each file not present in the previous listing becomes a new photo.
        if (mFilesSelneRex.Count > 0)
        {
            foreach (string sFile in mFilesSelneRex)
            {
                if (!mNuoveImmagini.Contains(sFile))
                {
                    try
                    {
                        // The thumbnail is built here on the timer thread, and only the list
                        // change is passed to the UI thread.
                        Immagine foto = new Immagine()
                        {
                            Key = Guid.NewGuid().ToString(),
                            FileReferenceType = Immagine.FileRef.ByPath,
                            FilePath = sFile,
                            BmpThumbNail = BitmapHelpers.GetThumbnail(sFile, 96, 96)
                        };

                        // The photo is added on the UI thread, which also reads and changes the list.
#pragma warning disable CA1416 // Convalida compatibilità la piattaforma
                        mTheActivity.RunOnUiThread(() => { mListaFoto.Add(foto); RefreshGalleryImages(); });
#pragma warning restore CA1416 // Convalida compatibilità la piattaforma
                        mNuoveImmagini.Add(sFile);
                    }

                    catch
                    {
                        // A thumbnail failure ends the tick before the baseline is updated, so the
                        // next tick compares against the older listing with the photos already
                        // added, and tries the failed and remaining files again.
                        return;
                    }
                }
            }
        }

        // The baseline is replaced only after every new file has been handled, so each file is
        // imported once while it stays in the folder.
        mNuoveImmagini.Clear();

        foreach (string s1 in mFilesSelneRex)
        {
            mNuoveImmagini.Add(s1);
        }
    }

    /// <summary>
    /// Restores the controls that the gallery click changed: the gallery button is shown, the stop
    /// button is hidden, and back, add and save are enabled again.
    /// </summary>
    private void btnStopImportClick(object sender, EventArgs e)
    {
        if (thTimerPreview != null)
        {
            thTimerPreview.Stop();
            thTimerPreview = null;
        }

        Button btnBack = mTheMainView.FindViewById<Button>(Resource.Id.btnBack);
        Button btnAdd = mTheMainView.FindViewById<Button>(Resource.Id.btnAdd);
        Button btnPhoto = mTheMainView.FindViewById<Button>(Resource.Id.btngalleria);
        Button btnDelete = mTheMainView.FindViewById<Button>(Resource.Id.btnDelete);
        Button btnSalva = mTheMainView.FindViewById<Button>(Resource.Id.btnSalva);
        Button Btnsalvaaltro = mTheMainView.FindViewById<Button>(Resource.Id.btnsalvaaltro);

        btnPhoto.Visibility = ViewStates.Visible;
        btnDelete.Visibility = ViewStates.Gone;

        btnBack.Enabled = true;
        btnAdd.Enabled = true;
        btnSalva.Enabled = true;

        // The save-and-add button exists only past the first step of the wizard; on the first step
        // it is hidden in OnCreateView.
        if (this.m_stepNumber > 1)
        { 
            Btnsalvaaltro.Enabled = true;
        }
    }

    /// <summary>
    /// In filter mode, saving with zero photos shows a warning and keeps the fragment open.
    /// Otherwise Pop is called before Callback receives the list with the flag false.
    /// </summary>
    private void btnSalvaCliccata(object sender, EventArgs e)
    {
        if (m_bFromFiltro)
        { 
            if (this.mListaFoto.Count == 0)
            {
                mTheActivity.RunOnUiThread(ShowFiltroAllegatiWarnMessage);

                return;
            }
        }

        FragmentNavigator.Pop();
        Callback(false, mListaFoto);
    }

    /// <summary>
    /// Unlike plain save, this handler has no empty-list check, so Callback can receive an empty
    /// list with the flag true.
    /// </summary>
    private void Btnsalvaaltro_Click(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
        Callback(true, mListaFoto);
    }

    #endregion

    /// <summary>
    /// Builds one PhotoEntry per photo, using the Key as caption and the thumbnail as image, and
    /// installs a new adapter each time. The adapter's item action is RemovePhoto, so the rows are
    /// tied to photos by key.
    /// </summary>
    private void RefreshListaFoto()
    {
        ButtonListAdapter objAdapter;

        List<PhotoEntry> objList = new List<PhotoEntry>();
        PhotoEntry itemView = null;

        foreach(Immagine FotoItem in this.mListaFoto)
        {                
            itemView = new PhotoEntry();
            itemView.Caption = FotoItem.Key;
            itemView.Photo = FotoItem.BmpThumbNail;

            objList.Add(itemView);
        }

        objAdapter = new ButtonListAdapter(mTheActivity, objList);
        objAdapter.ItemAction = this.RemovePhoto;
        
        // The assignment is sent to the UI thread so the method works the same whichever thread
        // calls it.
        this.mTheActivity.RunOnUiThread(() => { mTheMainView.FindViewById<ListView>(Resource.Id.lstFoto).Adapter = objAdapter; });

        System.GC.Collect();
    }

    /// <summary>
    /// Removes only the first entry whose key matches; keys are fresh GUIDs, so at most one entry
    /// matches. This method does not rebuild the adapter itself.
    /// </summary>
    private void RemovePhoto(string sKey)
    {
        for (int i = 0; i < this.mListaFoto.Count; i++)
        {
            if (this.mListaFoto[i].Key == sKey)
            {
                this.mListaFoto.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Button labels are looked up by message key, so the displayed text follows the localized
    /// strings that ViewHelper returns.
    /// </summary>
    private void AggiornaTestiPulsanti()
    {
        ViewHelper.SetTestoByKey(mTheMainView, Resource.Id.btnSalva, MessagesKeys.salva);
        ViewHelper.SetTestoByKey(mTheMainView, Resource.Id.btnsalvaaltro, MessagesKeys.salva_altro);
        ViewHelper.SetTestoByKey(mTheMainView, Resource.Id.btnAdd, MessagesKeys.aggiungi_foto);
        ViewHelper.SetTestoByKey(mTheMainView, Resource.Id.btngalleria, MessagesKeys.galleria);
        ViewHelper.SetTestoByKey(mTheMainView, Resource.Id.btnDelete, MessagesKeys.fine_importazione);
    }

    #region toasts
    private void ShowCameraHiddenWarnMessage()
    {
        Toast.MakeText(mTheActivity, ViewHelper.GetTestoByKey(MessagesKeys.toast__camera_added_for_physical_storage_alert), ToastLength.Long).Show();
    }

    private void ShowGalleryHiddenWarnMessage()
    {
        Toast.MakeText(mTheActivity, ViewHelper.GetTestoByKey(MessagesKeys.toast__gallery_added_for_physical_storage_alert), ToastLength.Long).Show();
    }

    private void ShowNotHavingGalleryAppInstalledMessage()
    {
        Toast.MakeText(mTheActivity, ViewHelper.GetTestoByKey(MessagesKeys.adialog_gallery_app_not_installed), ToastLength.Long).Show();
    }

    /// <summary>
    /// Called from the timer tick's UI-thread action right after a photo is added, so the list view
    /// shows the new thumbnail.
    /// </summary>
    private void RefreshGalleryImages()
    {
        this.RefreshListaFoto();
    }

    /// <summary>
    /// Shown when plain save is refused in filter mode with an empty list; the text comes from the
    /// message key as it stands.
    /// </summary>
    private void ShowFiltroAllegatiWarnMessage()
    {
        Dialogs.ShowMiddleToast(this.mTheActivity, ViewHelper.GetTestoByKey(MessagesKeys.deviceDoesNotHaveAnyGalleryAppInstalled));
    }
    #endregion
}
