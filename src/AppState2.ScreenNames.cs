using System;
using System.Collections.Generic;

/// <summary>
/// The names the screens use for the fields ReadRecord fills.
/// </summary>
internal partial class AppState2
{
    public static List<AppState2.Record> PickedRecords = new List<AppState2.Record>();

    public partial struct Record
    {
        public bool IsPickup { get { return HasMainItems; } }
        public bool IsDelivery { get { return HasOtherItems; } }
        public decimal Latitude { get { return Coordinate1; } }
        public decimal Longitude { get { return Coordinate2; } }
        public string Address { get { return AddressLine1; } }
        public string Street { get { return AddressLine1; } }
        public string PostalCode { get { return AddressLine2; } }
        public string City { get { return AddressLine3; } }
        public string Province { get { return AddressLine4; } }
        public string District { get { return AddressLine4; } }
        public string Place { get { return AddressLine5; } }
        public string Area { get { return AddressLine5; } }
        public string CustomerName { get { return Info1; } }
        public string Holder { get { return Info1; } }
        public string Contact { get { return Info2; } }
        public string Phone { get { return Info3; } }
        public string Email { get { return Info4; } }
        public string CustomerCode { get { return Code; } }
        public string Key { get { return Reference; } }
        public string Remarks { get { return Comment; } }
        public DateTime ScheduledAt { get { return Date; } }
        public DateTime StartedAt { get { return StartDate; } }
        public DateTime CompletedAt { get { return EndDate; } }
        public DateTime SignedAt { get { return EndDate; } }
        public int DurationMinutes { get { return Quantity; } }
        public RecordType Status { get { return Type; } }
        public List<Note> Stops { get { return Notes; } }
        public bool HasChecklist { get { return FirstFlag; } }
        public bool OrderCode { get { return SecondFlag; } }
    }

    public partial struct Item
    {
        public string Description { get { return Title; } }
        public bool IsActive { get { return FirstOption; } }
        public CheckState State { get { return Check; } }
        public string Serial { get { return Code; } }
        public string LinkedKey { get { return Key; } }
        public string Location { get { return AddressLine1; } }
    }

    public partial struct Detail
    {
        public string Description { get { return SubCode; } }
        public bool IsRequired { get { return Kind != ItemKind.None; } }
        public int Status { get { return IsChecked ? 1 : 0; } }
    }

    public partial struct Note
    {
        public string Description { get { return Reference; } }
        public string Label { get { return AddressLine1; } }
        public decimal Latitude { get { return Coordinate1; } }
        public decimal Longitude { get { return Coordinate2; } }
    }

    public partial struct Item
    {
        public string DocumentType { get { return TypeCode; } }
        public string DocumentNumber { get { return Code; } }
        public string DocumentCode { get { return Key; } }
        public string ExtraInfo { get { return Extra; } }
        public string DeliveredGoods { get { return Info1; } }
        public string Reference { get { return Info2; } }
        public string RejectedGoods { get { return Info3; } }
        public string Contract { get { return Info4; } }
        public string Address { get { return AddressLine1; } }
        public string Notes { get { return Comment; } }
        public string Remarks { get { return StatusNote; } }
        public string ArticleCode { get { return Field1; } }
        public short PiecesPerPack { get { return Count1; } }
        public short Packages { get { return Count2; } }
        public decimal Volume { get { return Value1; } }
        public decimal Weight { get { return Value2; } }
        public string PackUnit { get { return Label1; } }
        public decimal PackQuantity { get { return Amount1; } }
        public string AltPackUnit { get { return Label2; } }
        public decimal AltPackQuantity { get { return Amount2; } }
        // The amount page of a visit: serial, allowed range and its three flags.
        public string SerialNumber { get { return Field3; } }
        public decimal MinimumHours { get { return Coordinate1; } }
        public decimal MaximumHours { get { return Coordinate2; } }
        public string FlowRequired { get { return Field4; } }
        public string ActualFlowVisible { get { return Field5; } }
        public string TurnDataRequired { get { return Field6; } }
        // The profile step of WizardFlow.
        public string RawValue { get { return Field7; } }
        public string Option1Code { get { return Field8; } }
        public string Option1Label { get { return Info5; } }
        public short Option1Id { get { return Count3; } }
        public string Option2Code { get { return Field9; } }
        public string Option2Label { get { return Info6; } }
        public short Option2Id { get { return Count4; } }
        public string Option3Code { get { return Field10; } }
        public string Option3Label { get { return Info7; } }
        public short Option3Id { get { return Count6; } }
        public string Option4Code { get { return Field11; } }
        public string Option4Label { get { return Field2; } }
        public short Option4Id { get { return Count5; } }
    }

    public partial struct Detail
    {
        public string Place { get { return AddressLine1; } }
        public string Notes { get { return Comment; } }
        public decimal Amount { get { return Coordinate1; } }
        public decimal Total { get { return Coordinate2; } }
        public string FirstFlag { get { return AddressLine2; } }
        public string SecondFlag { get { return AddressLine3; } }
        public string ThirdFlag { get { return AddressLine4; } }
    }
}
