using System;
using System.Collections.Generic;

// The names the hub screens use for the fields ReadRecord fills.
internal partial class AppState2
{
    public static List<AppState2.Record> a = new List<AppState2.Record>();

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
}
