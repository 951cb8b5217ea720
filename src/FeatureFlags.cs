/*
 * Holds application-wide state as static auto-properties with fixed defaults, together with the
 * enums and record structs those properties use. The code here runs no logic: other code reads and
 * writes these members directly, with no locking, so writers on different threads are not
 * coordinated. The record lists hold structs. The list indexer returns a copy, so changing an
 * entry means reading it out, editing the copy and assigning it back by index.
 */
using System.Collections.Generic;

internal partial class FeatureFlags
{
    /// <summary>
    /// Every bool flag starts false and every ViewMode property starts at List. These initializers
    /// run once, before the class is first used.
    /// </summary>
    public static bool IsStarted { get; set; } = false;
    public static bool IsPaused { get; set; } = false;
    public static bool IsReady { get; set; } = false;
    public static bool IsLoaded { get; set; } = false;
    public static bool IsVisible { get; set; } = false;
    public static bool IsMuted { get; set; } = false;
    public static bool IsLocked { get; set; } = false;
    public static bool IsEnabled { get; set; } = false;
    public static ThemeKind CurrentTheme { get; set; } = ThemeKind.Light;
    public static OrientationKind CurrentOrientation { get; set; } = OrientationKind.Portrait;
    public static ViewMode CurrentMode { get; set; } = ViewMode.List;
    public static ViewMode PreviousMode { get; set; } = ViewMode.List;
    public static ViewMode DefaultMode { get; set; } = ViewMode.List;
    public static ViewMode FallbackMode { get; set; } = ViewMode.List;
    public static ViewMode ActiveMode { get; set; } = ViewMode.List;
    public static ViewMode PendingMode { get; set; } = ViewMode.List;
    public static ViewMode LastMode { get; set; } = ViewMode.List;
    public static ViewMode NextMode { get; set; } = ViewMode.List;
    public static ViewMode StartMode { get; set; } = ViewMode.List;
    public static ViewMode EndMode { get; set; } = ViewMode.List;
    public static bool HasChanges { get; set; } = false;
    public static ViewMode SelectedMode { get; set; } = ViewMode.List;
    public static ViewMode HighlightMode { get; set; } = ViewMode.List;
    public static bool IsDirty { get; set; } = false;
    public static bool IsSaving { get; set; } = false;
    public static bool IsSynced { get; set; } = false;
    public static bool IsRetrying { get; set; } = false;
    public static bool IsCancelled { get; set; } = false;
    public static bool IsExpanded { get; set; } = false;
    public static bool IsCollapsed { get; set; } = false;
    public static PhaseKind CurrentPhase { get; set; } = PhaseKind.Start;
    public static ViewMode ReferenceMode { get; set; } = ViewMode.List;
    public static ViewMode TargetMode { get; set; } = ViewMode.List;
    public static bool IsConnecting { get; set; } = false;
    public static bool IsConnected { get; set; } = false;
    public static PhaseKind LastPhase { get; set; } = PhaseKind.Start;
    public static ViewMode OriginMode { get; set; } = ViewMode.List;
    public static ViewMode DestinationMode { get; set; } = ViewMode.List;
    public static bool IsHidden { get; set; } = false;
    public static bool IsLoggedIn { get; set; } = false;
    public static bool IsOnline { get; set; } = false;
    public static bool IsFirstRun { get; set; } = false;
    public static bool HasPermission { get; set; } = false;
    public static bool IsBusy { get; set; } = false;
    public static bool IsFocused { get; set; } = false;
    public static bool IsWaiting { get; set; } = false;
    public static bool IsQueued { get; set; } = false;
    public static bool IsProcessed { get; set; } = false;
    public static bool IsSkipped { get; set; } = false;
    public static bool IsReversed { get; set; } = false;
    public static bool IsPinned { get; set; } = false;
    public static bool IsArchived { get; set; } = false;
    public static bool IsShared { get; set; } = false;
    public static bool IsFavorite { get; set; } = false;
    public static bool IsHighlighted { get; set; } = false;
    public static bool IsVerified { get; set; } = false;
    public static bool IsLocal { get; set; } = false;
    public static bool IsRemote { get; set; } = false;
    public static bool IsDefault { get; set; } = false;
    public static bool IsMarked { get; set; } = false;
    public static bool IsTagged { get; set; } = false;
    public static bool IsSearching { get; set; } = false;
    public static bool IsFiltered { get; set; } = false;
    public static bool IsSorted { get; set; } = false;
    public static bool IsGrouped { get; set; } = false;
    public static bool IsExported { get; set; } = false;
    public static StageKind CurrentStage { get; set; } = StageKind.Idle;
    public static bool IsTransferring { get; set; } = false;
    /// <summary>
    /// FlagRecords has a public setter, so a caller can replace the whole list. The four lists
    /// below are get-only: their instances stay fixed and can be filled, cleared or edited, but not
    /// replaced.
    /// </summary>
    public static List<FlagRecord> FlagRecords { get; set; } = new List<FlagRecord>();
    /// <summary>
    /// No setter checks its value, so zero or negative values are stored as given.
    /// </summary>
    public static int RetryCount { get; set; } = 2;
    public static bool IsAudited { get; set; } = false;
    public static bool IsCompressed { get; set; } = false;
    public static bool IsEncrypted { get; set; } = false;
    public static ViewMode ActiveView { get; set; } = ViewMode.List;
    public static int MaxItems { get; set; } = 90;
    /// <summary>
    /// Scale is a decimal, so a value such as 1.1 is held exactly rather than as a binary fraction.
    /// </summary>
    public static decimal Scale { get; set; } = 1m;
    public static LevelKind CurrentLevel { get; set; } = LevelKind.Low;
    public static List<ItemRecord> ItemRecords { get; } = new List<ItemRecord>();
    public static List<LinkRecord> LinkRecords { get; } = new List<LinkRecord>();
    public static List<ContactRecord> ContactRecords { get; } = new List<ContactRecord>();
    public static List<CountedRecord> CountedRecords { get; } = new List<CountedRecord>();

    /// <summary>
    /// None is the zero value, so a default ItemRecord has Kind None.
    /// </summary>
    public enum ItemKind
    {
        None,
        Text,
        Image,
        Audio,
        Video,
        Document,
        Link,
        Note,
        Tag,
        Other,
    }

    /// <summary>
    /// Off is the zero value, so FlagRecord.Status reads Off until it is assigned.
    /// </summary>
    public enum SyncMode
    {
        Off,
        Manual,
        Automatic,
        Scheduled,
        Paused
    }

    /// <summary>
    /// In a default ItemRecord every string field is null. As a struct it is copied on assignment,
    /// including when it is read from ItemRecords.
    /// </summary>
    public struct ItemRecord
    {
        public ItemKind Kind;

        public string Title;

        public string Subtitle;

        public string Url;
    }

    public struct LinkRecord
    {
        public string Name;

        public string Address;

        public string Phone;

        public string Notes;
    }

    public struct TagRecord
    {
        public string Code;

        public string Label;

        public string Value;
    }

    /// <summary>
    /// Tags is a reference. Copying a ContactRecord copies only that reference, so both copies
    /// share one tag list, and it stays null until assigned.
    /// </summary>
    public struct ContactRecord
    {
        public string FullName;
        public string Email;
        public string PhoneNumber;
        public bool IsPrimary;
        public bool IsVerifiedContact;
        public bool IsBlocked;
        public bool IsMutedContact;
        public bool IsFavoriteContact;
        public bool IsHiddenContact;
        public bool IsPending;
        public bool IsDeletedContact;
        public bool IsSyncedContact;
        public bool IsDefaultContact;
        public List<TagRecord> Tags;
    }

    public struct CountedRecord
    {
        public int Count;
        public string Label;
        public string Detail;
        public string Extra;
    }

    /// <summary>
    /// Each byte field holds 0 to 255. Byte arithmetic needs a cast back to byte, and in an
    /// unchecked context it wraps, so 255 + 1 becomes 0.
    /// </summary>
    public struct FlagRecord
    {
        public bool IsFlagOne;
        public bool IsFlagTwo;
        public bool IsFlagThree;
        public bool IsFlagFour;
        public bool IsFlagFive;
        public bool IsFlagSix;
        public bool IsFlagSeven;
        public byte Priority;
        public byte Level;
        public byte Rank;
        public byte Weight;
        public SyncMode Status;
        public int Version;
    }

    /// <summary>
    /// List is the zero value and matches every ViewMode initializer above, so a default ViewMode
    /// and the starting values are the same.
    /// </summary>
    public enum ViewMode
    {
        List,
        Grid,
        Detail
    }

    public enum ThemeKind
    {
        Light,
        Dark,
        Auto,
        HighContrast,
        Classic,
        Custom,
        c
    }

    public enum OrientationKind
    {
        Portrait,
        Landscape
    }

    public enum StageKind
    {
        Idle,
        Active
    }

    /// <summary>
    /// ThemeKind, OrientationKind, StageKind, PhaseKind and LevelKind all start at their first
    /// member, which is also their zero value, so default and initial values are the same.
    /// </summary>
    public enum PhaseKind
    {
        Start,
        Middle,
        End
    }

    public enum LevelKind
    {
        Low,
        Medium,
        High
    }

    // The vehicle checklists: the tractor's and the trailer's title and contact tag code.
    public static string ChecklistSettings { get; set; } = "";
    /// <summary>
    /// These three settings, like ChecklistSettings, start as empty strings rather than null, so
    /// reading them before any assignment gives a non-null value.
    /// </summary>
    public static string StartChecklist { get; set; } = "";
    public static string MiddleChecklist { get; set; } = "";
    public static string EndChecklist { get; set; } = "";
}
