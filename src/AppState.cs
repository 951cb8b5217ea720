using System;
using System.Reflection;

/// <summary>
/// The app's global state: who is logged in on which device, the current record and settings,
/// the device's screen and last position.
/// </summary>
internal static partial class AppState
{
    public enum UserRole
    {
        Operator,
        Supervisor
    }

    /// <summary>
    /// An identity code as the server sends it. Older callers send it as text, newer ones as a
    /// number, so it converts both ways.
    /// </summary>
    public struct IdCode
    {
        private readonly string text;

        private IdCode(string text)
        {
            this.text = text ?? "";
        }

        public static implicit operator IdCode(int value) { return new IdCode(value.ToString()); }
        public static implicit operator IdCode(string value) { return new IdCode(value); }
        public static implicit operator string(IdCode code) { return code.text ?? ""; }
        public static implicit operator int(IdCode code) { return TextParser.ToInt(code.text); }
        public override string ToString() { return text ?? ""; }
    }

    // Device, set at start by MainActivity; Reset leaves these.
    public static Android.Content.Context AppContext;
    public static string DeviceId = "";
    public static string AppVersion = "";
    public static string DeviceManufacturer = "";
    public static int AndroidSDKNumber;
    public static int screenWidth;
    public static int screenHeight;
    public static string currentKey = "";

    // Position, kept up to date by MainActivity's location updates; Reset leaves these.
    public static decimal latitude, longitude, accuracy, speed, altitude;
    public static DateTime lastFixUtc, lastUpdate;
    public static bool gpsEnabled;

    // Session.
    public static IdCode UserId, CompanyId, SessionUserId, SessionCompanyId;
    public static IdCode cy, cz, du, cs, cu, cv, cw;

    /// <summary>
    /// The device as the requests name it, as an identity code: the first field of every request
    /// envelope, before UserId and CompanyId.
    /// </summary>
    public static IdCode DeviceIdCode { get { return DeviceId; } }
    public static string UserName = "", SessionUserName = "", Password = "";
    public static UserRole Role;
    public static bool OfflineMode, LoginRequired = true;
    public static int OperatorId;

    // Current record.
    public static int RecordId, SessionRecordId, LastRecordId;
    public static string RecordAddress = "", RecordRank = "", RecordProvince = "", RecordZip = "", RecordMobile = "",
        RecordFax = "", RecordWeb = "", RecordTag = "", RecordKind = "", RecordGroup = "", RecordSubject = "",
        RecordDetail = "", RecordMemo = "", SessionAddress = "", ShippingAddress = "";

    // Operator settings, kept by AppState2.
    public static string Setting1 = "", Setting2 = "", Setting3 = "", Setting4 = "", Setting5 = "", Setting6 = "",
        Setting7 = "", Setting8 = "", Setting9 = "", Setting10 = "", Setting11 = "", Setting12 = "", Setting13 = "",
        Setting14 = "";
    public static int SettingNumber;
    public static bool SettingFlag1, SettingFlag2;

    private static readonly string[] DeviceFields =
    {
        nameof(AppContext), nameof(DeviceId), nameof(AppVersion), nameof(DeviceManufacturer), nameof(AndroidSDKNumber),
        nameof(screenWidth), nameof(screenHeight), nameof(currentKey), nameof(latitude), nameof(longitude), nameof(accuracy),
        nameof(speed), nameof(altitude), nameof(lastFixUtc),
        nameof(lastUpdate), nameof(gpsEnabled)
    };

    /// <summary>
    /// Clears the session, record and settings fields back to their start values; the device and
    /// position fields stay.
    /// </summary>
    public static void Reset()
    {
        foreach (FieldInfo field in typeof(AppState).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.IsLiteral || field.IsInitOnly || Array.IndexOf(DeviceFields, field.Name) >= 0)
            {
                continue;
            }
            field.SetValue(null, field.FieldType == typeof(string) ? "" : Activator.CreateInstance(field.FieldType));
        }
        LoginRequired = true;
    }

    // The device's form: ButtonLayoutHelper sizes buttons on the short or the long screen side.
    public static string DeviceForm = "";

    // The scan page's two preset entries: reference, group and key each.
    public static string FirstPresetReference = "", FirstPresetGroup = "", SecondPresetReference = "", SecondPresetKey = "",
        SecondPresetGroup = "";

    // The row picked in the job list (PageListFragment).
    public static int PickedJobId, PickedJobId2, PickedJobId3;
    public static string PickedCustomer = "", PickedReference = "", PickedRemarks = "", PickedAreaAddress = "", PickedSecondAddress = "",
        PickedLocation = "", PickedArea = "", PickedNotes = "", PickedLabel = "", PickedMeasurements = "", PickedSummary = "",
        PickedDisplayName = "", PickedDocumentRemarks = "", PickedCustomer2 = "", PickedCustomer3 = "";

    /// <summary>
    /// Clears the picked row.
    /// </summary>
    public static void ClearPickedJob()
    {
        PickedJobId = PickedJobId2 = PickedJobId3 = 0;
        PickedCustomer = PickedReference = PickedRemarks = PickedAreaAddress = PickedSecondAddress = PickedLocation = PickedArea =
            PickedNotes = PickedLabel = PickedMeasurements = PickedSummary = PickedDisplayName = PickedDocumentRemarks =
            PickedCustomer2 = PickedCustomer3 = "";
    }

    // The vehicle checklists, as the settings hold them (ChecklistFragment's titles and codes).
    public static string ChecklistSettings { get { return FeatureFlags.ChecklistSettings; } }
    public static string StartChecklist { get { return FeatureFlags.StartChecklist; } }
    public static string MiddleChecklist { get { return FeatureFlags.MiddleChecklist; } }
    public static string EndChecklist { get { return FeatureFlags.EndChecklist; } }
    public static string ChecklistId { get { return ChecklistSettings; } }
    public static string ChecklistCode { get { return StartChecklist; } }
    public static string ChecklistVersion { get { return MiddleChecklist; } }
    public static string ChecklistRequired { get { return EndChecklist; } }

    // The hub: the service token that gates its details, the service level, and the header texts.
    public static string ServiceToken = "";
    public static int ServiceLevel;
    public static string InfoType = "";

    public static string ScreenTitle
    {
        get { return AppState2.GetFirstRecord().Code; }
    }

    /// <summary>
    /// The codes that scanned labels carry, under the names the count screens use for UserId and DeviceIdCode.
    /// </summary>
    public static short CompanyCode { get { return (short)(int)UserId; } }
    public static int SiteCode { get { return DeviceIdCode; } }

    // The identity under the names the older requests use.
    public static string deviceCode { get { return DeviceId; } }
    public static string userCode { get { return UserId; } }
    public static string companyCode { get { return CompanyId; } }

    // The position under the names the job screens use.
    public static decimal CurrentLatitude { get { return latitude; } }
    public static decimal CurrentLongitude { get { return longitude; } }

    // Diagnostics: the requests waiting in the outgoing queue (QueueUploader), the failed sends and
    // the last failure's reason (the transport).
    public static int pendingCount, errorCount;
    public static string lastMessage = "";

    // The session code scanned lots are sent with, and the record a wizard's title names.
    public static string ScanSessionCode = "";
    public static int WizardRecordId;
    public static int SelectedRecordId;
    public static AppState2.Record SelectedRecord;
    public static string OperatorCode { get { return OperatorId.ToString(); } }
    public static string TerminalCode { get { return cz; } }
}
