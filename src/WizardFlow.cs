using System;
using System.Collections.Generic;
using SelneRex.Classi;
using SelneRex.Structs;

/// <summary>
/// Drives a six-step form wizard over one item of one record. Each step's fragment reports back
/// through a callback carrying a goBack flag plus its current values. The callback stores those
/// values, moves the cursor and shows the new step, so answers survive going back and forth.
/// </summary>
internal class WizardFlow
{
    public StateChangedHandler stateChanged;

    /// <summary>
    /// Step order matters: MoveNext and MovePrevious skip by fixed offsets from index 0, 1, 2 and
    /// 4, so inserting or reordering steps breaks the skip rules.
    /// </summary>
    private readonly List<Choice> steps = new List<Choice>();
    /// <summary>
    /// Steps are matched by Kind, not by position, so each Kind must appear only once in the list.
    /// </summary>
    private Choice current;
    /// <summary>
    /// Starts true and is overwritten only by the Profile step's save callback.
    /// </summary>
    private bool primaryFlag = true;
    private bool hasOptions;
    private bool hasDate;
    private short itemId;
    private short recordId;

    private string noteText = "";
    private string firstText = "";
    private string firstDetail = "";
    /// <summary>
    /// Id fields use -1 to mean no choice made yet; the text fields start empty, not null, because
    /// they are handed straight to the fragments.
    /// </summary>
    private short firstId = -1;
    private short firstSubId = -1;
    private string secondText = "";
    private string secondDetail = "";
    private short secondId = -1;
    private short secondSubId = -1;
    private string thirdText = "";
    private string thirdDetail = "";
    private short thirdId = -1;
    private short thirdSubId = -1;
    private string fourthText = "";
    private string fourthDetail = "";
    private short fourthId = -1;
    private short fourthSubId = -1;
    private string dateText = "";
    private DateTime dateValue = DataOra.Blank;
    private readonly List<Immagine> optionImages = new List<Immagine>();
    private readonly List<Immagine> titleImages = new List<Immagine>();

    /// <summary>
    /// Must run before any callback fires. It rebuilds the step list and always restarts at the
    /// Profile step.
    /// </summary>
    public void Initialize(short recordId, short itemId)
    {
        this.recordId = recordId;
        this.itemId = itemId;
        BuildSteps();
        current = steps[0];
        ShowCurrent();
    }

    private void BuildSteps()
    {
        // Cleared first so a repeated Initialize does not append a second set of steps.
        steps.Clear();
        AddStep(FormKind.Profile, false);
        AddStep(FormKind.Options, false);
        AddStep(FormKind.Date, false);
        AddStep(FormKind.Title, false);
        AddStep(FormKind.Images, false);
        // Only Summary starts with Selected true. The image-picker steps forward their step's
        // Selected flag to the fragment.
        AddStep(FormKind.Summary, true);
    }

    private void AddStep(FormKind kind, bool selected)
    {
        Choice step = default(Choice);
        step.Kind = kind;
        step.Selected = selected;
        steps.Add(step);
    }

    /// <summary>
    /// Pushes a fresh fragment for the current step, seeded from the stored answers so a revisited
    /// step shows what was entered before.
    /// </summary>
    private void ShowCurrent()
    {
        // The item is looked up again on every show rather than cached.
        AppState2.Item item = AppState2.FindItem(this.recordId, this.itemId);

        // The step number is 1-based for display. The total passed is steps.Count even when steps
        // are skipped, so the shown total can exceed the steps actually visited.
        int stepNumber = 0;
        for (int index = 0; index < steps.Count; index++)
        {
            if (steps[index].Kind == current.Kind)
            {
                stepNumber = index + 1;
                break;
            }
        }

        string label = ViewHelper.Localize(StringResources.Lookup(41161)) + StringResources.Lookup(41185) + item.Description;

        switch (current.Kind)
        {
            case FormKind.Profile:
                FragmentNavigator.Push(new SettingsFragment(ViewHelper.Localize(StringResources.Lookup(41205)), label, stepNumber, steps.Count, primaryFlag, item.Code, TextParser.Parse(item.RawValue),
                    item.Option1Code, item.Option1Label, item.Option1Id,
                    item.Option2Code, item.Option2Label, item.Option2Id,
                    item.Option3Code, item.Option3Label, item.Option3Id,
                    item.Option4Code, item.Option4Label, item.Option4Id,
                    this.hasOptions, this.hasDate,
                    this.firstText, this.firstDetail, this.firstId, this.firstSubId,
                    this.secondText, this.secondDetail, this.secondId, this.secondSubId,
                    this.thirdText, this.thirdDetail, this.thirdId, this.thirdSubId,
                    this.fourthText, this.fourthDetail, this.fourthId, this.fourthSubId)
                { OnSave = new SettingsFragment.SaveCallback(this.OnSettingsSaved) });
                break;
            case FormKind.Options:
                FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Localize(StringResources.Lookup(41205)), ViewHelper.Localize(StringResources.Lookup(41238)), label, stepNumber, steps.Count, current.Selected, this.optionImages, false)
                { Callback = new ImagePickerFragment2.SelectionCallback(this.OnOptionImagesSelected) });
                break;
            case FormKind.Date:
                FragmentNavigator.Push(new DateFragment(ViewHelper.Localize(StringResources.Lookup(41205)), ViewHelper.Localize(StringResources.Lookup(41266)), label, stepNumber, steps.Count, this.dateText, this.dateValue)
                { OnDateSelected = new DateFragment.DateHandler(this.OnDateSelected) });
                break;
            case FormKind.Title:
                FragmentNavigator.Push(new ImagePickerFragment2(ViewHelper.Localize(StringResources.Lookup(41205)), ViewHelper.Localize(StringResources.Lookup(41272)), label, stepNumber, steps.Count, current.Selected, this.titleImages, true)
                { Callback = new ImagePickerFragment2.SelectionCallback(this.OnTitleImagesSelected) });
                break;
            // The Images kind opens the text-entry fragment for the note.
            case FormKind.Images:
                FragmentNavigator.Push(new TextEntryFragment(ViewHelper.Localize(StringResources.Lookup(41205)), label, stepNumber, steps.Count, noteText)
                { OnResult = new TextEntryFragment.TextResultCallback(this.OnTextEntered) });
                break;
            case FormKind.Summary:
                FragmentNavigator.Push(new ImageFragment(ViewHelper.Localize(StringResources.Lookup(41205)), label, stepNumber, steps.Count, this.itemId, this.hasOptions, this.hasDate, this.dateText, this.dateValue,
                    this.firstText, this.firstDetail, this.firstId, this.firstSubId,
                    this.secondText, this.secondDetail, this.secondId, this.secondSubId,
                    this.thirdText, this.thirdDetail, this.thirdId, this.thirdSubId,
                    this.fourthText, this.fourthDetail, this.fourthId, this.fourthSubId,
                    this.optionImages, this.titleImages, noteText)
                { OnFinished = new ImageFragment.ImageHandler(this.OnSummaryClosed) });
                break;
        }
    }

    /// <summary>
    /// Stores every Profile answer before moving, because hasOptions and hasDate decide where
    /// MoveNext and MovePrevious land.
    /// </summary>
    private void OnSettingsSaved(bool goBack, bool primaryFlag, bool hasOptions, bool hasDate,
        string firstText, string firstDetail, short firstId, short firstSubId,
        string secondText, string secondDetail, short secondId, short secondSubId,
        string thirdText, string thirdDetail, short thirdId, short thirdSubId,
        string fourthText, string fourthDetail, short fourthId, short fourthSubId)
    {
        this.primaryFlag = primaryFlag;
        this.hasOptions = hasOptions;
        this.hasDate = hasDate;
        this.firstText = firstText;
        this.firstDetail = firstDetail;
        this.firstId = firstId;
        this.firstSubId = firstSubId;
        this.secondText = secondText;
        this.secondDetail = secondDetail;
        this.secondId = secondId;
        this.secondSubId = secondSubId;
        this.thirdText = thirdText;
        this.thirdDetail = thirdDetail;
        this.thirdId = thirdId;
        this.thirdSubId = thirdSubId;
        this.fourthText = fourthText;
        this.fourthDetail = fourthDetail;
        this.fourthId = fourthId;
        this.fourthSubId = fourthSubId;
        if (goBack)
        {
            this.MovePrevious();
        }
        else
        {
            this.MoveNext();
        }
        this.ShowCurrent();
    }

    private void OnOptionImagesSelected(bool goBack, List<Immagine> images)
    {
        // Copies into the existing list instead of replacing it, since the same list instance is
        // handed to the summary fragment.
        this.optionImages.Clear();
        foreach (Immagine image in images)
        {
            this.optionImages.Add(image);
        }
        if (goBack)
        {
            MovePrevious();
        }
        else
        {
            MoveNext();
        }
        this.ShowCurrent();
    }

    private void OnDateSelected(bool goBack, string text, DateTime value)
    {
        this.dateText = text;
        this.dateValue = value;
        if (goBack)
        {
            MovePrevious();
        }
        else
        {
            this.MoveNext();
        }
        this.ShowCurrent();
    }

    private void OnTitleImagesSelected(bool goBack, List<Immagine> images)
    {
        this.titleImages.Clear();
        foreach (Immagine image in images)
        {
            this.titleImages.Add(image);
        }
        if (goBack)
        {
            MovePrevious();
        }
        else
        {
            MoveNext();
        }
        this.ShowCurrent();
    }

    private void OnTextEntered(bool goBack, string text)
    {
        noteText = text;
        if (goBack)
        {
            MovePrevious();
        }
        else
        {
            MoveNext();
        }
        this.ShowCurrent();
    }

    /// <summary>
    /// Going forward from Summary does not move the cursor. It only raises stateChanged, and
    /// nothing happens if no handler is attached.
    /// </summary>
    private void OnSummaryClosed(bool goBack)
    {
        if (goBack)
        {
            MovePrevious();
            ShowCurrent();
            return;
        }
        if (stateChanged != null)
        {
            stateChanged.Invoke();
        }
    }

    /// <summary>
    /// Advances past steps the Profile answers make irrelevant. From Profile (index 0): with no
    /// options but a date it goes to Date (0+2=2). With neither it goes to Images (0+4=4). From
    /// Options (index 1) with no date it goes to Images (1+3=4). At the last step the cursor stays
    /// put.
    /// </summary>
    private void MoveNext()
    {
        for (int index = 0; index < steps.Count; index++)
        {
            if (steps[index].Kind != current.Kind)
            {
                continue;
            }

            // When options are missing this branch decides the target, so the index==1 rule below
            // never sees the Profile step.
            if (index == 0 && !this.hasOptions)
            {
                if (this.hasDate)
                {
                    if (index < steps.Count - 2)
                    {
                        current = steps[index + 2];
                        return;
                    }
                }
                else if (index < steps.Count - 4)
                {
                    current = steps[index + 4];
                    return;
                }
            }

            if (index == 1 && !this.hasDate)
            {
                if (index < steps.Count - 3)
                {
                    current = steps[index + 3];
                    return;
                }
            }

            if (index == steps.Count - 1)
            {
                return;
            }
            current = steps[index + 1];
            return;
        }
    }

    /// <summary>
    /// This mirrors MoveNext in reverse. From Images (index 4) with no date it goes back to Options
    /// (4-3=1) if there are options, otherwise to Profile (4-4=0). From Date (index 2) with no
    /// options it goes back to Profile. At Profile the cursor stays put.
    /// </summary>
    private void MovePrevious()
    {
        for (int index = 0; index < steps.Count; index++)
        {
            if (steps[index].Kind != current.Kind)
            {
                continue;
            }

            // The Title step (index 3) has no skip rule going back, so from Title it always
            // returns to Date even when no date was chosen.
            if (index == 4 && !this.hasDate)
            {
                if (this.hasOptions)
                {
                    if (index - 3 >= 0)
                    {
                        current = steps[index - 3];
                        return;
                    }
                }
                else if (index - 4 >= 0)
                {
                    current = steps[index - 4];
                    return;
                }
            }

            if (index == 2 && !this.hasOptions)
            {
                if (index - 2 >= 0)
                {
                    current = steps[index - 2];
                    return;
                }
            }

            if (index == 0)
            {
                return;
            }
            current = steps[index - 1];
            return;
        }
    }

    public delegate void StateChangedHandler();

    private enum FormKind
    {
        Start = 0,
        Profile = 1,
        Options = 2,
        Date = 3,
        Title = 4,
        Images = 5,
        Summary = 6,
    }

    private struct Choice
    {
        public FormKind Kind;
        public bool Selected;
    }
}
