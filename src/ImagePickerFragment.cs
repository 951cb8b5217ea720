/*
 * Lets the user gather photo attachments for one document type, either by taking a camera shot
 * into an app-private Pictures folder or by watching a public Pictures subfolder while an external
 * gallery app runs. The working list of Immagine objects starts as a copy of the model passed in,
 * grows in OnActivityResult and in the timer-driven refreshGalleryFoto, and is redrawn by
 * CaricaImmaginiSelezionate into a ListView whose row action removes an entry by Key. Camera
 * capture needs BtnCamera_Click to set uriFoto before LaunchCamera and OnActivityResult read it.
 * Gallery watching snapshots existing files into fileGalleria, then a 2-second timer imports only
 * paths absent from that snapshot until Btncancella_Click stops it and restores the buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Timers;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using SelneRex.Classi;
using SelneRex.Structs;
using Uri = Android.Net.Uri;

using Newtonsoft.Json;

/// <summary>
/// Collects photo attachments for one document type from the camera or from new files in the
/// SelneRex gallery folder, and returns the whole list through ImagesChanged on save.
/// </summary>
class ImagePickerFragment : Fragment
{
    /// <summary>
    /// Invoked only from BtnSalva_Click with the fragment's own immagini list, so the receiver gets
    /// the same List instance this fragment holds.
    /// </summary>
    public ImagesCallback ImagesChanged;
    public delegate void ImagesCallback(List<Immagine> model);

    private MainActivity attivita;
    private View vista;

    private Uri uriFoto;
    private Java.IO.File cartellaFoto;
    private string tipoDoc = "";

    /// <summary>
    /// A shallow copy of the constructor's model: adding or removing entries here leaves the
    /// caller's list unchanged until save, but the Immagine objects themselves are shared.
    /// </summary>
    private List<Immagine> immagini = new List<Immagine>();

    private System.Timers.Timer timerGalleria;
    /// <summary>
    /// Paths already present in the watched folder; also the lock object that keeps timer ticks
    /// from running refreshGalleryFoto at the same time.
    /// </summary>
    private List<string> fileGalleria = new List<string>();

    public ImagePickerFragment(string tipoDoc, List<Immagine> model)
    {
        this.tipoDoc = tipoDoc;
        foreach (Immagine img in model)
            immagini.Add(img);
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        // Replaces the VM policy for the whole process with one built with no checks enabled, not
        // just for this fragment.
        StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().Build());
        base.OnCreate(savedInstanceState);

        // Throws InvalidCastException if the hosting activity is not a MainActivity.
        attivita = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        vista = inflater.Inflate(Resource.Layout.Layout_IdentificazioneDocAllegati, container, false);

        TextView txtTIpoDocAllegato = vista.FindViewById<TextView>(Resource.Id.txtTipoDocAllegato);
        txtTIpoDocAllegato.Text = tipoDoc;

        Button btnGalleria = vista.FindViewById<Button>(Resource.Id.btnGallera);
        btnGalleria.Click += BtnGalleria_Click;

        Button btnCamera = vista.FindViewById<Button>(Resource.Id.btnCamera);
        btnCamera.Click += BtnCamera_Click;

        ListView gvAllegati = vista.FindViewById<ListView>(Resource.Id.gvAllegati);

        Button btnIndietro = vista.FindViewById<Button>(Resource.Id.btnIndietro);
        btnIndietro.Click += BtnIndietro_Click;

        Button btnSalva = vista.FindViewById<Button>(Resource.Id.btnOK);
        btnSalva.Click += BtnSalva_Click;

        Button btnCancella = vista.FindViewById<Button>(Resource.Id.btnCancella);
        btnCancella.Click += Btncancella_Click;
        // Cancel is enabled only while the gallery folder is being watched.
        btnCancella.Enabled = false;

        if (FeatureFlags.IsTransferring)
            btnGalleria.Enabled = true;
        else
            btnGalleria.Enabled = false;

        // Shows the images copied from the model, so earlier attachments appear at once.
        CaricaImmaginiSelezionate();
        ImpostaTitoliTasti();

        return vista;
    }

    public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);

        // Any result other than Canceled is treated as a camera capture into uriFoto, whatever the
        // request code.
        if (resultCode == Result.Canceled)
            return;

        // GetBitmap is the check that a readable image exists at uriFoto; if it returns null,
        // nothing is added.
        if (BitmapHelpers.GetBitmap(uriFoto) == null)
            return;

        // The fresh Guid Key doubles as the row caption and the id used for deletion; the
        // thumbnail is 96 by 96.
        immagini.Add(new Immagine
        {
            Key = Guid.NewGuid().ToString(),
            FileReferenceType = "Immagine",
            FileUri = uriFoto,
            BmpThumbNail = BitmapHelpers.GetThumbnail(uriFoto, 96, 96)
        });

        CaricaImmaginiSelezionate();
    }

    [Obsolete]
    void BtnIndietro_Click(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    void BtnCamera_Click(object sender, EventArgs e)
    {
        if (!Dialogs.PermessiConcessi(attivita))
            return;

        // The app-specific external Pictures directory, created on first use.
        cartellaFoto = new Java.IO.File(Application.Context.GetExternalFilesDir(null), Android.OS.Environment.DirectoryPictures);
        if (!cartellaFoto.Exists())
            cartellaFoto.Mkdirs();

        // The name is "img", then the Guid with its four hyphens removed (32 hex characters) in
        // upper case, then ".jpg".
        Java.IO.File f = new Java.IO.File(cartellaFoto, "img" + Guid.NewGuid().ToString().Replace("-", "").ToUpper() + ".jpg");

        try
        {
            // If the provider rejects the file, the exception is caught and uriFoto keeps its
            // previous value, which is null before the first successful call.
            uriFoto = FileProvider.GetUriForFile(Application.Context, "it.pelbelix.hrs.provider", f);
        }
        catch (Java.Lang.IllegalArgumentException ex)
        {
            string s = ex.Message + "\n" + ex.StackTrace;
        }

        if (!Dialogs.RemainingStorageForCameraPicture(attivita))
            return;

        try
        {
            // The camera is launched only when Dialogs.GetSdkVersion() exceeds Dialogs.CameraMinSdk; otherwise an
            // error toast is shown.
            if (Dialogs.GetSdkVersion() > Dialogs.CameraMinSdk)
                this.LaunchCamera();
            else
            {
                attivita.RunOnUiThread(new Action(this.MostraErroreSalvataggio));

                GC.Collect();
                System.Threading.Thread.Sleep(1000);
            }

        }
        catch (Exception)
        { }
    }

    [Obsolete]
    public void LaunchCamera()
    {
        // With ExtraOutput, the camera writes the full image to uriFoto; OnActivityResult reads it
        // from there and never uses the returned Intent.
        Intent intent = new Intent(MediaStore.ActionImageCapture);
        intent.PutExtra(MediaStore.ExtraOutput, uriFoto);
        StartActivityForResult(intent, 22);
    }

    /// <summary>
    /// Acts only on request code 110 and launches the camera when the first two results are both
    /// Granted; LaunchCamera uses whatever uriFoto holds at that moment.
    /// </summary>
    public void HandlePermissionResult(int requestCode, string[] permissions, int[] grantResults)
    {
        if (requestCode == 110)
        {
            if (grantResults.Length > 0 && grantResults[0] == (int)Android.Content.PM.Permission.Granted && grantResults[1] == (int)Android.Content.PM.Permission.Granted)
                this.LaunchCamera();
        }
    }

    void BtnGalleria_Click(object sender, EventArgs e)
    {
        // A fixed subfolder of the public Pictures directory; refreshGalleryFoto builds the same
        // path on every tick.
        Java.IO.File f = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(
            Android.OS.Environment.DirectoryPictures), "SelneRex");

        if (!f.Exists())
        {
            // non si puo accedere alla galleria se la cartella non esiste, quindi si crea
            try
            {
                Directory.CreateDirectory(f.Path);
            }
            catch
            {
                Dialogs.ShowMessage(attivita, ViewHelper.Translate("imposibile_creare_cartella"));
                return;
            }
        }

        // Stays true when the gallery app was started; an exception while launching returns before
        // any button or timer changes.
        bool galleryLaunched = true;

        try
        {
            if (Dialogs.GetSdkVersion() > Dialogs.ExternalCameraMinSdk)
                StartActivity(Application.Context.PackageManager.GetLaunchIntentForPackage("com.android.gallery3d"));
            else
            {
                galleryLaunched = false;
                attivita.RunOnUiThread(new Action(this.MostraSalvaOFF));
                GC.Collect();
                System.Threading.Thread.Sleep(1000);
            }
        }
        catch
        {
            return;
        }

        Button btnIndietro = vista.FindViewById<Button>(Resource.Id.btnIndietro);
        Button btnCamera = vista.FindViewById<Button>(Resource.Id.btnCamera);
        Button btnGalleria = vista.FindViewById<Button>(Resource.Id.btnGallera);
        Button btnCancella = vista.FindViewById<Button>(Resource.Id.btnCancella);
        Button btnSalva = vista.FindViewById<Button>(Resource.Id.btnOK);


        // While watching, only Cancel stays enabled, so back, camera and save cannot run while the
        // timer is active.
        if (galleryLaunched)
        {
            btnGalleria.Enabled = false;
            btnCancella.Enabled = true;
            btnIndietro.Enabled = false;
            btnCamera.Enabled = false;
            btnSalva.Enabled = false;
        }


        if (galleryLaunched)
        {
            // Files already in the folder are recorded so that only files appearing after launch
            // are imported.
            this.fileGalleria.Clear();

            // A folder that cannot be listed gives an empty snapshot.
            Java.IO.File[] files = f.ListFiles() ?? new Java.IO.File[0];
            for (int i = 0; i < files.Length; i++)
            {
                Java.IO.File file = files[i];
                if (file.IsFile)
                    this.fileGalleria.Add(file.Path);
            }
        }


        if (galleryLaunched)
            this.timerGalleria = new System.Timers.Timer();

        if (galleryLaunched)
        {
            // Polls the folder every 2000 ms on a thread-pool thread, not the UI thread. Ticks run one
            // at a time, so a tick that outlasts the interval does not share the snapshot with the next.
            this.timerGalleria.Elapsed += (source, args) => { lock (this.fileGalleria) { this.refreshGalleryFoto(source, args); } };
            this.timerGalleria.Interval = 2000D;
            // Setting Enabled to true already starts the timer, so the Start call below has the
            // same effect.
            this.timerGalleria.Enabled = true;
        }

        if (galleryLaunched)
            this.timerGalleria.Start();

    }

    /// <summary>
    /// Each tick lists the folder and imports any path missing from the snapshot, then makes the
    /// current listing the new snapshot. Example: snapshot {a, b}, folder now {a, b, c}: c is
    /// imported and the snapshot becomes {a, b, c}.
    /// </summary>
    void refreshGalleryFoto(object source, ElapsedEventArgs e)
    {
        Java.IO.File f = new Java.IO.File(global::Android.OS.Environment.GetExternalStoragePublicDirectory(
            Android.OS.Environment.DirectoryPictures), "SelneRex");

        // A missing folder makes the tick do nothing and leaves the snapshot as it is.
        if (!f.Exists())
            return;

        List<string> list = new List<string>();
        Java.IO.File[] files;
        try
        {
            files = f.ListFiles();
            for (int i = 0; i < files.Length; i++)
            {
                Java.IO.File file = files[i];
                if (file.IsFile)
                    list.Add(file.Path);
            }
        }
        catch (Exception)
        {
            // An exception while listing skips the tick and leaves the snapshot unchanged.
            return;
        }

        //se sono arrivato a questo punto, vuol dire che ci sono file da postare
        if (list.Count > 0)
        {
            foreach (string img in list)
            {
                if (!fileGalleria.Contains(img))
                {
                    //per ogni file nel giro applico direttamente lo stesso metodo del pic della macchina
                    try
                    {
                        // Gallery images are referenced by FilePath, while camera images use
                        // FileUri.
                        Immagine immagine = new Immagine
                        {
                            Key = Guid.NewGuid().ToString(),
                            FileReferenceType = "Immagine",
                            FilePath = img,
                            BmpThumbNail = BitmapHelpers.GetThumbnail(img, 96, 96),
                        };

                        // The list is changed and the list view rebuilt on the UI thread, because
                        // this method runs on a timer thread and the UI thread reads the list.
                        attivita.RunOnUiThread(() => { immagini.Add(immagine); this.caricaFragment(); });
                        // The path joins the snapshot at once, even though the add to immagini
                        // runs later on the UI thread.
                        fileGalleria.Add(img);
                    }
                    catch (Exception)
                    {
                        // A thumbnail failure ends this tick before the snapshot is refreshed, so
                        // the failed and remaining new files are retried on the next tick. The
                        // files already added are in the snapshot.
                        return;
                    }
                }
            }
        }

        // Deleted files drop out of the snapshot, so a file created again at the same path counts
        // as new and is imported again.
        this.fileGalleria.Clear();
        foreach (string elenco in list)
        {
            fileGalleria.Add(elenco);
        }
    }

    void Btncancella_Click(object sender, EventArgs e)
    {

        // Stops polling. Images already imported stay in immagini; only the buttons go back to
        // their normal state.
        if (this.timerGalleria != null)
        {
            this.timerGalleria.Stop();
            this.timerGalleria = null;
        }

        Button btnIndietro = vista.FindViewById<Button>(Resource.Id.btnIndietro);
        Button btnCamera = vista.FindViewById<Button>(Resource.Id.btnCamera);
        Button btnGalleria = vista.FindViewById<Button>(Resource.Id.btnGallera);
        Button btn = vista.FindViewById<Button>(Resource.Id.btnCancella);
        Button btnSalva = vista.FindViewById<Button>(Resource.Id.btnOK);

        btnGalleria.Enabled = true;
        btn.Enabled = false;
        btnIndietro.Enabled = true;
        btnCamera.Enabled = true;

        btnSalva.Enabled = true;

    }

    void BtnSalva_Click(object sender, EventArgs e)
    {
        // ImagesChanged must be assigned before save, because it is invoked without a null check;
        // the fragment is popped only after the callback returns.
        ImagesChanged(immagini);
        FragmentNavigator.Pop();
    }

    void CaricaImmaginiSelezionate()
    {
        // Builds one row per image, with its Key as the caption and its thumbnail as the photo.
        List<PhotoEntry> source = new List<PhotoEntry>();
        foreach (Immagine x in immagini)
            source.Add(new PhotoEntry
            {
                Caption = x.Key,
                Photo = x.BmpThumbNail
            });

        ListView gvAllegati = vista.FindViewById<ListView>(Resource.Id.gvAllegati);
        // A new adapter is built on every call. It is assigned on the UI thread because the timer
        // path reaches this method as well.
        ButtonListAdapter adapter = new ButtonListAdapter(attivita, source);
        adapter.ItemAction = EliminaImmagineSelezionata;
        attivita.RunOnUiThread(() => { gvAllegati.Adapter = adapter; });
    }

    /// <summary>
    /// Removes only the first entry whose Key matches. Keys come from fresh Guids, so there is at
    /// most one match; an unknown key leaves the list unchanged.
    /// </summary>
    void EliminaImmagineSelezionata(string key)
    {
        for (int i = 0; i < immagini.Count; i++)
        {
            if (immagini[i].Key == key)
            {
                immagini.RemoveAt(i);
                break;
            }
        }
    }

    void ImpostaTitoliTasti()
    {
        // Only the back and gallery buttons get translated titles; the other buttons keep their
        // layout text.
        ViewHelper.SetText(vista, Resource.Id.btnIndietro, "pagina_precedente");
        ViewHelper.SetText(vista, Resource.Id.btnGallera, "galleria");
    }

    private void MostraErroreSalvataggio()
    {
        Toast.MakeText(
            attivita,
            ViewHelper.Translate("errore_salvataggio"),
            ToastLength.Long).Show();
    }

    private void MostraSalvaOFF()
    {
        Toast.MakeText(
            attivita,
            ViewHelper.Translate("salvataggio_offline"),
            ToastLength.Long).Show();
    }

    /// <summary>
    /// Called from the UI-thread action in refreshGalleryFoto after each imported gallery file.
    /// </summary>
    void caricaFragment()
    {
        CaricaImmaginiSelezionate();
    }
}
