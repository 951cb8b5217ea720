/*
 * Runs the login screen and a small confirmation dialog. OnCreateView builds the form, restores
 * the language key and user name from a file, and hooks the buttons. OnLoginClick checks the
 * fields on the UI thread, sets busy and queues LoginWorker on the thread pool. LoginWorker runs
 * Login, which calls Authenticate off the UI thread, so every dialog or fragment change goes
 * through RunOnUiThread. Authenticate queries the server, fills AppState, runs the loaders and
 * reconciles the stored record with the reader. Login then swaps the container fragment based on
 * company id and role.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using MonkeyCache.FileStore;
using SelneRex.Classi;
using SelneRex.Structs;

#pragma warning disable CS0618

/** PAGINA DI LOGIN **/
[Obsolete]
class ActivationFragment : Android.App.Fragment
{
    /// <summary>
    /// Set in OnCreate by casting the host. Used for dialogs, package info and RunOnUiThread calls
    /// from the worker thread.
    /// </summary>
    private MainActivity activity;
    /// <summary>
    /// Kept so the click handlers and Authenticate can look up the fields again. It is only set in
    /// OnCreateView, so those paths need the view to have been created.
    /// </summary>
    private View view;
    /// <summary>
    /// Guards against overlapping logins. OnLoginClick sets it before queueing work, and only a
    /// failed Authenticate or a new OnCreateView clears it. After a successful login it stays true
    /// while the fragment is replaced.
    /// </summary>
    private bool busy = false;

    [Obsolete]
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The cast throws if the fragment is hosted by any activity other than MainActivity.
        this.activity = (MainActivity)this.Activity;
    }

    [Obsolete]
    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    [Obsolete]
    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // The inflated view is not attached here, because the fragment manager adds the returned
        // view to the container itself.
        this.view = inflater.Inflate(Resource.Layout.fragment_activation, container, false);

        EditText userField = view.FindViewById<EditText>(Resource.Id.userField);
        EditText passwordField = view.FindViewById<EditText>(Resource.Id.passwordField);
        EditText warehouseField = view.FindViewById<EditText>(Resource.Id.warehouseField);
        Button loginButton = view.FindViewById<Button>(Resource.Id.loginButton);
        Button exitButton = view.FindViewById<Button>(Resource.Id.exitButton);

        ImageButton languageButton1 = view.FindViewById<ImageButton>(Resource.Id.languageButton1);
        ImageButton languageButton2 = view.FindViewById<ImageButton>(Resource.Id.languageButton2);
        ImageButton languageButton3 = view.FindViewById<ImageButton>(Resource.Id.languageButton3);
        ImageButton languageButton4 = view.FindViewById<ImageButton>(Resource.Id.languageButton4);
        ImageButton languageButton5 = view.FindViewById<ImageButton>(Resource.Id.languageButton5);
        ImageButton languageButton6 = view.FindViewById<ImageButton>(Resource.Id.languageButton6);
        ImageButton languageButton7 = view.FindViewById<ImageButton>(Resource.Id.languageButton7);
        ImageButton languageButton8 = view.FindViewById<ImageButton>(Resource.Id.languageButton8);
        ImageButton languageButton9 = view.FindViewById<ImageButton>(Resource.Id.languageButton9);
        ImageButton languageButton10 = view.FindViewById<ImageButton>(Resource.Id.languageButton10);
        ImageButton languageButton11 = view.FindViewById<ImageButton>(Resource.Id.languageButton11);
        ImageButton languageButton12 = view.FindViewById<ImageButton>(Resource.Id.languageButton12);
        ImageButton languageButton13 = view.FindViewById<ImageButton>(Resource.Id.languageButton13);
        ImageButton languageButton14 = view.FindViewById<ImageButton>(Resource.Id.languageButton14);
        ImageButton languageButton15 = view.FindViewById<ImageButton>(Resource.Id.languageButton15);
        ImageButton languageButton16 = view.FindViewById<ImageButton>(Resource.Id.languageButton16);
        ImageButton languageButton17 = view.FindViewById<ImageButton>(Resource.Id.languageButton17);

        string key, userName, password;

        // Every out value starts empty, so the comparisons below never see null even when the file
        // is missing or malformed.
        this.LoadDati(out key, out userName, out password);
        // The saved key is used only if it matches one of these sixteen accepted values. Any other
        // key falls back to the default language below.
        if (key == StringResources.Lookup(14189) || key == StringResources.Lookup(14218) || key == StringResources.Lookup(14251) ||
            key == StringResources.Lookup(14254) || key == StringResources.Lookup(14253) || key == StringResources.Lookup(14271) ||
            key == StringResources.Lookup(14309) || key == StringResources.Lookup(14312) || key == StringResources.Lookup(14319) ||
            key == StringResources.Lookup(14322) || key == StringResources.Lookup(14334) || key == StringResources.Lookup(12296) ||
            key == StringResources.Lookup(12303) || key == StringResources.Lookup(12306) || key == StringResources.Lookup(12325) ||
            key == StringResources.Lookup(12343))
        {
            this.SelectLanguage(key);
        }
        else
        {
            this.SelectLanguage(StringResources.Lookup(12353));
        }

        // The stored name is passed through TextParser.Scramble for display. Authenticate passes
        // the field text through it again before saving, so the file holds the scrambled form.
        userField.Text = TextParser.Scramble(userName);
        passwordField.Text = TextParser.Scramble(password);
        // The warehouse is never saved, so it is blank on every start.
        warehouseField.Text = "";

        loginButton.Click += this.OnLoginClick;
        exitButton.Click += this.OnExitClick;

        // Each button captures its own fixed key. SelectLanguage stores the key and relabels the
        // screen at once, with no reload.
        languageButton1.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4124));
        languageButton2.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4138));
        languageButton3.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4172));
        languageButton4.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4665));
        languageButton5.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4690));
        languageButton6.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4717));
        languageButton7.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4751));
        languageButton8.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4778));
        languageButton9.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4803));
        languageButton10.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4830));
        languageButton11.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4829));
        languageButton12.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4832));
        languageButton13.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4839));
        languageButton14.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4842));
        languageButton15.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4841));
        languageButton16.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4844));
        languageButton17.Click += (sender, e) => this.SelectLanguage(StringResources.Lookup(4851));

        // When a debugger is attached, fixed values overwrite the restored ones, so the saved name
        // is ignored during debugging.
        if (System.Diagnostics.Debugger.IsAttached)
        {
            userField.Text = StringResources.Lookup(5441);
            passwordField.Text = StringResources.Lookup(12356);
            warehouseField.Text = StringResources.Lookup(5472);
        }

        // A recreated view starts idle, so a busy flag left by an earlier view cannot block the
        // login button.
        this.busy = false;
        return view;
    }

    private void OnExitClick(object sender, EventArgs e)
    {
        // Only the first choice is wired, to GestisciUscitaProgramma. Any other choice runs
        // nothing from this class.
        new TwoChoiceDialog(this.activity, ViewHelper.Translate(StringResources.Lookup(6076))) { FirstChosen = new TwoChoiceDialog.FirstChoiceHandler(this.GestisciUscitaProgramma) }.Show(base.FragmentManager, StringResources.Lookup(6105));
    }

    private void GestisciUscitaProgramma()
    {
        // Killing its own process ends the app at once, with no further lifecycle callbacks, so
        // unsaved in-memory state is lost.
        Process.KillProcess(Process.MyPid());
    }

    private void OnLoginClick(object sender, EventArgs e)
    {
        // Taps that arrive while a login is running are ignored.
        if (this.busy)
        {
            return;
        }

        EditText userField = this.view.FindViewById<EditText>(Resource.Id.userField);
        EditText passwordField = this.view.FindViewById<EditText>(Resource.Id.passwordField);
        EditText warehouseField = this.view.FindViewById<EditText>(Resource.Id.warehouseField);

        // The checks run in order: user, password, warehouse, then connectivity. The first failure
        // shows its own warning and returns, leaving busy false.
        if (!TextParser.HasValue(userField.Text))
        {
            Dialogs.ShowWarning(this.activity, ViewHelper.Translate(StringResources.Lookup(4854)));
            return;
        }
        if (!TextParser.HasValue(passwordField.Text))
        {
            Dialogs.ShowWarning(this.activity, ViewHelper.Translate(StringResources.Lookup(4878)));
            return;
        }
        if (!TextParser.HasValue(warehouseField.Text))
        {
            Dialogs.ShowWarning(this.activity, ViewHelper.Translate(StringResources.Lookup(4897)));
            return;
        }
        if (!Dialogs.IsOnline(this.activity))
        {
            Dialogs.ShowWarning(this.activity, ViewHelper.Translate(StringResources.Lookup(4926)));
            return;
        }

        // Busy is set on the UI thread before queueing, so a second tap made before the worker
        // starts is already rejected.
        this.busy = true;
        // The work runs on the thread pool because Authenticate blocks on network and disk and
        // even sleeps.
        System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(this.LoginWorker));
    }

    private void Login()
    {
        this.busy = true;

        // The using block disposes the overlay on both the failure return and the success path, so
        // it spans only Authenticate.
        using (LoadingOverlay overlay = new LoadingOverlay(this.activity))
        {
            if (!this.Authenticate())
            {
                // Authenticate has already posted its error dialog. Clearing busy lets the user
                // retry.
                this.busy = false;
                return;
            }
        }

        // Reached only after Authenticate succeeds. Busy stays true because this fragment is about
        // to be replaced.
        AppState.LoginRequired = false;
        // Routing: company id 0 goes to HomeFragment, an Operator goes to HomeFragment, and
        // anything else goes to DashboardFragment. For example, company id 5 with the Supervisor
        // role opens the dashboard.
        if (AppState.CompanyId == 0)
        {
            // Fragment transactions are posted to the UI thread because Login runs on a pool
            // thread.
            this.activity.RunOnUiThread(() => base.FragmentManager.BeginTransaction().Replace(Resource.Id.container, new HomeFragment()).Commit());
            return;
        }
        if (AppState.Role == AppState.UserRole.Operator)
        {
            this.activity.RunOnUiThread(() => base.FragmentManager.BeginTransaction().Replace(Resource.Id.container, new HomeFragment()).Commit());
            return;
        }
        this.activity.RunOnUiThread(() => base.FragmentManager.BeginTransaction().Replace(Resource.Id.container, new DashboardFragment()).Commit());
    }

    private bool Authenticate()
    {
        EditText userField = this.view.FindViewById<EditText>(Resource.Id.userField);
        EditText passwordField = this.view.FindViewById<EditText>(Resource.Id.passwordField);
        EditText warehouseField = this.view.FindViewById<EditText>(Resource.Id.warehouseField);
        // The installed version name is sent with the query and later compared with the server's
        // MinimumVersion.
        string versionName = ((Context)this.activity).ApplicationContext.PackageManager.GetPackageInfo(((Context)this.activity).ApplicationContext.PackageName, 0).VersionName;

        ServerResponse response = new ServerResponse();
        // A false return from Query means no usable reply and shows a connection error. A reply
        // with UserId 0 is a rejection and shows a warning instead.
        if (!response.Query(TextParser.Scramble(userField.Text), TextParser.Scramble(passwordField.Text), warehouseField.Text, versionName))
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return false;
        }
        if (response.UserId == 0)
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowWarning(this.activity, ViewHelper.Translate(StringResources.Lookup(59629))));
            return false;
        }

        // The password is not kept on the device; the next start fills in the user name alone.
        this.SaveCredentials(AppState.currentKey, TextParser.Scramble(userField.Text), "");
        // The password is kept only in memory, in the same scrambled form sent to the server.
        AppState.Password = TextParser.Scramble(passwordField.Text);
        AppState.UserId = response.UserId;
        AppState.SessionUserId = response.UserId;
        AppState.CompanyId = response.CompanyId;
        AppState.SessionCompanyId = response.CompanyId;
        AppState.UserName = response.UserName;
        AppState.SessionUserName = response.UserName;
        AppState.OfflineMode = false;

        // One role value maps to Operator and another to Supervisor. Any other value, including
        // null, also becomes Operator.
        string role = response.Role;
        if (role == StringResources.Lookup(4955))
        {
            AppState.Role = AppState.UserRole.Operator;
        }
        else if (role == StringResources.Lookup(4953))
        {
            AppState.Role = AppState.UserRole.Supervisor;
        }
        else
        {
            AppState.Role = AppState.UserRole.Operator;
        }

        // The loaders run in sequence and each must succeed. On the first failure the user fields
        // set above stay in AppState, but Authenticate returns false.
        if (!new CategoryLoader().LoadCategories())
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return false;
        }
        if (!new FilterLoader().LoadFilters())
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return false;
        }
        if (!new SettingsLoader().Load())
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return false;
        }

        // The version check is skipped in List view. Otherwise the parsed installed version is
        // compared with the server minimum.
        if (FeatureFlags.ActiveView != FeatureFlags.ViewMode.List && TextParser.ParseVersion(versionName) < TextParser.ParseVersion(response.MinimumVersion))
        {
            // In Detail view an outdated app cannot log in. The user sees a message, the worker
            // waits two seconds so the message stays visible, then an update intent is started and
            // login fails.
            if (FeatureFlags.ActiveView == FeatureFlags.ViewMode.Detail)
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowInfo(this.activity, ViewHelper.Translate(StringResources.Lookup(59664))));
                // This blocks only the worker thread. The dialog posted just before stays
                // responsive.
                Thread.Sleep(2000);
                Android.Net.Uri updateUri = Android.Net.Uri.Parse(StringResources.Lookup(4959));
                Intent updateIntent = new Intent(StringResources.Lookup(5022), updateUri);
                StartActivity(updateIntent);
                return false;
            }
            // In the other view modes an outdated app only shows a notice, and login continues.
            this.activity.RunOnUiThread(() => Dialogs.ShowInfo(this.activity, ViewHelper.Translate(StringResources.Lookup(59692))));
        }

        // Groups and items load only when company id is 0. The && skips the loader entirely for
        // any other company.
        if (AppState.CompanyId == 0 && !new GroupLoader().LoadGroups())
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return false;
        }
        if (AppState.CompanyId == 0 && !new ItemLoader2().LoadItems())
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return false;
        }

        // In demo mode old files are deleted and login succeeds without touching the stored
        // record.
        if (Dialogs.IsDemoMode())
        {
            AppState2.DeleteOldFiles();
            return true;
        }
        if (!AppState2.LoadFromDisk())
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return false;
        }

        // From here the local AppState.RecordId is reconciled with reader.Id. If both are 0 there
        // is nothing to do. Local 0 with a remote id adopts the remote record. A local id with
        // remote 0 deletes local files. Equal ids recreate missing files. Different ids delete the
        // old files, then adopt the new record.
        ExtendedDetailRecordReader reader = new ExtendedDetailRecordReader();
        if (!reader.Load())
        {
            this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
            return false;
        }
        if (AppState.RecordId == 0 && reader.Id == 0)
        {
            return true;
        }

        // The cache is cleared only when some record exists on either side, and only if a Barrel
        // has been set up.
        if (Barrel.Current != null)
        {
            Dialogs.ClearCache();
        }

        // The reader's fields are copied into AppState before SaveAll, since SaveAll is called
        // with only empty lists and a blank string.
        if (AppState.RecordId == 0 && reader.Id != 0)
        {
            AppState.RecordId = reader.Id;
            AppState.SessionRecordId = reader.Id;
            AppState.RecordAddress = reader.Address;
            AppState.RecordRank = reader.Rank;
            AppState.RecordProvince = reader.Province;
            AppState.RecordZip = reader.Zip;
            AppState.RecordMobile = reader.Mobile;
            AppState.RecordFax = reader.Fax;
            AppState.RecordWeb = reader.Web;
            AppState.RecordTag = reader.Tag;
            AppState.RecordKind = reader.Kind;
            AppState.RecordGroup = reader.Group;
            AppState.RecordSubject = reader.Subject;
            AppState.RecordDetail = reader.Detail;
            AppState.RecordMemo = reader.Memo;
            AppState.SessionAddress = reader.Address;
            AppState.LastRecordId = reader.Id;
            AppState.ShippingAddress = reader.Address;
            // If saving fails, AppState.Reset drops the half-adopted record so it does not linger
            // in memory.
            if (!AppState2.SaveAll(false, false, new List<ElementoCheckListValorizzato>(), new List<Immagine>(), ""))
            {
                AppState.Reset();
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            // Each file is written only when it is missing, since the && skips the save if Exists
            // returns true. Any save that fails aborts the login.
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(5045)) && !AppState2.SaveSummaries())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(5085)) && !AppState2.SaveDetailFile())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(60423)) && !AppState2.SaveNotes())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(60462)) && !AppState2.SaveDetailFile())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            return true;
        }

        // The server has no record, so the local files are deleted. AppState.RecordId itself is
        // not changed here.
        if (AppState.RecordId != 0 && reader.Id == 0)
        {
            AppState2.DeleteOldFiles();
            return true;
        }

        // For the same record no fields are copied; only missing files are recreated.
        if (AppState.RecordId != 0 && reader.Id == AppState.RecordId)
        {
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(5045)) && !AppState2.SaveSummaries())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(5085)) && !AppState2.SaveDetailFile())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(60423)) && !AppState2.SaveNotes())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(60462)) && !AppState2.SaveDetailFile())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            return true;
        }

        // Old files are deleted before the new record is adopted, so files from the previous
        // record are not kept beside it.
        if (AppState.RecordId != 0 && reader.Id != AppState.RecordId)
        {
            AppState2.DeleteOldFiles();
            AppState.RecordId = reader.Id;
            AppState.SessionRecordId = reader.Id;
            AppState.RecordAddress = reader.Address;
            AppState.RecordRank = reader.Rank;
            AppState.RecordProvince = reader.Province;
            AppState.RecordZip = reader.Zip;
            AppState.RecordMobile = reader.Mobile;
            AppState.RecordFax = reader.Fax;
            AppState.RecordWeb = reader.Web;
            AppState.RecordTag = reader.Tag;
            AppState.RecordKind = reader.Kind;
            AppState.RecordGroup = reader.Group;
            AppState.RecordSubject = reader.Subject;
            AppState.RecordDetail = reader.Detail;
            AppState.RecordMemo = reader.Memo;
            AppState.SessionAddress = reader.Address;
            AppState.LastRecordId = reader.Id;
            AppState.ShippingAddress = reader.Address;
            if (!AppState2.SaveAll(false, false, new List<ElementoCheckListValorizzato>(), new List<Immagine>(), ""))
            {
                AppState.Reset();
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(5045)) && !AppState2.SaveSummaries())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(5085)) && !AppState2.SaveDetailFile())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(60423)) && !AppState2.SaveNotes())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            if (!SelneRex.Classi.FileRW.Exists(StringResources.Lookup(60462)) && !AppState2.SaveDetailFile())
            {
                this.activity.RunOnUiThread(() => Dialogs.ShowConnectionError(this.activity));
                return false;
            }
            return true;
        }

        // Each pair of ids is handled by one of the branches above. This return is the fallback
        // after them.
        return true;
    }

    private void SaveCredentials(string key, string userName, string password)
    {
        // The three values are joined with one separator and LoadDati needs exactly three parts
        // back. For key K, user U and an empty password the text is K, separator, U, separator,
        // which still splits into three parts with an empty last one.
        SelneRex.Classi.FileRW.WriteAllText(StringResources.Lookup(61082), key + StringResources.Lookup(61146) + userName + StringResources.Lookup(61146) + password);
    }

    private void LoadDati(out string key, out string userName, out string password)
    {
        key = "";
        userName = "";
        password = "";
        string content = "";

        // ReadAllText reports success as a bool and fills content by reference. On false all three
        // outputs stay empty.
        if (SelneRex.Classi.FileRW.ReadAllText(StringResources.Lookup(61260), ref content))
        {
            // Content with any other number of parts is ignored as a whole. For example, a user
            // name containing the separator gives four parts and nothing is restored.
            if (TextParser.HasValue(content) && content.Split(StringResources.Lookup(61146)).Length == 3)
            {
                // The content is split again for each field, with the same result each time.
                key = content.Split(StringResources.Lookup(61146))[0];
                userName = content.Split(StringResources.Lookup(61146))[1];
                password = content.Split(StringResources.Lookup(61146))[2];
            }
        }
    }

    /// <summary>
    /// The key goes into AppState.currentKey before relabelling. Authenticate later saves that same
    /// key alongside the user name.
    /// </summary>
    private void SelectLanguage(string key)
    {
        AppState.currentKey = key;
        this.ApplyLanguage();
    }

    /// <summary>
    /// Needs this.view, so it can only run after OnCreateView has inflated the layout.
    /// </summary>
    private void ApplyLanguage()
    {
        ViewHelper.SetText(this.view, Resource.Id.loginText1, StringResources.Lookup(61344));
        ViewHelper.SetText(this.view, Resource.Id.loginText2, StringResources.Lookup(61419));
        ViewHelper.SetText(this.view, Resource.Id.loginText3, StringResources.Lookup(59605));
        ViewHelper.SetButtonText(this.view, Resource.Id.loginButton, StringResources.Lookup(59439));
        this.view.FindViewById<TextView>(Resource.Id.loginText4).Text = StringResources.Lookup(61408);

        // The version line is a translated label, a separator and the version name. An extra
        // suffix is added when the service address contains a given value.
        string versionText = ViewHelper.Translate(StringResources.Lookup(61368)) + StringResources.Lookup(61398) + ((Context)this.activity).ApplicationContext.PackageManager.GetPackageInfo(((Context)this.activity).ApplicationContext.PackageName, 0).VersionName;
        if (Dialogs.ServiceAddress.Contains(StringResources.Lookup(61396)))
        {
            versionText += StringResources.Lookup(59622);
        }
        this.view.FindViewById<TextView>(Resource.Id.versionText).Text = versionText;
    }

    /// <summary>
    /// Matches the WaitCallback signature for the thread pool. The state argument is not used.
    /// </summary>
    private void LoginWorker(object state)
    {
        this.Login();
    }
}

/// <summary>
/// A message dialog with a heading and a single button that cannot be dismissed any other way.
/// Pressing the button runs ConfirmAction if one is set, then closes the dialog.
/// </summary>
class ConfirmDialogFragment : DialogFragment
{
    public delegate void ConfirmHandler();

    private Activity activity;

    private View view;

    private string message;

    private Button okButton;

    public ConfirmDialogFragment.ConfirmHandler ConfirmAction;

    public ConfirmDialogFragment(Activity activity, string message)
    {
        this.activity = activity;
        this.message = message;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.view = inflater.Inflate(Resource.Layout.dialog_confirm, container, true);
        this.view.FindViewById<TextView>(Resource.Id.headingText).Text = ViewHelper.Translate(StringResources.Lookup(59726));
        this.view.FindViewById<TextView>(Resource.Id.messageText).Text = this.message;
        // Together with SetCanceledOnTouchOutside below, neither the back key nor a tap outside
        // closes the dialog, so the OK button is the only way out.
        base.Dialog.SetCancelable(false);
        // The fragment later sets its own flag on the dialog, so that flag is cleared too.
        base.Cancelable = false;
        this.okButton = this.view.FindViewById<Button>(Resource.Id.okButton);
        base.Dialog.Window.SetLayout(-2, -2);
        // The window background is transparent, so only the layout's own background shows.
        base.Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
        base.SetStyle(DialogFragmentStyle.NoFrame, 3);
        this.okButton.Click += this.OnOkClick;
        this.okButton.Text = ViewHelper.Translate(StringResources.Lookup(59752));
        base.Dialog.SetCanceledOnTouchOutside(false);
        return this.view;
    }
    public override void OnResume()
    {
        base.OnResume();
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        // ConfirmAction is optional. Without it the button only closes the dialog.
        if (this.ConfirmAction != null)
        {
            this.ConfirmAction();
        }
        // The handler is unhooked before dismissing, so a second tap queued before the dialog
        // closes cannot run ConfirmAction again.
        this.okButton.Click -= this.OnOkClick;
        base.Dismiss();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // okButton is only set in OnCreateView, so there is nothing to unhook before the view exists.
        if (disposing && this.view != null)
        {
            this.okButton.Click -= this.OnOkClick;
        }
    }
}
