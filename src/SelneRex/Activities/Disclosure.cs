using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.Core.Content;

namespace SelneRex.Activities
{
    /// <summary>
    /// This is the launcher activity. The listed configuration changes are handled in place, so
    /// rotation or SIM changes do not recreate the activity and re-run OnCreate.
    /// </summary>
    [Activity(Label = "SelneRex", MainLauncher = true, Theme = "@android:style/Theme.NoTitleBar", Icon = "@drawable/Logo", ConfigurationChanges = ConfigChanges.Mcc | ConfigChanges.Mnc | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.UiMode | ConfigChanges.ScreenSize)]
    public class Disclosure : Activity
    {
        private TextView headingText;
        private TextView messageText;
        private Button continueButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Two permissions are checked on API 24 to 28, and a third is also required from API
            // 29 on. At API 23 and below no check is made, so the disclosure is always shown.
            if (Build.VERSION.SdkInt > BuildVersionCodes.M && Build.VERSION.SdkInt < BuildVersionCodes.Q)
            {
                if (ContextCompat.CheckSelfPermission(this, StringResources.Lookup(41440)) == Permission.Granted
                    && ContextCompat.CheckSelfPermission(this, StringResources.Lookup(41603)) == Permission.Granted)
                {
                    // Finish does not stop OnCreate. The rest of this method still runs and
                    // inflates the layout before the activity closes.
                    Finish();
                    Intent intent = new Intent(this, typeof(MainActivity));
                    StartActivity(intent);
                }
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
            {
                if (ContextCompat.CheckSelfPermission(this, StringResources.Lookup(41440)) == Permission.Granted
                    && ContextCompat.CheckSelfPermission(this, StringResources.Lookup(41603)) == Permission.Granted
                    && ContextCompat.CheckSelfPermission(this, StringResources.Lookup(41651)) == Permission.Granted)
                {
                    Finish();
                    Intent intent = new Intent(this, typeof(MainActivity));
                    StartActivity(intent);
                }
            }

            SetContentView(Resource.Layout.disclosure);
            continueButton = FindViewById<Button>(Resource.Id.continueButton);
            headingText = FindViewById<TextView>(Resource.Id.headingText);
            messageText = FindViewById<TextView>(Resource.Id.messageText);

            // The language code is upper-cased before comparing, so the looked-up keys must be
            // upper case to match.
            string language = Java.Util.Locale.Default.Language.ToUpper();

            // Each branch sets a heading, message and button label for one language. Several
            // languages use the default texts with only a localized button label.
            if (language == StringResources.Lookup(41707))
            {
                messageText.Text = GetMessage1();
                headingText.Text = GetHeading1();
                continueButton.Text = StringResources.Lookup(41746);
            }
            else if (language == StringResources.Lookup(41710))
            {
                messageText.Text = GetDefaultMessage();
                headingText.Text = GetDefaultHeading();
                continueButton.Text = StringResources.Lookup(41749);
            }
            else if (language == StringResources.Lookup(41709))
            {
                messageText.Text = GetMessage4();
                headingText.Text = GetHeading4();
                continueButton.Text = StringResources.Lookup(41758);
            }
            else if (language == StringResources.Lookup(41712))
            {
                messageText.Text = GetMessage9();
                headingText.Text = GetHeading9();
                continueButton.Text = StringResources.Lookup(41761);
            }
            else if (language == StringResources.Lookup(41719))
            {
                messageText.Text = GetMessage6();
                headingText.Text = GetHeading6();
                continueButton.Text = StringResources.Lookup(41782);
            }
            else if (language == StringResources.Lookup(41722))
            {
                messageText.Text = GetDefaultMessage();
                headingText.Text = GetDefaultHeading();
                continueButton.Text = StringResources.Lookup(41769);
            }
            else if (language == StringResources.Lookup(41721))
            {
                messageText.Text = GetMessage2();
                headingText.Text = GetHeading2();
                continueButton.Text = StringResources.Lookup(41791);
            }
            else if (language == StringResources.Lookup(41724))
            {
                messageText.Text = GetDefaultMessage();
                headingText.Text = GetDefaultHeading();
                continueButton.Text = StringResources.Lookup(41807);
            }
            else if (language == StringResources.Lookup(41731))
            {
                messageText.Text = GetMessage3();
                headingText.Text = GetHeading3();
                continueButton.Text = StringResources.Lookup(41796);
            }
            else if (language == StringResources.Lookup(41734))
            {
                messageText.Text = GetMessage8();
                headingText.Text = GetHeading8();
                continueButton.Text = StringResources.Lookup(41814);
            }
            else if (language == StringResources.Lookup(41733))
            {
                messageText.Text = GetMessage5();
                headingText.Text = GetHeading5();
                continueButton.Text = StringResources.Lookup(41820);
            }
            else if (language == StringResources.Lookup(41736))
            {
                messageText.Text = GetMessage7();
                headingText.Text = GetHeading7();
                continueButton.Text = StringResources.Lookup(41828);
            }
            else if (language == StringResources.Lookup(41743))
            {
                messageText.Text = GetDefaultMessage();
                headingText.Text = GetDefaultHeading();
                continueButton.Text = StringResources.Lookup(41841);
            }
            else
            {
                // Any unlisted language falls back to the default texts and the same button label
                // as one of the listed branches.
                messageText.Text = GetDefaultMessage();
                headingText.Text = GetDefaultHeading();
                continueButton.Text = StringResources.Lookup(41749);
            }

            continueButton.Click += OnContinueClick;
        }

        private string GetHeading1()
        {
            return StringResources.Lookup(48890) + Environment.NewLine;
        }

        private string GetMessage1()
        {
            // The layout is the first part, a blank line, the second part, then a trailing
            // newline. Every message builder follows this shape.
            return string.Concat(StringResources.Lookup(48905) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(49096), Environment.NewLine);
        }

        private string GetDefaultHeading()
        {
            return StringResources.Lookup(47146) + Environment.NewLine;
        }

        private string GetDefaultMessage()
        {
            return string.Concat(StringResources.Lookup(47174) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(47282), Environment.NewLine);
        }

        private string GetHeading2()
        {
            return StringResources.Lookup(47331) + Environment.NewLine;
        }

        private string GetMessage2()
        {
            return string.Concat(StringResources.Lookup(47359) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(47552), Environment.NewLine);
        }

        private string GetHeading3()
        {
            return StringResources.Lookup(47648) + Environment.NewLine;
        }

        private string GetMessage3()
        {
            return string.Concat(StringResources.Lookup(47672) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(47886), Environment.NewLine);
        }

        private string GetHeading4()
        {
            return StringResources.Lookup(47966) + Environment.NewLine;
        }

        private string GetMessage4()
        {
            return string.Concat(StringResources.Lookup(47984) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(46080), Environment.NewLine);
        }

        private string GetHeading5()
        {
            return StringResources.Lookup(46165) + Environment.NewLine;
        }

        private string GetMessage5()
        {
            return string.Concat(StringResources.Lookup(46188) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(46377), Environment.NewLine);
        }

        private string GetHeading6()
        {
            return StringResources.Lookup(46470) + Environment.NewLine;
        }

        private string GetMessage6()
        {
            return string.Concat(StringResources.Lookup(46490) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(46657), Environment.NewLine);
        }

        private string GetHeading7()
        {
            return StringResources.Lookup(46762) + Environment.NewLine;
        }

        private string GetMessage7()
        {
            return string.Concat(StringResources.Lookup(46785) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(45063), Environment.NewLine);
        }

        private string GetHeading8()
        {
            return StringResources.Lookup(45238) + Environment.NewLine;
        }

        private string GetMessage8()
        {
            return string.Concat(StringResources.Lookup(45253) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(45412), Environment.NewLine);
        }

        private string GetHeading9()
        {
            return StringResources.Lookup(45514) + Environment.NewLine;
        }

        private string GetMessage9()
        {
            return string.Concat(StringResources.Lookup(45535) + Environment.NewLine + Environment.NewLine, StringResources.Lookup(45694), Environment.NewLine);
        }

        /// <summary>
        /// The main screen opens whatever the permission state. This screen only shows the
        /// disclosure and does not request permissions.
        /// </summary>
        private void OnContinueClick(object sender, EventArgs e)
        {
            Finish();
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
        }

        public Disclosure()
        {
        }
    }
}
