/*
 * Shows a checklist of contact records tagged with up to two codes and lets the user tap each row
 * to cycle its status, attach images and write notes, then hands the filled rows back through
 * OnSubmit. OnCreateView fills the shared items collection from GetRecordsForCode for the first
 * code and then the second. The click handlers then change that collection, the images list and
 * the notes string. OnConfirmClick checks, in order, that some row is filled, that primary rows
 * are filled, and (when FeatureFlags.IsLocked) that images exist for photo-status rows; only then
 * does a TwoChoiceDialog lead to SubmitChecklist. filterMode decides which records become rows and
 * which caption ApplyLabels shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelneRex.Structs;

internal class ChecklistFragment : Android.App.Fragment
{
    /// <summary>
    /// Receives the filled rows, this fragment's own images list and the notes text.
    /// </summary>
    public delegate void SubmitCallback(List<ElementoCheckListValorizzato> items, List<Immagine> images, string notes);

    /// <summary>
    /// Must be assigned before the user confirms, because SubmitChecklist calls it directly.
    /// </summary>
    public SubmitCallback OnSubmit;
    /// <summary>
    /// One TextBlock per row, shared with the list adapter. Footer holds the row's status: empty
    /// until tapped, then cycled by OnItemClick. SubmitChecklist reads it back.
    /// </summary>
    readonly ObservableCollection<TextBlock> items = new ObservableCollection<TextBlock>();
    /// <summary>
    /// Set in OnCreate by casting the hosting activity, so hosting this fragment in anything but a
    /// MainActivity throws there.
    /// </summary>
    MainActivity activity;
    /// <summary>
    /// Set in OnCreateView. UpdateButtons, ApplyLabels and OnItemClick all look up views through
    /// it, so they can only run once the view exists.
    /// </summary>
    View rootView;
    /// <summary>
    /// The constructor always overwrites this initial value with its own argument.
    /// </summary>
    readonly Dialogs.FilterMode filterMode = Dialogs.FilterMode.b;
    string firstTitle = "";
    string secondTitle = "";
    string firstCode = "";
    string secondCode = "";
    string confirmMessage = "";
    string confirmText = "";
    /// <summary>
    /// Replaced whole by OnNotesSubmitted and passed unchanged to OnSubmit.
    /// </summary>
    string notes = "";
    /// <summary>
    /// Refilled by OnImagesChanged. Its count picks the images button background and is what the
    /// photo check in OnConfirmClick tests.
    /// </summary>
    readonly List<Immagine> images = new List<Immagine>();

    /// <summary>
    /// Titles and codes are uppercased here, so GetRecordsForCode compares tag codes against
    /// uppercase text. None of those four arguments may be null, since ToUpper is called on each.
    /// </summary>
    public ChecklistFragment(Dialogs.FilterMode filterMode, string firstTitle, string firstCode, string secondTitle, string secondCode, string confirmMessage, string confirmText)
    {
        this.filterMode = filterMode;
        this.firstTitle = firstTitle.ToUpper();
        this.firstCode = firstCode.ToUpper();
        this.secondTitle = secondTitle.ToUpper();
        this.secondCode = secondCode.ToUpper();
        this.confirmMessage = confirmMessage;
        this.confirmText = confirmText;
    }

    /// <summary>
    /// Whether the checklist with this code has rows for the mode (Dialogs.ChecklistApplies).
    /// </summary>
    internal static bool HasRows(Dialogs.FilterMode filterMode, string code)
    {
        // The fragment is built only to reach GetRecordsForCode with this filterMode. No view is
        // created, so no other lifecycle method runs. Zero rows means no record both passed the
        // mode filter and survived the name and Email selection.
        return new ChecklistFragment(filterMode, "", code, "", "", "", "").GetRecordsForCode(code.ToUpper()).Count != 0;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        activity = (MainActivity)Activity;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
        base.OnActivityCreated(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // attachToRoot is false because the fragment returns the view and the framework attaches
        // it.
        rootView = inflater.Inflate(Resource.Layout.fragment_checklist, container, false);
        // Every handler works on the fields of this instance, so the view must come from this same
        // fragment.
        rootView.FindViewById<Button>(Resource.Id.exitButton).Click += OnBackClick;
        rootView.FindViewById<Button>(Resource.Id.checklistImagesButton).Click += OnImagesClick;
        rootView.FindViewById<Button>(Resource.Id.extraButton).Click += OnExtraClick;
        rootView.FindViewById<Button>(Resource.Id.notesButton).Click += OnNotesClick;
        rootView.FindViewById<Button>(Resource.Id.btnSend).Click += OnConfirmClick;
        ListView listView = rootView.FindViewById<ListView>(Resource.Id.checklistView);
        listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnItemClick);
        // The first code's rows are added before the second code's, and the list keeps that order.
        // A code rejected by TextParser.HasText adds no rows.
        if (TextParser.HasText(firstCode))
        {
            foreach (FeatureFlags.ContactRecord record in GetRecordsForCode(firstCode))
            {
                // The Section text marks the row as belonging to the first code. OnItemClick finds
                // a row by Section together with Subtitle, and the submitted rows carry Section as
                // MotriceRimorchio.
                TextBlock item = new TextBlock
                {
                    Section = StringResources.Lookup(19531),
                    Subtitle = record.FullName,
                    Summary = record.PhoneNumber,
                    IsEnabled = record.IsPrimary,
                    Footer = "",
                };
                items.Add(item);
            }
        }

        if (TextParser.HasText(secondCode))
        {
            foreach (FeatureFlags.ContactRecord record in GetRecordsForCode(secondCode))
            {
                // Same as the first loop but with a different Section text, so rows from the two
                // codes stay apart even when a name appears under both.
                TextBlock item = new TextBlock
                {
                    Section = StringResources.Lookup(18521),
                    Subtitle = record.FullName,
                    Summary = record.PhoneNumber,
                    IsEnabled = record.IsPrimary,
                    Footer = "",
                };
                items.Add(item);
            }
        }

        // The adapter gets the live collection, so later status changes show once
        // NotifyDataSetChanged is called.
        listView.Adapter = new StatusListAdapter(activity, items);
        rootView.FindViewById<TextView>(Resource.Id.firstTitleText).Text = firstTitle;
        rootView.FindViewById<TextView>(Resource.Id.secondTitleText).Text = secondTitle;
        // Each label is the Label of the first tag, across all records, whose Code equals that
        // code; it is empty when none matches.
        rootView.FindViewById<TextView>(Resource.Id.firstLabelText).Text = GetLabelForCode(firstCode);
        rootView.FindViewById<TextView>(Resource.Id.secondLabelText).Text = GetLabelForCode(secondCode);
        rootView.FindViewById<Button>(Resource.Id.btnSend).Text = confirmText;
        // Must follow the inflate, since UpdateButtons reads buttons from rootView.
        UpdateButtons();
        ApplyLabels();
        ButtonLayoutHelper.DistributeAcrossRows(rootView.FindViewById<LinearLayout>(Resource.Id.buttonRow1), rootView.FindViewById<LinearLayout>(Resource.Id.buttonRow2), null);
        return rootView;
    }

    void OnBackClick(object sender, EventArgs e)
    {
        // Leaves without calling OnSubmit. Any images, notes or statuses chosen here are not
        // passed on.
        FragmentNavigator.Pop();
    }

    void OnConfirmClick(object sender, EventArgs e)
    {
        bool missingMandatory = false;
        bool needsPhoto = false;
        string photoItems = "";
        bool anyFilled = false;
        // The loop stops at the first item whose Footer passes TextParser.HasText, so only one filled
        // item is needed to get past the first check.
        foreach (TextBlock item in items)
        {
            if (TextParser.HasText(item.Footer))
            {
                anyFilled = true;
                break;
            }
        }

        // With no filled row at all, only this message is shown and none of the later checks run.
        if ((anyFilled == false))
        {
            Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(18686)));
            return;
        }

        string missingItems = "";
        // One pass over the rows builds two lists at once: primary rows still lacking a status
        // (missingItems) and rows whose status asks for a photo (photoItems).
        foreach (TextBlock item in items)
        {
            if (item.Section == StringResources.Lookup(18721))
            {
                // Records are looked up again for each row and matched by FullName, so IsPrimary
                // comes from the current record data, not from the row's IsEnabled.
                foreach (var record in GetRecordsForCode(firstCode))
                {
                    if (item.Subtitle == record.FullName)
                    {
                        if (record.IsPrimary)
                        {
                            if (TextParser.HasText(item.Footer) == false)
                            {
                                // The separator is inserted only when TextParser.HasText accepts the
                                // text built so far, so the first entry gets no leading separator.
                                if (TextParser.HasText(missingItems))
                                    missingItems += StringResources.Lookup(18727);

                                // Each entry is the row's Summary, a separator, the translated
                                // label for the first code and a closing text. For example, two
                                // unfilled primary rows A and B give "A…" then separator 18727
                                // then "B…".
                                missingItems += item.Summary + StringResources.Lookup(18730) + ViewHelper.Translate(StringResources.Lookup(18732)) + StringResources.Lookup(18780);

                                missingMandatory = true;
                            }
                        }
                    }
                }
            }

            if (item.Section == StringResources.Lookup(19023))
            {
                foreach (var record in GetRecordsForCode(secondCode))
                {
                    if (item.Subtitle == record.FullName)
                    {
                        if (record.IsPrimary)
                        {
                            if (TextParser.HasText(item.Footer) == false)
                            {
                                if (TextParser.HasText(missingItems))
                                    missingItems += StringResources.Lookup(18727);

                                // Same entry shape as above, but with the translated label for the
                                // second code.
                                missingItems += item.Summary + StringResources.Lookup(18730) + ViewHelper.Translate(StringResources.Lookup(18315)) + StringResources.Lookup(18780);

                                missingMandatory = true;
                            }
                        }
                    }
                }
            }

            // The photo check is independent of the mandatory check. A row counts when its Footer
            // equals the Lookup(18337) status.
            if (TextParser.HasText(item.Footer))
            {
                if (item.Footer == StringResources.Lookup(18337))
                {
                    needsPhoto = true;
                    if (TextParser.HasText(photoItems))
                    {
                        photoItems += StringResources.Lookup(18727);
                    }

                    // Any Section other than the Lookup(18721) text gets the second code's label.
                    if (item.Section == StringResources.Lookup(18721))
                    {
                        photoItems = photoItems + item.Summary + StringResources.Lookup(18730) + ViewHelper.Translate(StringResources.Lookup(18732)) + StringResources.Lookup(18780);
                    }
                    else
                    {
                        photoItems = photoItems + item.Summary + StringResources.Lookup(18730) + ViewHelper.Translate(StringResources.Lookup(18315)) + StringResources.Lookup(18780);
                    }
                }
            }
        }

        // The mandatory message takes priority. Each tap shows at most one message and returns
        // before the dialog.
        if ((missingMandatory == true))
        {
            Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(16548)) + StringResources.Lookup(16620) + missingItems);
            return;
        }

        // The photo requirement applies only when FeatureFlags.IsLocked is set. Even then, a
        // single image of any kind satisfies it, however many rows need one.
        if (FeatureFlags.IsLocked)
        {
            if ((needsPhoto == true))
            {
                if ((images.Count == 0))
                {
                    Dialogs.ShowMessage(activity, ViewHelper.Translate(StringResources.Lookup(16627)) + StringResources.Lookup(16620) + photoItems);
                    return;
                }
            }
        }

        // Only FirstChosen is set, so the other choice closes the dialog without submitting.
        new TwoChoiceDialog(activity, confirmMessage)
        {
            FirstChosen = SubmitChecklist
        }.Show(FragmentManager, StringResources.Lookup(16660));
    }

    /// <summary>
    /// Only items whose Footer passes TextParser.HasText are sent. Title, Subtitle and Footer map to
    /// MotriceRimorchio, Codice and Stato.
    /// </summary>
    void SubmitChecklist()
    {
        List<ElementoCheckListValorizzato> results = new List<ElementoCheckListValorizzato>();
        foreach (TextBlock item in items)
        {
            if (TextParser.HasText(item.Footer))
            {
                results.Add(new ElementoCheckListValorizzato
                {
                    MotriceRimorchio = item.Section,
                    Codice = item.Subtitle,
                    Stato = item.Footer,
                });
            }
        }

        // Popping comes first, so OnSubmit runs after this fragment has been removed from the
        // navigation stack.
        FragmentNavigator.Pop();
        OnSubmit(results, images, notes);
    }

    void OnImagesClick(object sender, EventArgs e)
    {
        Immagine image = new Immagine();
        var copies = new List<Immagine>();
        foreach (Immagine x in images)
        {
            image.FilePath = x.FilePath;
            image.FileUri = x.FileUri;
            // Images sent to the picker get a fixed FileReferenceType instead of the stored one.
            image.FileReferenceType = StringResources.Lookup(24036);
            image.BmpThumbNail = x.BmpThumbNail;
            image.Key = x.Key;

            copies.Add(image);
        }

        // The picker reports its final list through ImagesChanged, which lands in OnImagesChanged.
        FragmentNavigator.Push(new ImagePickerFragment(ViewHelper.Translate(StringResources.Lookup(24140)), copies)
        {
            ImagesChanged = OnImagesChanged,
        });
    }

    void OnImagesChanged(List<Immagine> newImages)
    {
        Immagine image = new Immagine();
        // The stored list is cleared and rebuilt from the picker's list. FileReferenceType is kept
        // as the picker returned it.
        images.Clear();
        foreach (Immagine x in newImages)
        {
            image.FilePath = x.FilePath;
            image.FileUri = x.FileUri;
            image.FileReferenceType = x.FileReferenceType;
            image.BmpThumbNail = x.BmpThumbNail;
            image.Key = x.Key;

            images.Add(image);
        }

        // Refreshes the images button background to match the new count.
        UpdateButtons();
    }

    /// <summary>
    /// Has no body. UpdateButtons sets the extra button to Gone whenever that view exists.
    /// </summary>
    void OnExtraClick(object sender, EventArgs e)
    {
    }

    void OnNotesClick(object sender, EventArgs e)
    {
        // The input screen starts from the current notes, and its submitted callback stores the
        // result through OnNotesSubmitted.
        FragmentNavigator.Push(new InputFragment(this.notes)
        {
            submitted = OnNotesSubmitted,
        });
    }

    void OnNotesSubmitted(string text)
    {
        notes = text;
        UpdateButtons();
    }

    void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
        // Guards the indexer below when the list has no rows.
        if (items.Count == 0)
            return;

        // The scan below stops at the first row with the same Section and Subtitle. If two rows
        // share both, it is that first row that changes, whichever one was tapped.
        TextBlock clicked = items[e.Position];
        int index = 0;
        for (;;)
        {
            if (index >= items.Count)
                break;

            if (items[index].Section == clicked.Section)
            {
                if (items[index].Subtitle == clicked.Subtitle)
                {
                    TextBlock item = items[index];
                    string text = item.Footer;
                    // Status cycles from empty to Lookup(24345), to Lookup(24402), then back to
                    // empty. So three taps return a row to empty. A Footer holding any other text
                    // is left as it is.
                    if (text == "")
                    {
                        item.Footer = StringResources.Lookup(24345);
                    }
                    else if ((text == StringResources.Lookup(24345)))
                    {
                        item.Footer = StringResources.Lookup(24402);
                    }
                    else if ((text == StringResources.Lookup(24402)))
                    {
                        item.Footer = "";
                    }

                    // Assigning through the ObservableCollection indexer raises a Replace change.
                    // The adapter is then told to redraw.
                    items[index] = item;
                    break;
                }
            }

            index++;
        }

        ((StatusListAdapter)rootView.FindViewById<ListView>(Resource.Id.checklistView).Adapter).NotifyDataSetChanged();
    }

    void UpdateButtons()
    {
        Button imagesButton = rootView.FindViewById<Button>(Resource.Id.checklistImagesButton);
        // Both the images and notes buttons switch between the same two background resources,
        // depending on whether they hold content.
        if (images.Count == 0)
        {
            imagesButton.SetBackgroundResource(2131230917);
        }
        else
        {
            imagesButton.SetBackgroundResource(2131230925);
        }

        Button notesButton = rootView.FindViewById<Button>(Resource.Id.notesButton);
        // The notes button uses the same two backgrounds as the images button, chosen by
        // TextParser.HasText(notes).
        if (TextParser.HasText(notes) == false)
        {
            notesButton.SetBackgroundResource(2131230917);
        }
        else
        {
            notesButton.SetBackgroundResource(2131230925);
        }

        Button extraButton = rootView.FindViewById<Button>(Resource.Id.extraButton);
        // The extra button is hidden whenever this layout has one.
        if (extraButton != null)
        {
            extraButton.Visibility = ViewStates.Gone;
        }
    }

    /// <summary>
    /// Works in two phases. First it collects the distinct FullNames of records that pass the
    /// filterMode check and carry a tag whose Code equals code exactly. Then it builds one row per
    /// name that copies only FullName, PhoneNumber and IsPrimary.
    /// </summary>
    List<FeatureFlags.ContactRecord> GetRecordsForCode(string code)
    {
        List<string> names = new List<string>();
        foreach (var record in FeatureFlags.ContactRecords)
        {
            // Modes b to g, i and j each require a single flag. Mode h accepts favorite or hidden
            // records, and mode k accepts pending or deleted ones. A mode matching none of these
            // branches filters nothing.
            if ((filterMode == Dialogs.FilterMode.b))
            {
                if ((record.IsBlocked == false))
                {
                    continue;
                }
            }

            if ((filterMode == Dialogs.FilterMode.c))
            {
                if ((record.IsMutedContact == false))
                {
                    continue;
                }
            }

            if ((filterMode == Dialogs.FilterMode.d))
            {
                if ((record.IsSyncedContact == false))
                {
                    continue;
                }
            }

            if ((filterMode == Dialogs.FilterMode.e))
            {
                if ((record.IsDefaultContact == false))
                {
                    continue;
                }
            }

            if ((filterMode == Dialogs.FilterMode.f))
            {
                if ((record.IsFavoriteContact == false))
                {
                    continue;
                }
            }

            if ((filterMode == Dialogs.FilterMode.g))
            {
                if ((record.IsHiddenContact == false))
                {
                    continue;
                }
            }

            if ((filterMode == Dialogs.FilterMode.h))
            {
                if ((record.IsFavoriteContact == false))
                {
                    if ((record.IsHiddenContact == false))
                    {
                        continue;
                    }
                }
            }

            if ((filterMode == Dialogs.FilterMode.i))
            {
                if ((record.IsPending == false))
                {
                    continue;
                }
            }

            if ((filterMode == Dialogs.FilterMode.j))
            {
                if ((record.IsDeletedContact == false))
                {
                    continue;
                }
            }

            if ((filterMode == Dialogs.FilterMode.k))
            {
                if ((record.IsPending == false))
                {
                    if ((record.IsDeletedContact == false))
                    {
                        continue;
                    }
                }
            }

            // A name is recorded only once, in order of first appearance. Later records with the
            // same name are not rechecked, even if they carry the code.
            if ((names.Contains(record.FullName) == false))
            {
                foreach (var tag in record.Tags)
                {
                    if (tag.Code == code)
                    {
                        names.Add(record.FullName);
                        break;
                    }
                }
            }
        }

        // Second phase: for each collected name, pick one record with that name from the full
        // list, regardless of filterMode.
        List<FeatureFlags.ContactRecord> result = new List<FeatureFlags.ContactRecord>();
        foreach (var name in names)
        {
            bool found = false;
            foreach (var record in FeatureFlags.ContactRecords)
            {
                if (record.FullName == name)
                {
                    // The record whose Email equals AppState.currentKey is preferred. Otherwise
                    // the first record with that name for which TextParser.HasText(Email) is false is
                    // used. A name matching neither produces no row.
                    if (record.Email == AppState.currentKey)
                    {
                        // A fresh record holds just the three copied fields; the other fields keep
                        // their defaults.
                        result.Add(new FeatureFlags.ContactRecord
                        {
                            FullName = record.FullName,
                            PhoneNumber = record.PhoneNumber,
                            IsPrimary = record.IsPrimary,
                        });

                        found = true;
                        break;
                    }
                }
            }

            if ((found == false))
            {
                // Fallback scan, reached only when no record with this name had an Email equal to
                // AppState.currentKey.
                foreach (var record in FeatureFlags.ContactRecords)
                {
                    if (record.FullName == name)
                    {
                        if (TextParser.HasText(record.Email) == false)
                        {
                            result.Add(new FeatureFlags.ContactRecord
                            {
                                FullName = record.FullName,
                                PhoneNumber = record.PhoneNumber,
                                IsPrimary = record.IsPrimary,
                            });
                            break;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Ignores filterMode and the Email selection. It returns the first matching tag's Label in
    /// record and tag order, or an empty string when nothing matches.
    /// </summary>
    string GetLabelForCode(string code)
    {
        foreach (var record in FeatureFlags.ContactRecords)
        {
            foreach (var tag in record.Tags)
            {
                if (tag.Code == code)
                {
                    return tag.Label;
                }
            }
        }

        return "";
    }

    void ApplyLabels()
    {
        // Chooses the loginText4 caption by mode. Modes i, j and k share one text, and f, g and h
        // share another. A mode not listed leaves that view unchanged.
        switch (filterMode)
        {
            case Dialogs.FilterMode.b:
                ViewHelper.SetText(rootView, Resource.Id.loginText4, StringResources.Lookup(24559));
                break;
            case Dialogs.FilterMode.c:
                ViewHelper.SetText(rootView, Resource.Id.loginText4, StringResources.Lookup(22538));
                break;
            case Dialogs.FilterMode.d:
                ViewHelper.SetText(rootView, Resource.Id.loginText4, StringResources.Lookup(22563));
                break;
            case Dialogs.FilterMode.e:
                ViewHelper.SetText(rootView, Resource.Id.loginText4, StringResources.Lookup(22581));
                break;
            case Dialogs.FilterMode.i:
            case Dialogs.FilterMode.j:
            case Dialogs.FilterMode.k:
                ViewHelper.SetText(rootView, Resource.Id.loginText4, StringResources.Lookup(22601));
                break;
            case Dialogs.FilterMode.f:
            case Dialogs.FilterMode.g:
            case Dialogs.FilterMode.h:
                ViewHelper.SetText(rootView, Resource.Id.loginText4, StringResources.Lookup(22632));
                break;
        }

        ViewHelper.SetText(rootView, Resource.Id.extraButton, StringResources.Lookup(22660));
        ViewHelper.SetText(rootView, Resource.Id.checklistImagesButton, StringResources.Lookup(22799));
        // Each caption is translated text followed by an untranslated suffix. The first and second
        // code captions use identical strings, as do the two label captions.
        rootView.FindViewById<TextView>(Resource.Id.firstCodeCaption).Text = ViewHelper.Translate(StringResources.Lookup(22679)) + StringResources.Lookup(22725);
        rootView.FindViewById<TextView>(Resource.Id.firstLabelCaption).Text = ViewHelper.Translate(StringResources.Lookup(22770)) + StringResources.Lookup(22725);
        rootView.FindViewById<TextView>(Resource.Id.secondCodeCaption).Text = ViewHelper.Translate(StringResources.Lookup(22679)) + StringResources.Lookup(22725);
        rootView.FindViewById<TextView>(Resource.Id.secondLabelCaption).Text = ViewHelper.Translate(StringResources.Lookup(22770)) + StringResources.Lookup(22725);
    }
}
