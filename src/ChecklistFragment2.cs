/*
 * Builds a job hub screen for the current AppState2 record. OnCreateView inflates the layout,
 * writes two heading lines, hides or shows each button from the role and FeatureFlags, and fills a
 * details list through RefreshDetails. Most buttons push a child fragment that is handed one of
 * this fragment's lists; its callback copies the returned entries back, recolours the button and
 * rebuilds the details. Confirm picks a caption, may open a ChecklistFragment first, then runs
 * SaveAll on a thread-pool thread and, on success, replaces the screen according to the saved
 * record's type. The data service is bound in OnStart and unbound in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Views;
using Android.Widget;
using SelneRex.Classi;
using SelneRex.Structs;

/// <summary>
/// Flags and counters are recomputed on every OnCreateView, while the five entry lists are created
/// with the instance and are never reset there, so their contents last as long as this fragment
/// object.
/// </summary>
[Obsolete]
internal class ChecklistFragment2 : Android.App.Fragment
{
	#region Declarations
	/// <summary>
	/// Set in OnCreate by a cast, which throws InvalidCastException if the host activity is not a
	/// MainActivity; every RunOnUiThread call and every exporter call goes through it.
	/// </summary>
	private MainActivity myActivity = null;
	/// <summary>
	/// Root view from OnCreateView; click handlers, callbacks and RefreshDetails look views up
	/// through it, so none of them may run before the view exists.
	/// </summary>
	private Android.Views.View myContainer = null;
	/// <summary>
	/// True when at least one document was counted, open or closed; ButtonConfirm_Click reads it
	/// even when the documents button is hidden because none are open.
	/// </summary>
	private bool myHasDocuments = false;
	/// <summary>
	/// Filled only for the Assignee role with a non-Light theme; every other case leaves both
	/// counts at zero.
	/// </summary>
	private int myOpenDocuments = 0;
	private int myClosedDocuments = 0;
	/// <summary>
	/// Set once in OnCreateView and read later by RefreshDetails to decide which count rows appear.
	/// Materials and quantities are also read by ButtonConfirm_Click when it picks the Observer
	/// caption.
	/// </summary>
	private bool myQuantitiesEnabled = false;
	private bool myReadingsEnabled = false;
	private bool mySelectionEnabled = false;
	private bool mySummaryEnabled = false;
	private bool myPhotosEnabled = false;
	private bool myMaterialsEnabled = false;
	private bool myHistoryEnabled = false;
	private bool myDetailsEnabled = false;

	/// <summary>
	/// ResolveServicePackage runs in OnCreate, which comes before the bind in OnStart; SendPoints
	/// is used by the navigate button.
	/// </summary>
	private DataService myDataService = new DataService();
	/// <summary>
	/// Each list is handed by reference to its child fragment; the matching callback clears it and
	/// refills it, so the field keeps the same list object.
	/// </summary>
	private List<ItemRef> myItemRefs = new List<ItemRef>();
	private List<MaterialEntry> myMaterials = new List<MaterialEntry>();
	private List<QuantityEntry> myQuantities = new List<QuantityEntry>();
	private List<PhotoEntry> myPhotos = new List<PhotoEntry>();
	private List<ReadingEntry> myReadings = new List<ReadingEntry>();
	/// <summary>
	/// Set to Lookup(299) on the pickup path or Lookup(281) on the delivery path, and passed to the
	/// materials gallery.
	/// </summary>
	private string myMaterialsKind = "";
	/// <summary>
	/// Caption shown on the confirm button; OpenChecklist passes it to ChecklistFragment next to
	/// the separate caption that the click handler computes.
	/// </summary>
	private string myConfirmCaption = "";
	#endregion

	#region Overriden Methods
	[Obsolete]
	public override void OnCreate(Android.OS.Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
		// Cast here, before OnStart runs, so the bind in OnStart has an activity to use.
		myActivity = (MainActivity)Activity;
		myDataService.ResolveServicePackage(myActivity);
	}

	[Obsolete]
	public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
	{
		base.OnActivityCreated(savedInstanceState);
	}

	[Obsolete]
	public override void OnStart()
	{
		base.OnStart();
		// Paired with UnbindService2 in OnDestroy.
		myDataService.BindService2(myActivity);
	}

	[Obsolete]
	public override void OnDestroy()
	{
		base.OnDestroy();
		myDataService.UnbindService2(myActivity);
	}

	[Obsolete]
	public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
	{
		// attachToRoot is false because the fragment framework attaches the returned view itself.
		myContainer = inflater.Inflate(Resource.Layout.fragment_job_hub, container, false);
		// The view found by headingText gets the service and role line built below; the one found
		// by itemText gets the screen title.
		TextView in_Seconda_Riga = myContainer.FindViewById<TextView>(Resource.Id.headingText);
		TextView in_Prima_Riga = myContainer.FindViewById<TextView>(Resource.Id.itemText);
		Button exitButton = myContainer.FindViewById<Button>(Resource.Id.exitButton);
		Button buttonConfirm = myContainer.FindViewById<Button>(Resource.Id.buttonConfirm);
		Button in_Attrezzature = myContainer.FindViewById<Button>(Resource.Id.equipmentButton);
		Button buttonSummary = myContainer.FindViewById<Button>(Resource.Id.buttonSummary);
		Button buttonDocuments = myContainer.FindViewById<Button>(Resource.Id.buttonDocuments);
		Button buttonNavigate = myContainer.FindViewById<Button>(Resource.Id.buttonNavigate);
		Button buttonQuantities = myContainer.FindViewById<Button>(Resource.Id.buttonQuantities);
		Button buttonSelection = myContainer.FindViewById<Button>(Resource.Id.buttonSelection);
		Button buttonMaterials = myContainer.FindViewById<Button>(Resource.Id.buttonMaterials);
		Button buttonHistory = myContainer.FindViewById<Button>(Resource.Id.buttonHistory);
		Button buttonPhotos = myContainer.FindViewById<Button>(Resource.Id.imagesButton);
		Button buttonReadings = myContainer.FindViewById<Button>(Resource.Id.buttonReadings);
		Button buttonDetails = myContainer.FindViewById<Button>(Resource.Id.buttonDetails);

		// Handlers are attached to the buttons of the newly inflated view, so each view creation
		// wires its own set.
		exitButton.Click += ExitButton_Click;
		buttonConfirm.Click += ButtonConfirm_Click;
		in_Attrezzature.Click += InAttrezzature_Click;
		buttonSummary.Click += ButtonSummary_Click;
		buttonDocuments.Click += ButtonDocuments_Click;
		buttonNavigate.Click += ButtonNavigate_Click;
		buttonQuantities.Click += ButtonQuantities_Click;
		buttonSelection.Click += ButtonSelection_Click;
		buttonMaterials.Click += ButtonMaterials_Click;
		buttonHistory.Click += ButtonHistory_Click;
		buttonPhotos.Click += ButtonPhotos_Click;
		buttonReadings.Click += ButtonReadings_Click;
		buttonDetails.Click += ButtonDetails_Click;

		in_Prima_Riga.Text = Dialogs.FormatTitle(AppState.ScreenTitle);

		// Record and role are read again from AppState2 by every handler rather than cached, so
		// handlers see any change made by child screens.
		AppState2.Record myUser = AppState2.GetFirstRecord();
		AppState2.Role myServizio = AppState2.GetFirstRole();

		// The four conditions cover each pickup/delivery combination exactly once, so exactly one
		// branch sets BuffStr. Example: IsPickup true and IsDelivery false selects Lookup(13910).
		string BuffStr = "";
		if (myUser.IsPickup && myUser.IsDelivery)
			BuffStr = ViewHelper.Translate(StringResources.Lookup(13861));
		if (myUser.IsPickup && !myUser.IsDelivery)
			BuffStr = ViewHelper.Translate(StringResources.Lookup(13910));
		if (!myUser.IsPickup && myUser.IsDelivery)
			BuffStr = ViewHelper.Translate(StringResources.Lookup(13944));
		if (!myUser.IsPickup && !myUser.IsDelivery)
			BuffStr = ViewHelper.Translate(StringResources.Lookup(14044));

		// Appends the Lookup(14067) text and the role name; a role outside the four cases leaves
		// only the service text.
		switch (myServizio)
		{
			case AppState2.Role.Author:
				BuffStr += StringResources.Lookup(14067) + ViewHelper.Translate(StringResources.Lookup(12776));
				break;
			case AppState2.Role.Approver:
				BuffStr += StringResources.Lookup(14067) + ViewHelper.Translate(StringResources.Lookup(12791));
				break;
			case AppState2.Role.Assignee:
				BuffStr += StringResources.Lookup(14067) + ViewHelper.Translate(StringResources.Lookup(12802));
				break;
			case AppState2.Role.Observer:
				BuffStr += StringResources.Lookup(14067) + ViewHelper.Translate(StringResources.Lookup(12811));
				break;
		}
		in_Seconda_Riga.Text = BuffStr;

		// The per-role caption is the base; only Approver and Assignee get a pickup/delivery
		// suffix.
		myConfirmCaption = "";
		switch (myServizio)
		{
			case AppState2.Role.Author:
				myConfirmCaption = ViewHelper.Translate(StringResources.Lookup(12820));
				break;
			case AppState2.Role.Approver:
				myConfirmCaption = ViewHelper.Translate(StringResources.Lookup(12839));
				break;
			case AppState2.Role.Assignee:
				myConfirmCaption = ViewHelper.Translate(StringResources.Lookup(2251));
				break;
			case AppState2.Role.Observer:
				myConfirmCaption = ViewHelper.Translate(StringResources.Lookup(1188));
				break;
		}
		// Both flags append Lookup(1230), pickup only appends the lowercased Lookup(13910) text
		// and delivery only the lowercased Lookup(13944) text; with neither flag nothing is
		// appended.
		if (myServizio == AppState2.Role.Approver || myServizio == AppState2.Role.Assignee)
		{
			if (myUser.IsPickup)
			{
				if (myUser.IsDelivery)
					myConfirmCaption += StringResources.Lookup(1201) + ViewHelper.Translate(StringResources.Lookup(1230));
				else
					myConfirmCaption += StringResources.Lookup(1201) + ViewHelper.Translate(StringResources.Lookup(13910)).ToLower();
			}
			else if (myUser.IsDelivery)
				myConfirmCaption += StringResources.Lookup(1201) + ViewHelper.Translate(StringResources.Lookup(13944)).ToLower();
		}
		buttonConfirm.Text = myConfirmCaption;

		// Counts documents for the Assignee in a non-Light theme. Dark counts the required details
		// of active Lookup(281) items, and Classic counts the active Lookup(281) items themselves.
		// Example (Dark): two active items, each with one required detail, Status 0 on one and 1
		// on the other, give open 1 and closed 1, so the button is shown.
		myHasDocuments = false;
		myOpenDocuments = 0;
		myClosedDocuments = 0;
		if (FeatureFlags.CurrentTheme != FeatureFlags.ThemeKind.Light && myServizio == AppState2.Role.Assignee)
		{
			if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark)
			{
				if (myUser.HasChecklist)
				{
					foreach (AppState2.Item item in myUser.Items)
					{
						if (item.TypeCode == StringResources.Lookup(281) && item.IsActive)
						{
							foreach (AppState2.Detail detail in item.Details)
							{
								if (detail.IsRequired)
								{
									// A status whose integer value is 0 counts as open; any other
									// value counts as closed.
									if ((int)detail.Status == 0)
										myOpenDocuments++;
									else
										myClosedDocuments++;
								}
							}
						}
					}
				}
				else
					myOpenDocuments = 0;
			}
			if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Classic)
			{
				if (myUser.HasChecklist)
				{
					foreach (AppState2.Item item in myUser.Items)
					{
						if (item.TypeCode == StringResources.Lookup(281) && item.IsActive)
						{
							// Classic reads the item's own State with the same zero-is-open rule.
							if ((int)item.State == 0)
								myOpenDocuments++;
							else
								myClosedDocuments++;
						}
					}
				}
				else
					myOpenDocuments = 0;
			}
		}
		// The button is visible only with at least one open document. With only closed ones it is
		// hidden, but myHasDocuments stays true for the confirm check.
		if (myOpenDocuments != 0 || myClosedDocuments != 0)
			myHasDocuments = true;
		if (!myHasDocuments)
			buttonDocuments.Visibility = Android.Views.ViewStates.Gone;
		else if (myOpenDocuments == 0)
			buttonDocuments.Visibility = Android.Views.ViewStates.Gone;
		else
			buttonDocuments.Visibility = Android.Views.ViewStates.Visible;

		mySummaryEnabled = false;
		// Summary exists only when IsSynced is set and the role is Assignee or Observer.
		if (FeatureFlags.IsSynced && (myServizio == AppState2.Role.Assignee || myServizio == AppState2.Role.Observer))
			mySummaryEnabled = true;
		if (!mySummaryEnabled)
			buttonSummary.Visibility = Android.Views.ViewStates.Gone;
		if (mySummaryEnabled)
		{
			// Background from the three counts. Example: all 10 and annotated 3 give a target of
			// 7; visible 7 picks 2131230917, visible 4 picks 2131230914, visible 0 picks
			// 2131230925. A visible count above the target matches no branch and keeps the
			// layout's background.
			int visibleItems = AppState2.CountVisibleItems();
			int annotatedItems = AppState2.CountAnnotatedItems();
			int allItems = AppState2.CountAllItems();
			if (visibleItems == 0)
				buttonSummary.SetBackgroundResource(2131230925);
			if (visibleItems > 0 && visibleItems == allItems - annotatedItems)
				buttonSummary.SetBackgroundResource(2131230917);
			if (visibleItems > 0 && visibleItems < allItems - annotatedItems)
				buttonSummary.SetBackgroundResource(2131230914);
		}

		myPhotosEnabled = false;
		// Photos need the Observer role and IsPinned or IsReversed. The loop only runs when the
		// record has items, so with zero items the button stays hidden even when IsPinned is set.
		if ((FeatureFlags.IsReversed || FeatureFlags.IsPinned) && myServizio == AppState2.Role.Observer)
		{
			foreach (AppState2.Item item in AppState2.GetFirstRecord().Items)
			{
				// IsPinned enables photos on the first item without looking at it.
				if (FeatureFlags.IsPinned)
				{
					myPhotosEnabled = true;
					break;
				}
				if (FeatureFlags.IsReversed)
				{
					// A Lookup(299) item is judged by its linked item. A missing link (Id 0) or a
					// linked item without details moves on with continue, so that item's own
					// details are not checked.
					if (item.TypeCode == StringResources.Lookup(299))
					{
						AppState2.Item linkedItem = AppState2.FindItemByKey(item.LinkedKey);
						if (linkedItem.Id == 0 || linkedItem.Details.Count == 0)
							continue;
						myPhotosEnabled = true;
						break;
					}
					// Any other item enables photos when it has at least one detail.
					if (item.Details.Count != 0)
					{
						myPhotosEnabled = true;
						break;
					}
				}
			}
		}
		if (!myPhotosEnabled)
			buttonPhotos.Visibility = Android.Views.ViewStates.Gone;

		mySelectionEnabled = false;
		// Selection needs IsConnecting, a pickup record and the Observer role.
		if (FeatureFlags.IsConnecting && myUser.IsPickup && myServizio == AppState2.Role.Observer)
			mySelectionEnabled = true;
		if (!mySelectionEnabled)
			buttonSelection.Visibility = Android.Views.ViewStates.Gone;

		myMaterialsEnabled = false;
		myMaterialsKind = "";
		// The pickup rule is tried first. The delivery rule applies only if materials are still
		// disabled, so a record with both flags and both phases non-zero gets the Lookup(299)
		// kind.
		if ((int)FeatureFlags.CurrentPhase != 0 && myUser.IsPickup && myServizio == AppState2.Role.Observer)
		{
			myMaterialsEnabled = true;
			myMaterialsKind = StringResources.Lookup(299);
		}
		if (!myMaterialsEnabled && (int)FeatureFlags.LastPhase != 0 && myUser.IsDelivery && myServizio == AppState2.Role.Observer)
		{
			myMaterialsEnabled = true;
			myMaterialsKind = StringResources.Lookup(281);
		}
		if (!myMaterialsEnabled)
			buttonMaterials.Visibility = Android.Views.ViewStates.Gone;

		myHistoryEnabled = false;
		// History is the only optional button here for the Assignee role, and it needs a delivery
		// record.
		if (FeatureFlags.IsHidden && myUser.IsDelivery && myServizio == AppState2.Role.Assignee)
			myHistoryEnabled = true;
		if (!myHistoryEnabled)
			buttonHistory.Visibility = Android.Views.ViewStates.Gone;

		myQuantitiesEnabled = false;
		// Quantities need IsConnected, a delivery record and the Observer role.
		if (FeatureFlags.IsConnected && myUser.IsDelivery && myServizio == AppState2.Role.Observer)
			myQuantitiesEnabled = true;
		if (!myQuantitiesEnabled)
			buttonQuantities.Visibility = Android.Views.ViewStates.Gone;

		myReadingsEnabled = false;
		// Readings are enabled by the first item that has any details; a record without items
		// keeps them off.
		if (FeatureFlags.IsDefault && myServizio == AppState2.Role.Observer)
		{
			foreach (AppState2.Item item in myUser.Items)
			{
				if (item.Details.Count != 0)
				{
					myReadingsEnabled = true;
					break;
				}
			}
		}
		if (!myReadingsEnabled)
			buttonReadings.Visibility = Android.Views.ViewStates.Gone;

		// The starting value is whether a debugger is attached, so without one the details button
		// is always hidden; the token fetch below can only clear the flag.
		myDetailsEnabled = System.Diagnostics.Debugger.IsAttached;
		if (FeatureFlags.IsLoggedIn)
		{
			// The fetch is synchronous inside OnCreateView and runs only when the stored token is
			// blank. A non-blank token is stored even when Fetch reports failure.
			if ((myServizio == AppState2.Role.Assignee || myServizio == AppState2.Role.Observer) && !TextParser.IsNotBlank(AppState.ServiceToken))
			{
				TokenFetcher myTokenFetcher = new TokenFetcher();
				if (!myTokenFetcher.Fetch(StringResources.Lookup(310)))
					myDetailsEnabled = false;
				if (TextParser.IsNotBlank(myTokenFetcher.Token))
					AppState.ServiceToken = myTokenFetcher.Token;
			}
			// The category-item background is set whenever IsLoggedIn is true, even if the button
			// is hidden just below.
			if (AppState2.CountCategoryItems() > 0)
				buttonDetails.SetBackgroundResource(2131230925);
		}
		if (!myDetailsEnabled || AppState.ServiceLevel == 0)
			buttonDetails.Visibility = Android.Views.ViewStates.Gone;

		// Must run after all the enabled flags are set, because RefreshDetails reads them to
		// choose rows.
		RefreshDetails();

		bool navigateEnabled = false;
		// Navigate is offered only to the Author role and only when IsFocused is set.
		if (FeatureFlags.IsFocused && myServizio == AppState2.Role.Author)
			navigateEnabled = true;
		if (navigateEnabled)
			buttonNavigate.Visibility = Android.Views.ViewStates.Visible;
		else
			buttonNavigate.Visibility = Android.Views.ViewStates.Gone;

		// Buttons are spread across the rows after the visibility changes above, so buttons set to
		// Gone take up no slot.
		// The hints go on before the spread, which detaches the hidden buttons.
		SetButtonHints();
		ButtonLayoutHelper.DistributeAcrossRows(myContainer.FindViewById<LinearLayout>(Resource.Id.buttonRow1), myContainer.FindViewById<LinearLayout>(Resource.Id.buttonRow2), myContainer.FindViewById<LinearLayout>(Resource.Id.buttonRow3));

		return myContainer;
	}
	#endregion

	#region My Custom Methods
	private void ExitButton_Click(object sender, EventArgs e)
	{
		// Same navigation as the Unknown record case after a save: the top two entries give way to
		// ExtrasFragment.
		FragmentNavigator.ReplaceTopTwo(new ExtrasFragment());
	}

	private void InAttrezzature_Click(object sender, EventArgs e)
	{
		FragmentNavigator.Push(new ItemDetailFragment());
	}

	/// <summary>
	/// Zero open documents does nothing. One opens that document directly with its detail id, type,
	/// number and date. More than one opens the list screen, which receives no documents from here.
	/// </summary>
	private void ButtonDocuments_Click(object sender, EventArgs e)
	{
		AppState2.Record myUser = AppState2.GetFirstRecord();
		List<ElementoDaEsitare> documents = OpenDocuments();

		if (documents.Count == 0)
			return;
		if (documents.Count == 1)
			FragmentNavigator.Push(new DocumentFragment(myUser.Id, documents[0].IdDettaglio, documents[0].DocumentoTipo, documents[0].DocumentoNumero, documents[0].DocumentoData, myUser.OrderCode) { Completed = new DocumentFragment.CompletionCallback(OnDocumentCompleted) });
		if (documents.Count > 1)
			FragmentNavigator.Push(new DocumentListFragment() { Completed = new DocumentListFragment.CompletionCallback(OnDocumentsCompleted) });
	}

	/// <summary>
	/// The current record's documents still waiting for an outcome, as the documents button and
	/// the document list count them: for the assignee, in the dark theme each required detail not
	/// yet done, in the classic theme each document item not yet checked.
	/// </summary>
	internal static List<ElementoDaEsitare> OpenDocuments()
	{
		// Static and read straight from AppState2, so it gives the current answer whenever it is
		// called. Light theme or any role other than Assignee returns an empty list.
		AppState2.Record myUser = AppState2.GetFirstRecord();
		AppState2.Role myServizio = AppState2.GetFirstRole();
		List<ElementoDaEsitare> documents = new List<ElementoDaEsitare>();

		if (FeatureFlags.CurrentTheme != FeatureFlags.ThemeKind.Light && myServizio == AppState2.Role.Assignee)
		{
			if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark)
			{
				foreach (AppState2.Item item in myUser.Items)
				{
					// Dark: skips inactive items and items whose type is not Lookup(58588), then
					// adds one entry per required detail whose status is zero.
					if (item.TypeCode != StringResources.Lookup(58588) || !item.IsActive)
						continue;
					foreach (AppState2.Detail detail in item.Details)
					{
						if (detail.IsRequired && (int)detail.Status == 0)
						{
							documents.Add(new ElementoDaEsitare { IdOperazione = myUser.Id, IdDettaglio = item.Id, DocumentoTipo = detail.Code, DocumentoNumero = detail.Description, DocumentoData = detail.Date });
						}
					}
				}
			}
			if (FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Classic)
			{
				foreach (AppState2.Item item in myUser.Items)
				{
					// Classic: one entry per matching item with state zero, carrying blank
					// document fields and DataOra.Blank.
					if (item.TypeCode == StringResources.Lookup(58588) && item.IsActive && (int)item.State == 0)
					{
						documents.Add(new ElementoDaEsitare { IdOperazione = myUser.Id, IdDettaglio = item.Id, DocumentoTipo = "", DocumentoNumero = "", DocumentoData = DataOra.Blank });
					}
				}
			}
		}
		return documents;
	}

	/// <summary>
	/// Both completion callbacks can arrive off the UI thread. The documents button stays enabled
	/// only while open documents remain.
	/// </summary>
	private void OnDocumentCompleted()
	{
		// Recomputes from AppState2 rather than from a count, so it reflects whatever the document
		// screen saved. Only Enabled changes; the Visibility from OnCreateView is left as it was.
		if (OpenDocuments().Count == 0)
		{
			myActivity.RunOnUiThread(() => myContainer.FindViewById<Button>(Resource.Id.buttonDocuments).Enabled = false);
			return;
		}
		myActivity.RunOnUiThread(() => myContainer.FindViewById<Button>(Resource.Id.buttonDocuments).Enabled = true);
	}

	/// <summary>
	/// Same rule as OnDocumentCompleted, wired to the list screen's callback.
	/// </summary>
	private void OnDocumentsCompleted()
	{
		if (OpenDocuments().Count == 0)
		{
			myActivity.RunOnUiThread(() => myContainer.FindViewById<Button>(Resource.Id.buttonDocuments).Enabled = false);
			return;
		}
		myActivity.RunOnUiThread(() => myContainer.FindViewById<Button>(Resource.Id.buttonDocuments).Enabled = true);
	}

	private void ButtonSummary_Click(object sender, EventArgs e)
	{
		AppState2.GetFirstRecord();
		AppState2.GetFirstRole();
		// On Android, RunOnUiThread runs the action at once when already on the UI thread, as a
		// click handler is.
		myActivity.RunOnUiThread(() => FragmentNavigator.Push(new SummaryPageFragment()));
	}

	private void ButtonDetails_Click(object sender, EventArgs e)
	{
		AppState2.GetFirstRecord();
		AppState2.GetFirstRole();
		myActivity.RunOnUiThread(() => FragmentNavigator.Push(new DetailsPageFragment()));
	}

	private void ButtonHistory_Click(object sender, EventArgs e)
	{
		AppState2.GetFirstRecord();
		AppState2.GetFirstRole();
		myActivity.RunOnUiThread(() => FragmentNavigator.Push(new HistoryPageFragment()));
	}

	private void ButtonQuantities_Click(object sender, EventArgs e)
	{
		// The catalog edits the shared quantities list and reports its selection back through
		// OnQuantitiesSelected.
		FragmentNavigator.Push(new CatalogFragment(myQuantities) { PageChanged = new CatalogFragment.PagesSelectedHandler(OnQuantitiesSelected) });
	}

	/// <summary>
	/// The copied count drives the button colour, the details row, the Observer confirm caption and
	/// the ReportDetail list in SaveAll.
	/// </summary>
	private void OnQuantitiesSelected(List<QuantityEntry> entries)
	{
		myQuantities.Clear();
		foreach (QuantityEntry entry in entries)
			myQuantities.Add(entry);
		UpdateButtonState(Resource.Id.buttonQuantities, myQuantities.Count);
		RefreshDetails();
	}

	private void ButtonSelection_Click(object sender, EventArgs e)
	{
		FragmentNavigator.Push(new ScanSelectionFragment(myItemRefs) { SelectionChanged = new ScanSelectionFragment.SelectionChangedHandler(OnSelectionChanged) });
	}

	/// <summary>
	/// Unlike the other callbacks, this one leaves the selection button's background unchanged and
	/// only rebuilds the details.
	/// </summary>
	private void OnSelectionChanged(List<ItemRef> entries)
	{
		myItemRefs.Clear();
		foreach (ItemRef entry in entries)
			myItemRefs.Add(entry);
		RefreshDetails();
	}

	private void ButtonMaterials_Click(object sender, EventArgs e)
	{
		// The gallery also receives the kind chosen in OnCreateView, either the pickup or the
		// delivery key.
		FragmentNavigator.Push(new ImageGalleryFragment(myMaterials, myMaterialsKind) { ItemsChanged = new ImageGalleryFragment.ListChangedHandler(OnMaterialsChanged) });
	}

	/// <summary>
	/// Material count feeds the details row and the Observer confirm caption; the entries become
	/// ReportEntry rows in SaveAll.
	/// </summary>
	private void OnMaterialsChanged(List<MaterialEntry> entries)
	{
		myMaterials.Clear();
		foreach (MaterialEntry entry in entries)
			myMaterials.Add(entry);
		UpdateButtonState(Resource.Id.buttonMaterials, myMaterials.Count);
		RefreshDetails();
	}

	private void ButtonPhotos_Click(object sender, EventArgs e)
	{
		FragmentNavigator.Push(new PhotoGalleryFragment(myPhotos) { SaveCallback_Instance = new PhotoGalleryFragment.SaveCallback(OnPhotosSaved) });
	}

	/// <summary>
	/// Photos are stored against the imagesButton id, which is the button created as buttonPhotos.
	/// </summary>
	private void OnPhotosSaved(List<PhotoEntry> entries)
	{
		myPhotos.Clear();
		foreach (PhotoEntry entry in entries)
			myPhotos.Add(entry);
		UpdateButtonState(Resource.Id.imagesButton, myPhotos.Count);
		RefreshDetails();
	}

	private void ButtonReadings_Click(object sender, EventArgs e)
	{
		FragmentNavigator.Push(new ItemScanFragment(myReadings) { ItemsHandler = new ItemScanFragment.ItemsCallback(OnReadingsChanged) });
	}

	/// <summary>
	/// Readings become ReportTask rows in SaveAll.
	/// </summary>
	private void OnReadingsChanged(List<ReadingEntry> entries)
	{
		myReadings.Clear();
		foreach (ReadingEntry entry in entries)
			myReadings.Add(entry);
		UpdateButtonState(Resource.Id.buttonReadings, myReadings.Count);
		RefreshDetails();
	}

	/// <summary>
	/// Zero picks 2131230917 and any other count 2131230925. Example: saving three photos sets
	/// 2131230925 on imagesButton, and returning an empty list sets 2131230917 again.
	/// </summary>
	private void UpdateButtonState(int buttonId, int count)
	{
		Button button = myContainer.FindViewById<Button>(buttonId);
		if (count == 0)
			button.SetBackgroundResource(2131230917);
		else
			button.SetBackgroundResource(2131230925);
	}

	private void ButtonNavigate_Click(object sender, EventArgs e)
	{
		AppState2.Record myUser = AppState2.GetFirstRecord();
		// A zero latitude or a zero longitude counts as no position; a message is shown and no
		// points are sent.
		if (myUser.Latitude == decimal.Zero || myUser.Longitude == decimal.Zero)
		{
			Dialogs.ShowMessage(myActivity, ViewHelper.Translate(StringResources.Lookup(59028)));
			return;
		}

		// Starts from the uppercased translated Lookup(59059) and appends each non-empty address
		// part after the Lookup(59064) separator. Example: Address and City set, PostalCode and
		// Province empty, gives label, separator, Address, separator, City.
		string label = ViewHelper.Translate(StringResources.Lookup(59059)).ToUpper();
		if (TextParser.HasText(myUser.Address))
			label = label + StringResources.Lookup(59064) + myUser.Address;
		if (TextParser.HasText(myUser.PostalCode))
			label = label + StringResources.Lookup(59064) + myUser.PostalCode;
		if (TextParser.HasText(myUser.City))
			label = label + StringResources.Lookup(59064) + myUser.City;
		if (TextParser.HasText(myUser.Province))
			label = label + StringResources.Lookup(59064) + myUser.Province;

		// One point per note comes first and the record's own point last, with decimal coordinates
		// converted to double.
		List<DataService.GeoPoint> points = new List<DataService.GeoPoint>();
		foreach (AppState2.Note note in myUser.Notes)
			points.Add(new DataService.GeoPoint { Label = note.Description, Latitude = (double)note.Latitude, Longitude = (double)note.Longitude });
		points.Add(new DataService.GeoPoint { Label = label, Latitude = (double)myUser.Latitude, Longitude = (double)myUser.Longitude });
		myDataService.SendPoints(myActivity, points);
	}

	private void ButtonConfirm_Click(object sender, EventArgs e)
	{
		string caption = "";
		// Computes the dialog caption, which is separate from myConfirmCaption. A role outside the
		// four cases leaves it empty.
		switch (AppState2.GetFirstRole())
		{
			case AppState2.Role.Author:
				caption = ViewHelper.Translate(StringResources.Lookup(59246));
				break;
			case AppState2.Role.Approver:
				caption = ViewHelper.Translate(StringResources.Lookup(59276));
				break;
			case AppState2.Role.Assignee:
				caption = ViewHelper.Translate(StringResources.Lookup(59324));
				break;
			case AppState2.Role.Observer:
				// The quantities check runs after the materials check and overwrites it, so with
				// both lists empty the quantities caption Lookup(57624) wins. With nothing
				// missing, Lookup(57552) is used.
				string missingKey = StringResources.Lookup(59353);
				if (myMaterialsEnabled && myMaterials.Count == 0)
					missingKey = StringResources.Lookup(59357);
				if (myQuantitiesEnabled && myQuantities.Count == 0)
					missingKey = StringResources.Lookup(59361);
				if (missingKey == StringResources.Lookup(59353))
					caption = ViewHelper.Translate(StringResources.Lookup(57552));
				else if (missingKey == StringResources.Lookup(59357))
					caption = ViewHelper.Translate(StringResources.Lookup(57593));
				else if (missingKey == StringResources.Lookup(59361))
					caption = ViewHelper.Translate(StringResources.Lookup(57624));
				break;
		}

		// Confirmation is blocked when documents exist, FeatureFlags.IsDirty is false and
		// AppState2.HasNoErrors() is false; a message is shown instead of saving.
		if (myHasDocuments && !FeatureFlags.IsDirty && !AppState2.HasNoErrors())
		{
			Dialogs.ShowMessage(myActivity, ViewHelper.Translate(StringResources.Lookup(57659)));
			return;
		}

		// For the Author with IsLocal set, an applicable checklist replaces the plain confirm
		// dialog. A None mode falls through to the later checks.
		if (FeatureFlags.IsLocal && AppState2.GetFirstRole() == AppState2.Role.Author)
		{
			Dialogs.FilterMode mode = ResolveFilterMode(AppState2.GetFirstRecord(), Dialogs.FilterMode.AuthorPickup, Dialogs.FilterMode.AuthorDelivery, Dialogs.FilterMode.AuthorBoth);
			if (mode != Dialogs.FilterMode.None)
			{
				OpenChecklist(mode, caption);
				return;
			}
		}

		// For the Observer with IsRemote set, the same rule applies with the observer modes.
		if (FeatureFlags.IsRemote && AppState2.GetFirstRole() == AppState2.Role.Observer)
		{
			Dialogs.FilterMode mode = ResolveFilterMode(AppState2.GetFirstRecord(), Dialogs.FilterMode.ObserverPickup, Dialogs.FilterMode.ObserverDelivery, Dialogs.FilterMode.ObserverBoth);
			if (mode != Dialogs.FilterMode.None)
			{
				OpenChecklist(mode, caption);
				return;
			}
		}

		// No checklist applied, so a yes/no dialog leads to OnConfirmed and a save without
		// checklist data.
		new ConfirmDialogLauncher { PositiveCallback = new ConfirmDialogLauncher.PositiveHandler(OnConfirmed) }.ShowConfirm(myActivity, caption);
	}

	/// <summary>
	/// At most one branch runs because the three combinations exclude each other. A record with
	/// neither pickup nor delivery returns None.
	/// </summary>
	private static Dialogs.FilterMode ResolveFilterMode(AppState2.Record record, Dialogs.FilterMode pickupMode, Dialogs.FilterMode deliveryMode, Dialogs.FilterMode bothMode)
	{
		Dialogs.FilterMode mode = Dialogs.FilterMode.None;
		if (record.IsPickup && !record.IsDelivery)
			mode = ApplyChecklistFilter(mode, pickupMode);
		if (!record.IsPickup && record.IsDelivery)
			mode = ApplyChecklistFilter(mode, deliveryMode);
		if (record.IsPickup && record.IsDelivery)
			mode = ApplyChecklistFilter(mode, bothMode);
		return mode;
	}

	/// <summary>
	/// Returns the candidate when it applies to either the start or the end checklist, otherwise
	/// current unchanged. MiddleChecklist is only passed along by OpenChecklist.
	/// </summary>
	private static Dialogs.FilterMode ApplyChecklistFilter(Dialogs.FilterMode current, Dialogs.FilterMode candidate)
	{
		if (TextParser.IsNotBlank(AppState.StartChecklist) && Dialogs.ChecklistApplies(candidate, AppState.StartChecklist))
			current = candidate;
		if (TextParser.IsNotBlank(AppState.EndChecklist) && Dialogs.ChecklistApplies(candidate, AppState.EndChecklist))
			current = candidate;
		return current;
	}

	private void OpenChecklist(Dialogs.FilterMode mode, string caption)
	{
		// Both captions travel with the checklist, and submission returns through
		// OnChecklistSubmitted.
		FragmentNavigator.Push(new ChecklistFragment(mode, AppState.ChecklistSettings, AppState.StartChecklist, AppState.MiddleChecklist, AppState.EndChecklist, caption, myConfirmCaption) { OnSubmit = new ChecklistFragment.SubmitCallback(OnChecklistSubmitted) });
	}

	private void OnChecklistSubmitted(List<ElementoCheckListValorizzato> values, List<Immagine> images, string note)
	{
		// The save runs on a thread-pool thread. The overlay lives for the whole of
		// SaveAndContinue and is disposed even if it throws.
		ThreadPool.QueueUserWorkItem(o =>
		{
			using (new LoadingOverlay(myActivity))
			{
				SaveAndContinue(values, images, note);
			}
		});
	}

	private void OnConfirmed()
	{
		// Same path as a checklist submission but with empty values, images and note.
		ThreadPool.QueueUserWorkItem(o =>
		{
			using (new LoadingOverlay(myActivity))
			{
				SaveAndContinue(new List<ElementoCheckListValorizzato>(), new List<Immagine>(), "");
			}
		});
	}

	private void SaveAndContinue(List<ElementoCheckListValorizzato> values, List<Immagine> images, string note)
	{
		// Off the UI thread, so every view change is posted with RunOnUiThread. Confirm stays
		// disabled during the save and is re-enabled only on failure.
		myActivity.RunOnUiThread(() => myContainer.FindViewById<Button>(Resource.Id.buttonConfirm).Enabled = false);
		if (!SaveAll(values, images, note))
		{
			myActivity.RunOnUiThread(() => myContainer.FindViewById<Button>(Resource.Id.buttonConfirm).Enabled = true);
			return;
		}

		// The next screen depends on the record type after the save. A Closed record reloads this
		// same fragment for the next job, and Unknown replaces the top two entries. The screens
		// change on the UI thread.
		myActivity.RunOnUiThread(() =>
		{
			// A record type outside the four cases changes no screen, and the confirm button stays
			// disabled.
			switch (AppState2.GetFirstRecord().Type)
			{
				case AppState2.RecordType.Open:
					FragmentNavigator.ReplaceTop(new OrderSummaryFragment());
					break;
				case AppState2.RecordType.Closed:
					FragmentNavigator.ReplaceTop(new ChecklistFragment2());
					break;
				case AppState2.RecordType.Pending:
					FragmentNavigator.ReplaceTop(new SummaryFragment());
					break;
				case AppState2.RecordType.Unknown:
					FragmentNavigator.ReplaceTopTwo(new ExtrasFragment());
					break;
			}
		});
	}

	/// <summary>
	/// Runs a distance report first when needed, then the block for the current role, then
	/// ApplyStatuses. Every failure shows the error on the UI thread and returns false at once, so
	/// no later step runs.
	/// </summary>
	private bool SaveAll(List<ElementoCheckListValorizzato> values, List<Immagine> images, string note)
	{
		// Needs IsQueued and all four coordinates non-zero. Example: a Distance result of 1500
		// exports a report with 1500 and the role's kind, while 800 skips the export.
		if (FeatureFlags.IsQueued && AppState.CurrentLatitude != decimal.Zero && AppState.CurrentLongitude != decimal.Zero && AppState2.GetFirstRecord().Latitude != decimal.Zero && AppState2.GetFirstRecord().Longitude != decimal.Zero)
		{
			double distance = Dialogs.Distance(AppState.CurrentLatitude, AppState.CurrentLongitude, AppState2.GetFirstRecord().Latitude, AppState2.GetFirstRecord().Longitude);
			if (distance > 1000d)
			{
				string reportKind = "";
				switch (AppState2.GetFirstRole())
				{
					case AppState2.Role.Author:
						reportKind = StringResources.Lookup(64307);
						break;
					case AppState2.Role.Approver:
						reportKind = StringResources.Lookup(64443);
						break;
					case AppState2.Role.Assignee:
						reportKind = StringResources.Lookup(62678);
						break;
					case AppState2.Role.Observer:
						reportKind = StringResources.Lookup(62701);
						break;
				}
				ReportDataExporter exporter = new ReportDataExporter();
				if (!exporter.ExportReportData(myActivity, AppState2.GetFirstRecord().Id, (decimal)distance, AppState2.GetFirstRecord().Latitude, AppState2.GetFirstRecord().Longitude, reportKind))
				{
					myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
					return false;
				}
			}
		}

		// Author writes the submitted checklist, then runs any step that ResolveValidationMode
		// assigns to the Checklist owner, in the order report file, activity file, send.
		if (AppState2.GetFirstRole() == AppState2.Role.Author)
		{
			ChecklistExporter checklistExporter = new ChecklistExporter();
			if (!checklistExporter.SaveChecklist(myActivity, AppState2.GetFirstRecord().Id, values, images, note))
			{
				myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
				return false;
			}
			// Example: only IsTagged set, so ReportFile resolves to Checklist and SaveReportStep
			// runs here after the checklist.
			if (ResolveValidationMode(ValidationMode.ReportFile) == ValidationMode.Checklist && !SaveReportStep())
				return false;
			if (ResolveValidationMode(ValidationMode.ActivityFile) == ValidationMode.Checklist && !SaveActivityStep())
				return false;
			if (ResolveValidationMode(ValidationMode.ReportSend) == ValidationMode.Checklist && !SendReportStep())
				return false;
		}

		// Approver writes the report file itself, with any step owned by ReportFile run before or
		// after it depending on that step's place in the chain.
		if (AppState2.GetFirstRole() == AppState2.Role.Approver)
		{
			// The checklist step comes before the report file, because a checklist owned by the
			// report-file step is saved first.
			if (ResolveValidationMode(ValidationMode.Checklist) == ValidationMode.ReportFile && !SaveChecklistStep())
				return false;
			ReportFileWriter reportWriter = new ReportFileWriter();
			if (!reportWriter.SaveReportFile(myActivity, AppState2.GetFirstRecord().Id))
			{
				myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
				return false;
			}
			if (ResolveValidationMode(ValidationMode.ActivityFile) == ValidationMode.ReportFile && !SaveActivityStep())
				return false;
			if (ResolveValidationMode(ValidationMode.ReportSend) == ValidationMode.ReportFile && !SendReportStep())
				return false;
		}

		// Assignee writes the activity file. Checklist and report steps owned by ActivityFile run
		// before it, and the send step after it.
		if (AppState2.GetFirstRole() == AppState2.Role.Assignee)
		{
			if (ResolveValidationMode(ValidationMode.Checklist) == ValidationMode.ActivityFile && !SaveChecklistStep())
				return false;
			if (ResolveValidationMode(ValidationMode.ReportFile) == ValidationMode.ActivityFile && !SaveReportStep())
				return false;
			ActivityFileWriter activityWriter = new ActivityFileWriter();
			if (!activityWriter.SaveActivityFile(myActivity, AppState2.GetFirstRecord().Id))
			{
				myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
				return false;
			}
			if (ResolveValidationMode(ValidationMode.ReportSend) == ValidationMode.ActivityFile && !SendReportStep())
				return false;
		}

		// Observer turns the five entry lists into report rows, runs the steps owned by
		// ReportSend, then sends everything with the submitted checklist data.
		if (AppState2.GetFirstRole() == AppState2.Role.Observer)
		{
			List<ReportSender.ReportHeader> headers = new List<ReportSender.ReportHeader>();
			foreach (ItemRef itemRef in myItemRefs)
				headers.Add(new ReportSender.ReportHeader { Id = itemRef.Id, Code = itemRef.Code });

			List<ReportSender.ReportEntry> entries = new List<ReportSender.ReportEntry>();
			foreach (MaterialEntry material in myMaterials)
				entries.Add(new ReportSender.ReportEntry { Id = material.Id, Name = material.Name, Label = material.Label, Date = material.Date, Count = material.Count, Images = material.Images });

			List<ReportSender.ReportDetail> details = new List<ReportSender.ReportDetail>();
			foreach (QuantityEntry quantity in myQuantities)
				details.Add(new ReportSender.ReportDetail { Id = quantity.Id, Number = quantity.Number, Name = quantity.Name, Amount = quantity.Amount });

			List<ReportSender.ReportPhoto> photos = new List<ReportSender.ReportPhoto>();
			foreach (PhotoEntry photo in myPhotos)
				photos.Add(new ReportSender.ReportPhoto { Id = photo.Id, Title = photo.Title, Kind = photo.Kind, Taken = photo.Taken, Thumbnail = photo.Thumbnail, Label = photo.Label, Location = photo.Location, FilePath = photo.FilePath });

			List<ReportSender.ReportTask> tasks = new List<ReportSender.ReportTask>();
			foreach (ReadingEntry reading in myReadings)
				tasks.Add(new ReportSender.ReportTask { Id = reading.Id, Title = reading.Title, Kind = reading.Kind, Created = reading.Created, Priority = reading.Priority });

			if (ResolveValidationMode(ValidationMode.Checklist) == ValidationMode.ReportSend && !SaveChecklistStep())
				return false;
			if (ResolveValidationMode(ValidationMode.ReportFile) == ValidationMode.ReportSend && !SaveReportStep())
				return false;
			if (ResolveValidationMode(ValidationMode.ActivityFile) == ValidationMode.ReportSend && !SaveActivityStep())
				return false;
			ReportSender sender = new ReportSender();
			if (!sender.SendReport(myActivity, AppState2.GetFirstRecord().Id, headers, entries, details, photos, tasks, values, images, note))
			{
				myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
				return false;
			}
		}

		// Runs only after every role step has succeeded.
		if (!AppState2.ApplyStatuses())
		{
			myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns true without saving when IsTagged is set, the same flag that ResolveValidationMode
	/// reads for the checklist step. Otherwise it saves an empty checklist.
	/// </summary>
	private bool SaveChecklistStep()
	{
		if (FeatureFlags.IsTagged)
			return true;
		ChecklistExporter exporter = new ChecklistExporter();
		if (!exporter.SaveChecklist(myActivity, AppState2.GetFirstRecord().Id, new List<ElementoCheckListValorizzato>(), new List<Immagine>(), ""))
		{
			myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
			return false;
		}
		return true;
	}

	/// <summary>
	/// IsSearching plays the same part for the report file that IsTagged plays for the checklist.
	/// </summary>
	private bool SaveReportStep()
	{
		if (FeatureFlags.IsSearching)
			return true;
		ReportFileWriter writer = new ReportFileWriter();
		if (!writer.SaveReportFile(myActivity, AppState2.GetFirstRecord().Id))
		{
			myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
			return false;
		}
		return true;
	}

	/// <summary>
	/// IsFiltered plays the same part for the activity file.
	/// </summary>
	private bool SaveActivityStep()
	{
		if (FeatureFlags.IsFiltered)
			return true;
		ActivityFileWriter writer = new ActivityFileWriter();
		if (!writer.SaveActivityFile(myActivity, AppState2.GetFirstRecord().Id))
		{
			myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
			return false;
		}
		return true;
	}

	/// <summary>
	/// IsSorted plays the same part for the send step, which sends all lists empty.
	/// </summary>
	private bool SendReportStep()
	{
		if (FeatureFlags.IsSorted)
			return true;
		ReportSender sender = new ReportSender();
		if (!sender.SendReport(myActivity, AppState2.GetFirstRecord().Id, new List<ReportSender.ReportHeader>(), new List<ReportSender.ReportEntry>(), new List<ReportSender.ReportDetail>(), new List<ReportSender.ReportPhoto>(), new List<ReportSender.ReportTask>(), new List<ElementoCheckListValorizzato>(), new List<Immagine>(), ""))
		{
			myActivity.RunOnUiThread(() => Dialogs.ShowError(myActivity));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Chooses which role's step should also perform the given step. The flags are indexed
	/// checklist 0, report file 1, activity file 2, send 3, and the result names the step at the
	/// owner index.
	/// </summary>
	private ValidationMode ResolveValidationMode(ValidationMode mode)
	{
		bool[] stepEnabled = new bool[4];
		stepEnabled[0] = FeatureFlags.IsTagged;
		stepEnabled[1] = FeatureFlags.IsSearching;
		stepEnabled[2] = FeatureFlags.IsFiltered;
		stepEnabled[3] = FeatureFlags.IsSorted;

		// Checklist and any unmapped value, including None, keep index 0.
		int index = 0;
		switch (mode)
		{
			case ValidationMode.ReportFile:
				index = 1;
				break;
			case ValidationMode.ActivityFile:
				index = 2;
				break;
			case ValidationMode.ReportSend:
				index = 3;
				break;
		}
		// A step whose own flag is set is never assigned, matching the early return in its
		// Save*Step method.
		if (stepEnabled[index])
			return ValidationMode.None;

		// Steps 0 and 1 look for an owner among indexes up to their own, and steps 2 and 3 among 2
		// and 3. Example: only IsFiltered set makes ReportSend resolve to ActivityFile, while
		// Checklist finds nothing at index 0 and uses the fallback.
		int owner = -1;
		if (index <= 1)
		{
			for (int i = 0; i <= index; i++)
			{
				if (stepEnabled[i])
				{
					owner = i;
					break;
				}
			}
		}
		if (index >= 2)
		{
			for (int i = 2; i < 4; i++)
			{
				if (stepEnabled[i])
				{
					owner = i;
					break;
				}
			}
		}
		// Fallback is the lowest set flag. Example: only IsSorted set makes Checklist and
		// ReportFile resolve to ReportSend. With no flag set the result is None, so only each
		// role's own step runs.
		if (owner == -1)
		{
			for (int i = 0; i < 4; i++)
			{
				if (stepEnabled[i])
				{
					owner = i;
					break;
				}
			}
		}

		switch (owner)
		{
			case 0:
				return ValidationMode.Checklist;
			case 1:
				return ValidationMode.ReportFile;
			case 2:
				return ValidationMode.ActivityFile;
			case 3:
				return ValidationMode.ReportSend;
			default:
				return ValidationMode.None;
		}
	}

	private void RefreshDetails()
	{
		// Rebuilds the whole list on each call, so counts changed by callbacks show up at once.
		AppState2.Record myUser = AppState2.GetFirstRecord();
		AppState2.Role myServizio = AppState2.GetFirstRole();

		string itemDescription = "";
		string itemCode = "";
		string itemSerial = "";
		string itemLocation = "";
		// Item fields come from the first item only; with no items they stay empty.
		if (myUser.Items.Count != 0)
		{
			itemDescription = myUser.Items[0].Description;
			itemCode = myUser.Items[0].Code;
			itemSerial = myUser.Items[0].Serial;
			itemLocation = myUser.Items[0].Location;
		}

		string itemDate = "";
		// Shows the date only when it is set, as short date, the Lookup(62727) text, then short
		// time.
		if (myUser.Items.Count != 0 && DataOra.IsValorizzata(myUser.Items[0].Date))
			itemDate = myUser.Items[0].Date.ToShortDateString() + StringResources.Lookup(62727) + myUser.Items[0].Date.ToShortTimeString();

		// Text chosen by pickup/delivery combination and role. A record with neither flag keeps it
		// empty, apart from the key suffix added below.
		string serviceText = "";
		if (myUser.IsPickup && myUser.IsDelivery)
		{
			switch (myServizio)
			{
				case AppState2.Role.Author:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62839));
					break;
				case AppState2.Role.Approver:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62894));
					break;
				case AppState2.Role.Assignee:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62962));
					break;
				case AppState2.Role.Observer:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62171));
					break;
			}
		}
		if (myUser.IsPickup && !myUser.IsDelivery)
		{
			switch (myServizio)
			{
				case AppState2.Role.Author:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62232));
					break;
				case AppState2.Role.Approver:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62314));
					break;
				case AppState2.Role.Assignee:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62346));
					break;
				case AppState2.Role.Observer:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62372));
					break;
			}
		}
		if (!myUser.IsPickup && myUser.IsDelivery)
		{
			switch (myServizio)
			{
				case AppState2.Role.Author:
					serviceText = ViewHelper.Translate(StringResources.Lookup(62414));
					break;
				case AppState2.Role.Approver:
					serviceText = ViewHelper.Translate(StringResources.Lookup(52237));
					break;
				case AppState2.Role.Assignee:
					serviceText = ViewHelper.Translate(StringResources.Lookup(52274));
					break;
				case AppState2.Role.Observer:
					serviceText = ViewHelper.Translate(StringResources.Lookup(52360));
					break;
			}
		}
		// A non-empty key adds its mapped name after the Lookup(51607) text.
		if (TextParser.HasText(myUser.Key))
			serviceText = serviceText + StringResources.Lookup(51607) + AppState2.MapKeyName(myUser.Key);

		// The boolean passed to AddRow is true for the service row and for the empty-count rows
		// below, and false everywhere else.
		DetailsBuilder builder = new DetailsBuilder();
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51611)), serviceText, true);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51620)), itemDate, false);
		builder.AddSeparator();
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51641)), myUser.CustomerName, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51660)), myUser.CustomerCode, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51678)), myUser.Phone, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51686)), myUser.PostalCode, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51699)), myUser.City, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51709)), myUser.Province, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51721)), myUser.Address, false);
		// Email, contact and item description rows appear only under their own FeatureFlags.
		if (FeatureFlags.HasPermission)
			builder.AddRow(ViewHelper.Translate(StringResources.Lookup(51737)), myUser.Email, false);
		if (FeatureFlags.IsBusy)
			builder.AddRow(ViewHelper.Translate(StringResources.Lookup(50758)), myUser.Contact, false);
		if (FeatureFlags.IsFirstRun)
			builder.AddRow(ViewHelper.Translate(StringResources.Lookup(50771)), itemDescription, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(50784)), itemCode, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(50817)), itemSerial, false);
		builder.AddRow(ViewHelper.Translate(StringResources.Lookup(50861)), itemLocation, false);

		// The Author sees amount, duration, start and completion, each only when set; the other
		// roles see only the completion time.
		if (FeatureFlags.IsArchived)
		{
			builder.AddSeparator();
			if (myServizio == AppState2.Role.Author)
			{
				if (myUser.Amount != decimal.Zero)
					builder.AddRow(ViewHelper.Translate(StringResources.Lookup(50897)), ViewHelper.FormatNumber(myUser.Amount, StringResources.Lookup(49704)), false);
				if (myUser.DurationMinutes != 0)
					builder.AddRow(ViewHelper.Translate(StringResources.Lookup(50120)), Extensions_Int.ToOreMinuti(myUser.DurationMinutes), false);
				if (DataOra.IsValorizzata(myUser.StartedAt))
					builder.AddRow(ViewHelper.Translate(StringResources.Lookup(55821)), DataOra.ToShortDateTimeString(myUser.StartedAt), false);
				if (DataOra.IsValorizzata(myUser.CompletedAt))
					builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54428)), DataOra.ToShortDateTimeString(myUser.CompletedAt), false);
			}
			else if (DataOra.IsValorizzata(myUser.CompletedAt))
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54428)), DataOra.ToShortDateTimeString(myUser.CompletedAt), false);
		}

		// Notes get numbers only when there are several. Example: three notes give the label, the
		// Lookup(62727) text and 1, 2, 3 in turn, while one note gets the plain label.
		if (myUser.Notes.Count != 0)
		{
			int noteNumber = 0;
			builder.AddSeparator();
			foreach (AppState2.Note note in myUser.Notes)
			{
				noteNumber++;
				if (myUser.Notes.Count > 1)
					builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54540)) + StringResources.Lookup(62727) + noteNumber.ToString(), Dialogs.FormatNote(note), false);
				else
					builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54540)), Dialogs.FormatNote(note), false);
			}
		}

		if (TextParser.HasText(myUser.Remarks))
		{
			builder.AddSeparator();
			builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54828)), myUser.Remarks, false);
		}

		// The separator is always added. Each enabled list then shows either its count or a
		// translated placeholder flagged true when empty.
		builder.AddSeparator();
		if (myMaterialsEnabled)
		{
			if (myMaterials.Count == 0)
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54848)), ViewHelper.Translate(StringResources.Lookup(54873)), true);
			else
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54848)), myMaterials.Count.ToString(), false);
		}
		if (myQuantitiesEnabled)
		{
			if (myQuantities.Count == 0)
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54889)), ViewHelper.Translate(StringResources.Lookup(54921)), true);
			else
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54889)), myQuantities.Count.ToString(), false);
		}
		if (mySelectionEnabled)
		{
			if (myItemRefs.Count == 0)
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54943)), ViewHelper.Translate(StringResources.Lookup(54873)), true);
			else
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(54943)), myItemRefs.Count.ToString(), false);
		}
		if (myPhotosEnabled)
		{
			if (myPhotos.Count == 0)
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(53321)), ViewHelper.Translate(StringResources.Lookup(54921)), true);
			else
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(53321)), myPhotos.Count.ToString(), false);
		}
		if (myReadingsEnabled)
		{
			if (myReadings.Count == 0)
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(53345)), ViewHelper.Translate(StringResources.Lookup(54873)), true);
			else
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(53345)), myReadings.Count.ToString(), false);
		}
		// The details row needs both the enabled flag and at least one item, and uses the
		// category-item count that OnCreateView also checked.
		if (myDetailsEnabled && myUser.Items.Count != 0)
		{
			builder.AddSeparator();
			if (AppState2.CountCategoryItems() == 0)
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(53397)), ViewHelper.Translate(StringResources.Lookup(54873)), true);
			else
				builder.AddRow(ViewHelper.Translate(StringResources.Lookup(53397)), ViewHelper.Translate(StringResources.Lookup(53456)), false);
		}

		// Replaces the adapter, so each refresh discards the rows built before.
		myContainer.FindViewById<ListView>(Resource.Id.detailListView).Adapter = new DetailAdapter(myActivity, builder.Rows, 160, 140);
	}

	private void SetButtonHints()
	{
		// Nine buttons get hints here; exit, confirm, readings and details get none.
		ViewHelper.SetHint(myContainer, Resource.Id.buttonSummary, StringResources.Lookup(44952));
		ViewHelper.SetHint(myContainer, Resource.Id.equipmentButton, StringResources.Lookup(41148));
		ViewHelper.SetHint(myContainer, Resource.Id.buttonDocuments, StringResources.Lookup(44967));
		ViewHelper.SetHint(myContainer, Resource.Id.buttonNavigate, StringResources.Lookup(41097));
		ViewHelper.SetHint(myContainer, Resource.Id.buttonQuantities, StringResources.Lookup(41139));
		ViewHelper.SetHint(myContainer, Resource.Id.buttonSelection, StringResources.Lookup(41191));
		ViewHelper.SetHint(myContainer, Resource.Id.buttonMaterials, StringResources.Lookup(43849));
		ViewHelper.SetHint(myContainer, Resource.Id.buttonHistory, StringResources.Lookup(43948));
		ViewHelper.SetHint(myContainer, Resource.Id.imagesButton, StringResources.Lookup(41172));
	}
	#endregion

	/// <summary>
	/// Public parameterless constructor that Android uses to recreate fragments, and the one
	/// SaveAndContinue calls for Closed records.
	/// </summary>
	public ChecklistFragment2()
	{
	}

	/// <summary>
	/// Members after None follow the flag order used in ResolveValidationMode: Checklist is index
	/// 0, up to ReportSend at index 3.
	/// </summary>
	public enum ValidationMode : int
	{
		None = 0,
		Checklist = 1,
		ReportFile = 2,
		ActivityFile = 3,
		ReportSend = 4,
	}

	/// <summary>
	/// Copied into a ReportHeader with the same Id and Code.
	/// </summary>
	public struct ItemRef
	{
		public short Id;
		public string Code;
	}

	/// <summary>
	/// Copied field for field into a ReportEntry; the Images list is shared by reference because
	/// List is a reference type.
	/// </summary>
	public struct MaterialEntry
	{
		public short Id;
		public string Name;
		public string Label;
		public DateTime Date;
		public int Count;
		public List<Immagine> Images;
	}

	/// <summary>
	/// Copied into a ReportDetail with the same Id, Number, Name and Amount.
	/// </summary>
	public struct QuantityEntry
	{
		public short Id;
		public short Number;
		public string Name;
		public decimal Amount;
	}

	/// <summary>
	/// Copied into a ReportTask with the same Id, Title, Kind, Created and Priority.
	/// </summary>
	public struct ReadingEntry
	{
		public short Id;
		public string Title;
		public string Kind;
		public DateTime Created;
		public int Priority;
	}

	/// <summary>
	/// SaveAll copies Id, Title, Kind, Taken, Thumbnail, Label, Location and FilePath into a
	/// ReportPhoto. The Bitmap and Uri are references, so both objects point at the same image.
	/// </summary>
	public struct PhotoEntry
	{
		public short Id;
		public string Title;
		public string Kind;
		public DateTime Taken;
		public string Description;
		public Android.Graphics.Bitmap Thumbnail;
		public string Label;
		public string FilePath;
		public Android.Net.Uri Location;
	}
}
