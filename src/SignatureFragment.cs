/*
 * Shows a signature pad and a signer-name field prefilled from the constructor's values, and on OK
 * returns the name, the pad's points and a rendered bitmap through SignatureConfirmed before
 * popping back. The constructor only stores the values; OnCreateView loads them into the views,
 * and btnOK_Click validates the views and reads them back by id.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using SignaturePad;

using Android.Media;

class SignatureFragment : Android.App.Fragment
{
    public SignedCallback SignatureConfirmed;
    /// <summary>
    /// Receives the typed name, the pad's point array and a bitmap rendered on OK.
    /// </summary>
    public delegate void SignedCallback(string nomeFirmatario, System.Drawing.PointF[] points, Bitmap bitmap);

    private MainActivity attivita;
    private View vista;

    private string descrizione = "";
    private string nomeFirmatario = "";
    /// <summary>
    /// The constructor replaces this default, so a null argument fails at punti.Length in
    /// OnCreateView.
    /// </summary>
    private System.Drawing.PointF[] punti = new System.Drawing.PointF[] { };

    public SignatureFragment(string descrizione, string nomeFirmatario, System.Drawing.PointF[] punti)
    {
        this.descrizione = descrizione;
        this.nomeFirmatario = nomeFirmatario;
        this.punti = punti;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        attivita = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        vista = inflater.Inflate(Resource.Layout.Layout_FirmaImmagine, container, false);

        Button btnIndietro = vista.FindViewById<Button>(Resource.Id.btnIndietro);
        Button btnOK = vista.FindViewById<Button>(Resource.Id.btnOK);

        EditText txtNomeFirmatario = vista.FindViewById<EditText>(Resource.Id.txtFirmaImmagine_NomeFirmatario);
        SignaturePadView signaturePad = vista.FindViewById<SignaturePadView>(Resource.Id.signaturePad);

        // An opaque white background with black strokes, matching the colors passed to GetImage on
        // confirm.
        signaturePad.BackgroundColor = Color.ParseColor("#FFFFFFFF");
        signaturePad.StrokeColor = Color.Black;
        txtNomeFirmatario.Text = nomeFirmatario;

        // Earlier points are reloaded so an existing signature can be shown again; an empty array
        // leaves the pad blank.
        if (punti.Length > 0)
            signaturePad.LoadPoints(punti);

        btnIndietro.Click += BtnIndietro_Click;
        btnOK.Click += btnOK_Click;

        return vista;
    }

    void BtnIndietro_Click(object sender, EventArgs e)
    {
        // Going back sends nothing to SignatureConfirmed; it only hides the keyboard and pops.
        Dialogs.HideKeyboard(attivita);
        FragmentNavigator.Pop();
    }

    void btnOK_Click(object sender, EventArgs e)
    {
        EditText txtNomeFirmatario = vista.FindViewById<EditText>(Resource.Id.txtFirmaImmagine_NomeFirmatario);
        SignaturePadView signaturePad = vista.FindViewById<SignaturePadView>(Resource.Id.signaturePad);

        // Both a signature and a signer name that TextParser.HasText accepts are required before the
        // callback runs.
        if (signaturePad.IsBlank)
        {
            Dialogs.ShowMessage(attivita, ViewHelper.Translate("firma_assente"));
            return;
        }
        else if (!TextParser.HasText(txtNomeFirmatario.Text))
        {
            Dialogs.ShowMessage(attivita, ViewHelper.Translate("nome_firmatario_obbligatorio"));
            return;
        }


        // SignatureConfirmed must be assigned or this call throws; it runs before the fragment is
        // popped, while the pad still holds its points.
        SignatureConfirmed(txtNomeFirmatario.Text, signaturePad.Points, signaturePad.GetImage(Color.Black, Color.White, false, true));
        FragmentNavigator.Pop();
    }
}
