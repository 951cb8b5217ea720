/*
 * Shows one document of an operation detail as a read-only list of labelled rows, and lets the
 * user record an outcome for it with one of three buttons. The constructor fixes the operation id,
 * the detail id and the document keys. OnCreateView then reads the matching item from AppState2,
 * fills the row list and the captions, and wires the buttons. Each outcome button wraps those keys
 * in a one-element list and, depending on FeatureFlags.CurrentOrientation, either pushes a dialog
 * or starts a WizardController. Whichever callback then fires ends in DelegateKO, which marks the
 * document done in AppState2, runs Completed and pops this screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Structs = SelneRex.Structs;

#pragma warning disable 618

	// Fragment Interno -> dettaglioOperazione interno
	[Obsolete]
	internal class DocumentFragment: Fragment
	{

		#region Class Methods
		/// <summary>
		/// Keys of the document shown here. The constructor sets them once, and they are copied
		/// into every outcome element and into every AppState2 lookup and save.
		/// </summary>
		short _IdOp;
		short _IdDettaglio;
		string _TipoDocumento;
		string _NumeroDocumento;
		DateTime _DataDocumento;
		bool _fotoDoc;

		[Obsolete]
		public DocumentFragment(short idOp, short IdDettaglio, string TipoDocumento, string NumeroDocumento, DateTime DataDocumento, bool fotoDocumento)
		{
			_IdOp = idOp;
			_IdDettaglio = IdDettaglio;
			_TipoDocumento = TipoDocumento;
			_NumeroDocumento = NumeroDocumento;
			_DataDocumento = DataDocumento;
			_fotoDoc = fotoDocumento;
		}
		#endregion

		#region Class Events

		/// <summary>
		/// Takes no parameters, so a subscriber learns only that this document was completed.
		/// DelegateKO invokes it after both saves, and only when it is non-null.
		/// </summary>
		public delegate void CompletionCallback();
		/// <summary>
		/// Delegate utilizzato per eseguire istruzioni prima della chiusura
		/// del fragment.
		/// </summary>
		public CompletionCallback Completed;

		#endregion

		#region Class Variables
		/// <summary>
		/// Set in OnCreate by casting the host activity, so the host must be a MainActivity.
		/// CompleteProspettive uses it as the adapter context.
		/// </summary>
		MainActivity currentActivity;
		/// <summary>
		/// Root of the inflated layout. OnCreateView assigns it before calling CompleteProspettive
		/// and CompleteRecord, because both look up widgets through it.
		/// </summary>
		View view;
		#endregion

		#region Overrides
		[Obsolete]
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// OnCreate runs before OnCreateView, so this field is already set when the detail
			// adapter is built.
			currentActivity = (MainActivity)Activity;
		}

		[Obsolete]
		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
		}

		[Obsolete]
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment manager adds the returned view to the
			// container itself.
			view = inflater.Inflate(Resource.Layout.fragment_document, container, false);

			view.FindViewById<Button>(Resource.Id.exitButton).Click += CmdReturn;
			view.FindViewById<Button>(Resource.Id.addButton).Click += CmdAdd;
			view.FindViewById<Button>(Resource.Id.insertAnotherButton).Click += CmdInsertAnother;
			view.FindViewById<Button>(Resource.Id.addToPendingButton).Click += CmdAddToPending;

			// The item text and the detail rows both read this item, which is looked up by
			// operation id and detail id.
			AppState2.Item item = AppState2.FindItem(_IdOp, _IdDettaglio);
			view.FindViewById<TextView>(Resource.Id.itemText).Text = ViewHelper.Localize(StringResources.Lookup(24546)) + StringResources.Lookup(24553) + item.Description;
			// Both calls read the view field, so they must stay after the inflate above.
			CompleteProspettive(item);
			CompleteRecord();
			return view;
		}

		/// <summary>
		/// Every outcome path below ends in DelegateKO once its outcome is saved, so the document
		/// is done, Completed runs and this screen is popped whether the user confirms on a single
		/// screen or finishes the wizard.
		/// </summary>
		[Obsolete]
		private void CmdReturn (object sender, EventArgs e)
		{
			// Leaves without saving anything and without calling Completed, so the document stays
			// as it was in AppState2.
			FragmentNavigator.Pop();
		}

		/// <summary>
		/// The outcome element carries all six constructor values. Orientation 0 shows
		/// ResultDialogFragment and any other value runs the wizard's third mode; either way the
		/// callback ends in DelegateKO.
		/// </summary>
		private void CmdAdd(object sender, EventArgs e)
		{
			List<Structs.ElementoDaEsitare> eleByDetails = new List<Structs.ElementoDaEsitare>();

			Structs.ElementoDaEsitare elementoDaEsitare = new Structs.ElementoDaEsitare();
			elementoDaEsitare.DocumentoNumero = _NumeroDocumento;
			elementoDaEsitare.AcquisizioneFotoDocumento = _fotoDoc;
			elementoDaEsitare.IdOperazione = _IdOp;
			elementoDaEsitare.IdDettaglio = _IdDettaglio;
			elementoDaEsitare.DocumentoTipo = _TipoDocumento;
			elementoDaEsitare.DocumentoData = _DataDocumento;

			eleByDetails.Add(elementoDaEsitare);

			if (FeatureFlags.CurrentOrientation == 0)
			{
				FragmentNavigator.Push(new ResultDialogFragment(eleByDetails) { OnRetry = CmdSendDetailDoc });
			}
			else
			{ 
				WizardController op = new WizardController();
				op.Completed = CmdCompleteProspettive;
				op.LoadItemsThirdMode(eleByDetails);
			}
		}

		/// <summary>
		/// Reached when the result dialog calls OnRetry. It closes this document the same way as
		/// the wizard path does.
		/// </summary>
		private void CmdSendDetailDoc()
		{
			DelegateKO();
		}

		/// <summary>
		/// Builds the same element as CmdAdd, but orientation 0 shows ConfirmationDialogFragment
		/// and any other value runs the wizard's second mode.
		/// </summary>
		private void CmdInsertAnother (object sender, EventArgs e)
		{
			List<Structs.ElementoDaEsitare> eleByDetails = new List<Structs.ElementoDaEsitare>();

			Structs.ElementoDaEsitare elementoDaEsitare = new Structs.ElementoDaEsitare();
			elementoDaEsitare.DocumentoNumero = _NumeroDocumento;
			elementoDaEsitare.AcquisizioneFotoDocumento = _fotoDoc;
			elementoDaEsitare.IdOperazione = _IdOp;
			elementoDaEsitare.IdDettaglio = _IdDettaglio;
			elementoDaEsitare.DocumentoTipo = _TipoDocumento;
			elementoDaEsitare.DocumentoData = _DataDocumento;
			
			eleByDetails.Add(elementoDaEsitare);

			if (FeatureFlags.CurrentOrientation == 0)
			{
				FragmentNavigator.Push(new ConfirmationDialogFragment(eleByDetails) { OnCancel = CmdCloseImpPreviwOp }); 
			}
			else
			{
				WizardController op = new WizardController();
				op.Completed = CmdCloseImpPreviwOp2;
				op.LoadItemsSecondMode(eleByDetails);
			}
		}
		/// <summary>
		/// The confirmation dialog's OnCancel leads here and the second-mode wizard's Completed
		/// leads to the twin below. So even cancelling that dialog marks the document done.
		/// </summary>
		private void CmdCloseImpPreviwOp()
		{
			DelegateKO();
		}
		private void CmdCloseImpPreviwOp2()
		{
			DelegateKO();
		}
		private void CmdCompleteProspettive()
		{
			DelegateKO();
		}

		/// <summary>
		/// Builds the same element again; orientation 0 shows ValidationDialogFragment and any
		/// other value runs the wizard's first mode.
		/// </summary>
		[Obsolete]
		private void CmdAddToPending (object sender, EventArgs e)
		{
			List<Structs.ElementoDaEsitare> eleByDetails = new List<Structs.ElementoDaEsitare>();

			Structs.ElementoDaEsitare elementoDaEsitare = new Structs.ElementoDaEsitare();
			elementoDaEsitare.DocumentoNumero = _NumeroDocumento;
			elementoDaEsitare.AcquisizioneFotoDocumento = _fotoDoc;
			elementoDaEsitare.IdOperazione = _IdOp;
			elementoDaEsitare.IdDettaglio = _IdDettaglio;
			elementoDaEsitare.DocumentoTipo = _TipoDocumento;
			elementoDaEsitare.DocumentoData = _DataDocumento;
			
			eleByDetails.Add(elementoDaEsitare);
			
			if (FeatureFlags.CurrentOrientation == 0)
			{
				FragmentNavigator.Push(new ValidationDialogFragment(eleByDetails) { OnDone = CmdCancelDetailDoc });
			}
			else
			{
				WizardController op = new WizardController();
				op.Completed = CmdCompleteCarica;
				op.LoadItemsFirstMode(eleByDetails);
			}
		}
		
		/// <summary>
		/// OnDone of the validation dialog leads here and Completed of the first-mode wizard leads
		/// to the method below. Both close the document through DelegateKO.
		/// </summary>
		private void CmdCancelDetailDoc()
		{
			DelegateKO();
		}

		private void CmdCompleteCarica()
		{
			DelegateKO();
		}

		/// <summary>
		/// Common end of all six outcome callbacks, whether a dialog or a wizard was used.
		/// </summary>
		private void DelegateKO()
		{
			// The document leaves the open ones: its detail is no longer required and its item is
			// checked, in the state kept on the device.
			AppState2.SaveDetails(_IdOp, _IdDettaglio, _TipoDocumento, _NumeroDocumento, AppState2.ItemKind.None);
			AppState2.SaveCheckStates(_IdOp, _IdDettaglio, AppState2.CheckState.Checked);
			// Completed runs after both saves and before Pop, so a subscriber reads the updated
			// state while this fragment is still on the stack.
			if (Completed != null)
				Completed();
			FragmentNavigator.Pop();
		}

		/// <summary>
		/// Builds the rows in a fixed order, with separators between sections: title, document
		/// fields, article and packing fields, contract, theme-dependent totals and remarks. It
		/// then binds them to the list view.
		/// </summary>
		private void CompleteProspettive (AppState2.Item item)
		{
			DetailsBuilder builder = new DetailsBuilder ();

			// This type comparison picks the title value here, and the same comparison below picks
			// the labels for address and notes.
			if (item.DocumentType == StringResources.Lookup (22685))
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (22703)), ViewHelper.Localize (StringResources.Lookup (22718)).ToUpper (), true);
			else
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (22703)), ViewHelper.Localize (StringResources.Lookup (22859)).ToUpper (), true);

			builder.AddSeparator ();

			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (22973)), item.DeliveredGoods, false);
			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23103)), item.DocumentNumber, false);
			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (22954)), item.DocumentCode, false);
			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23074)), item.Reference, false);
			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23026)), item.RejectedGoods, false);
			if (item.DocumentType == StringResources.Lookup (22685))
			{
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23121)), item.Address, false);
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23146)), item.Notes, false);
			}
			else
			{
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23169)), item.Address, false);
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23310)), item.Notes, false);
			}

			builder.AddSeparator ();

			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23458)), item.ArticleCode, false);
			// Pieces per pack and packages are cast to int before being added, while volume and
			// weight go through the overload that also takes 2.
			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23482)), (int)item.PiecesPerPack, false);
			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23470)), (int)item.Packages, false);
			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (23525)), item.Volume, 2, false);
			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21505)), item.Weight, 2, false);

			// Packing rows appear only when a quantity is non-zero. The main and alternative pairs
			// share their labels, so when both quantities are set the same two captions appear
			// twice.
			if (item.PackQuantity != 0m)
			{
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21516)), item.PackUnit, false);
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21548)), item.PackQuantity, 2, false);
			}
			if (item.AltPackQuantity != 0m)
			{
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21516)), item.AltPackUnit, false);
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21548)), item.AltPackQuantity, 2, false);
			}

			builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21579)), item.Contract, false);

			// In the dark theme, the detail stored under this exact document key, including its
			// date, adds code, reference, place and notes.
			if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark)
			{
				AppState2.Detail detail = AppState2.FindDetail (_IdOp, _IdDettaglio, _TipoDocumento, _NumeroDocumento, _DataDocumento);
				builder.AddSeparator ();
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21648)), detail.Code, false);
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21670)), detail.Reference, false);
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21634)), detail.Place, false);
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21690)), detail.Notes, false);
			}

			// Repeats the same lookup. The totals block is added only when Amount is non-zero; for
			// example, an Amount of 0 shows none of its four rows.
			if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark)
			{
				AppState2.Detail detailTotals = AppState2.FindDetail (_IdOp, _IdDettaglio, _TipoDocumento, _NumeroDocumento, _DataDocumento);
				if (detailTotals.Amount != 0m)
				{
					builder.AddSeparator ();
					builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21736)), detailTotals.Kind, true);
					builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21754)), detailTotals.Amount, 2, true);
					builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21769)), detailTotals.Total, 2, true);
					builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21797)), Dialogs.DescribeFlags (TextParser.ToBool (detailTotals.FirstFlag), TextParser.ToBool (detailTotals.SecondFlag), TextParser.ToBool (detailTotals.ThirdFlag)), true);
				}
			}

			// In the custom theme, the totals come from parsing item.ExtraInfo rather than from a
			// stored detail.
			if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Custom)
			{
				bool found = false;
				bool empty = false;
				string kind = "";
				decimal amount = 0m;
				decimal total = 0m;
				bool firstFlag = false;
				bool secondFlag = false;
				bool thirdFlag = false;
				// ParseFlags fills these locals by ref; any local it does not set keeps the
				// default assigned above.
				Dialogs.ParseFlags (item.ExtraInfo, ref found, ref empty, ref kind, ref amount, ref total, ref firstFlag, ref thirdFlag, ref secondFlag);
				// Nothing is added while found stays false. When empty is set, a single kind row
				// with a fixed caption replaces the four totals rows.
				if (found)
				{
					builder.AddSeparator ();
					if (empty)
					{
						builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21736)), ViewHelper.Localize (StringResources.Lookup (21823)), true);
					}
					else
					{
						builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21736)), kind, true);
						builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21754)), amount, 2, true);
						builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21769)), total, 2, true);
						builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21797)), Dialogs.DescribeFlags (firstFlag, secondFlag, thirdFlag), true);
					}
				}
			}

			// Remarks get their own section only when HasText accepts them.
			if (TextParser.HasText (item.Remarks))
			{
				builder.AddSeparator ();
				builder.AddRow (ViewHelper.Localize (StringResources.Lookup (21843)), item.Remarks, false);
			}

			// Binding happens last, after every row has been added to the builder.
			ListView listView = view.FindViewById<ListView> (Resource.Id.detailListView);
			listView.Adapter = new DetailAdapter (currentActivity, builder.Rows, 180, 140);
		}
		#endregion
		#region Utility Methods
		/// <summary>
		/// Sets the heading according to the theme and sets the captions of the three outcome
		/// buttons. The exit button is not relabelled here.
		/// </summary>
		void CompleteRecord ()
		{

			if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark)
			{
				ViewHelper.SetText(view, Resource.Id.headingText, StringResources.Lookup(20783));
			}
			else
			{
				ViewHelper.SetText(view, Resource.Id.headingText, StringResources.Lookup(20821));
			}
			ViewHelper.SetButtonText(view, Resource.Id.addToPendingButton, StringResources.Lookup(20840));
			ViewHelper.SetButtonText(view, Resource.Id.insertAnotherButton, StringResources.Lookup(20891));
			ViewHelper.SetButtonText(view, Resource.Id.addButton, StringResources.Lookup(20864));
		}
		#endregion
	}

#pragma warning restore 618
