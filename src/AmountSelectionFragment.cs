/*
 * Shows radio buttons for eight fixed amounts (10, 60, 300, 600, 1200, 1800, 2700 and 3600),
 * checks the one passed to the constructor, and reports the user's pick through OnAmountSelected.
 * OnCreateView inflates the layout and then calls InitialSetup to set texts and wire handlers.
 * CleaningPhase then unchecks every option, and the switch rechecks the preselected one; the check
 * has to come after the clearing. Each choice handler calls OnAmountSelected and then
 * FragmentNavigator.Pop. The cancel button only pops, so the listener hears nothing on cancel.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Content.PM;
using Android.App;

class AmountSelectionFragment : Android.App.Fragment
{
    /// <summary>
    /// Callback shape for the picked amount; the value is always one of the eight constants written
    /// into the click handlers.
    /// </summary>
    public delegate void AmountHandler(int amount);
    /// <summary>
    /// Invoked directly by every choice handler, so the owner must assign it before a choice is
    /// clicked, or the click throws NullReferenceException.
    /// </summary>
    public AmountHandler OnAmountSelected;

    /// <summary>
    /// Root of the inflated layout; every FindViewById lookup goes through it, so it is usable only
    /// from OnCreateView onward.
    /// </summary>
    View MainView;
    MainActivity activity;
    /// <summary>
    /// Amount to preselect; only the eight values matched in OnCreateView check a button.
    /// </summary>
    int choosen;

    public AmountSelectionFragment(int theChoosen)
    {
        this.choosen = theChoosen;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        activity = (MainActivity)this.Activity;        
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    public override View
     OnCreateView(LayoutInflater inflater, ViewGroup container,
                  Bundle savedInstanceState)
    {
        // attachToRoot is false: the container only supplies layout parameters, and the framework
        // adds the returned view itself.
        MainView = inflater.Inflate(Resource.Layout.PesanTishu, container, false);

        InitialSetup();        

        // Clears every option before the switch checks one, so at most one stays checked even if
        // the layout marks a default.
        CleaningPhase();

        // Example: choosen = 1200 checks radioDemo9, the same button InitialSetup wires to the
        // 1200 handler. Setting Checked does not raise Click, so nothing is reported or popped
        // here.
        switch (choosen)
        {
            case 10:
                MainView.FindViewById<RadioButton>(Resource.Id.radioDemo1).Checked = true;
                break;
            case 60:
                MainView.FindViewById<RadioButton>(Resource.Id.radioDemo2).Checked = true;
                break;
            case 300:
                MainView.FindViewById<RadioButton>(Resource.Id.radioDemo5).Checked = true;
                break;
            case 600:
                MainView.FindViewById<RadioButton>(Resource.Id.radioDemo6).Checked = true;
                break;
            case 1200:
                MainView.FindViewById<RadioButton>(Resource.Id.radioDemo9).Checked = true;
                break;
            case 1800:
                MainView.FindViewById<RadioButton>(Resource.Id.radioDemo10).Checked = true;
                break;
            case 2700:
                MainView.FindViewById<RadioButton>(Resource.Id.radioDemo11).Checked = true;
                break;
            case 3600:
                MainView.FindViewById<RadioButton>(Resource.Id.radioDemo12).Checked = true;
                break;
            // Any other amount, such as 0, leaves every option unchecked.
            default:
                break;
        };
        return MainView;
    }    

    /// <summary>
    /// Leaves the screen without calling OnAmountSelected.
    /// </summary>
    void BtnBatalClick(object sender, EventArgs e)
    {
        FragmentNavigator.Pop();
    }

    void RadioDemo1Click(object sender, EventArgs e)
    {
        // The amount goes to the listener first, and only then does FragmentNavigator.Pop run.
        OnAmountSelected(10);
        FragmentNavigator.Pop();
    }

    void RadioDemo2Click(object sender, EventArgs e)
    {
        OnAmountSelected(60);
        FragmentNavigator.Pop();
    }

    void RadioDemo5Click(object sender, EventArgs e)
    {
        OnAmountSelected(300);
        FragmentNavigator.Pop();
    }

    void RadioDemo6Click(object sender, EventArgs e)
    {
        OnAmountSelected(600);
        FragmentNavigator.Pop();
    }

    /// <summary>
    /// From here the handler numbers and view ids differ: InitialSetup wires RadioDemo7Click
    /// through RadioDemo10Click to radioDemo9 through radioDemo12, and their amounts match the
    /// switch in OnCreateView.
    /// </summary>
    void RadioDemo7Click(object sender, EventArgs e)
    {
        OnAmountSelected(1200);
        FragmentNavigator.Pop();
    }

    void RadioDemo8Click(object sender, EventArgs e)
    {
        OnAmountSelected(1800);
        FragmentNavigator.Pop();
    }

    void RadioDemo9Click(object sender, EventArgs e)
    {
        OnAmountSelected(2700);
        FragmentNavigator.Pop();
    }

    void RadioDemo10Click(object sender, EventArgs e)
    {
        OnAmountSelected(3600);
        FragmentNavigator.Pop();
    }

    void InitialSetup()
    {
        // Several options are given the same string argument.
        ViewHelper.SetText(MainView, Resource.Id.textView3, "Newsalesman1");
        ViewHelper.SetOptionText(MainView, Resource.Id.radioDemo1, "setting99");
        ViewHelper.SetOptionText(MainView, Resource.Id.radioDemo2, "setting100");
        ViewHelper.SetOptionText(MainView, Resource.Id.radioDemo5, "setting99");
        ViewHelper.SetOptionText(MainView, Resource.Id.radioDemo6, "setting11");
        ViewHelper.SetOptionText(MainView, Resource.Id.radioDemo9, "setting11");
        ViewHelper.SetOptionText(MainView, Resource.Id.radioDemo10, "setting99");
        ViewHelper.SetOptionText(MainView, Resource.Id.radioDemo11, "setting100");
        ViewHelper.SetOptionText(MainView, Resource.Id.radioDemo12, "setting11");
        
        // Handlers are added with +=, but each OnCreateView inflates a fresh view first, so
        // handlers do not pile up on one button.
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo1).Click += RadioDemo1Click;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo2).Click += RadioDemo2Click;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo5).Click += RadioDemo5Click;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo6).Click += RadioDemo6Click;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo9).Click += RadioDemo7Click;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo10).Click += RadioDemo8Click;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo11).Click += RadioDemo9Click;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo12).Click += RadioDemo10Click;         

        MainView.FindViewById<Button>(Resource.Id.BtnBatal).Click += BtnBatalClick;
    }
    
    /// <summary>
    /// Uses the same eight ids as InitialSetup and the switch; an added option has to go into all
    /// three to keep clearing, wiring and preselection in step.
    /// </summary>
    void CleaningPhase()
    {
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo1).Checked = false;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo2).Checked = false;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo5).Checked = false;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo6).Checked = false;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo9).Checked = false;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo10).Checked = false;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo11).Checked = false;
        MainView.FindViewById<RadioButton>(Resource.Id.radioDemo12).Checked = false;

    }
}
