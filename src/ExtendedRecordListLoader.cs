/*
 * Downloads a list of rows and turns each reply block into a DetailRow2 that holds both raw fields
 * and display strings. LoadRecords clears the caller's list, sends the device, user and company
 * identifiers plus four more AppState values, and hands each block to leggiWaybillsDel. That
 * method reads the block and builds the display texts for document, date, phones, two addresses,
 * name and contact.
 */
using System;
using System.Collections.Generic;

class ExtendedRecordListLoader
{

	/// <summary>
	/// The list is cleared before sending, so a failed send gives false with an empty list, and an
	/// empty reply gives true with an empty list.
	/// </summary>
	public bool LoadRecords(ref List<DetailRow2> lstWayBills)  {

		lstWayBills.Clear();

		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(53871), StringResources.Lookup(53879));
		wreq.AddString(StringResources.Lookup(53915), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(53923), AppState.UserId);
		wreq.AddString(StringResources.Lookup(53931), AppState.CompanyId);
		wreq.AddString(StringResources.Lookup(53938), AppState.cs);
		wreq.AddString(StringResources.Lookup(53981), AppState.cu);
		wreq.AddString(StringResources.Lookup(54027), AppState.cv);
		wreq.AddString(StringResources.Lookup(54060), AppState.cw);

		byte[] res = new byte[0];
		if (Dialogs.SendRequest(wreq.Serialize(), ref res)) {
			if (res.Length > 0) {

				RecordReader xml = new RecordReader(res);

				// ciclo SE ci sono righe nella tabella dell'xml
				while (xml.ReadNextBlock()) {
					// One row per block, added in reply order.
					DetailRow2 wb = leggiWaybillsDel(xml);
					lstWayBills.Add(wb);
				}
			}
		} else return false;

		return true;
	}

	/// <summary>
	/// Reads the current block only, so it must be called after ReadNextBlock returned true and
	/// before the next call.
	/// </summary>
	private DetailRow2 leggiWaybillsDel(RecordReader aXml)	{

		// NumDocumento
		string numDocumento = aXml.GetString2(StringResources.Lookup(54119));
		// The order code is appended in wrapping separators only when TextParser.HasText accepts it.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(54188)))) {
			numDocumento = string.Concat(numDocumento, StringResources.Lookup(54231), aXml.GetString2(StringResources.Lookup(54188)), StringResources.Lookup(54234));
		}

		string aData = "";
		// The date text is filled only when FeatureFlags.IsFirstRun is set; otherwise it stays
		// empty.
		if (FeatureFlags.IsFirstRun) {
			aData = aXml.GetString2(StringResources.Lookup(54232));
		}

		string aTel = "";
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(54266)))) {
			aTel = string.Concat(ViewHelper.Translate(StringResources.Lookup(44058)), StringResources.Lookup(44065), aXml.GetString2(StringResources.Lookup(54266)));
		}
		// The second phone is appended after a separator only when a first phone was written. On
		// its own, it starts the text with its translated label.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(44068)))) {
			if (TextParser.HasText(aTel)) {
				aTel += StringResources.Lookup(44134);
			}
			aTel = string.Concat(aTel, ViewHelper.Translate(StringResources.Lookup(44138)), StringResources.Lookup(44065), aXml.GetString2(StringResources.Lookup(44068)));
		}

		// indirizzi
		string aIndStr = Dialogs.FormatAddress(aXml.GetString2(StringResources.Lookup(44150)), aXml.GetString2(StringResources.Lookup(44167)), aXml.GetString2(StringResources.Lookup(44185)), aXml.GetString2(StringResources.Lookup(44208)));
		string aIndStr2 = Dialogs.FormatAddress(aXml.GetString2(StringResources.Lookup(44229)), aXml.GetString2(StringResources.Lookup(44248)), aXml.GetString2(StringResources.Lookup(44272)), aXml.GetString2(StringResources.Lookup(44297)));

		string nome = "";
		// When the first name has text it is trimmed and the second name follows after a
		// separator. Otherwise the second name is used alone, untrimmed, even when empty.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(44320)))) {
			nome = aXml.GetString2(StringResources.Lookup(44320)).Trim();
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(44347)))) {
				nome = string.Concat(nome, StringResources.Lookup(44134), aXml.GetString2(StringResources.Lookup(44347)));
			}
		} else {
			nome = aXml.GetString2(StringResources.Lookup(44347));
		}

		// The note is added only when TextParser.HasText accepts it.
		string riferimento = "";
		// The note depends on the contact name: if the name lacks text, the result is only the
		// contact number and the note is dropped. Example: name " A ", number "1", note "x" gives
		// "A", separator, "1", the other separator, "x".
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(44357)))) {
			riferimento = aXml.GetString2(StringResources.Lookup(44357)).Trim();
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(44386)))) {
				riferimento = string.Concat(riferimento, StringResources.Lookup(44134), aXml.GetString2(StringResources.Lookup(44386)));
			}
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(44402)))) {
				riferimento = string.Concat(riferimento, StringResources.Lookup(44412), aXml.GetString2(StringResources.Lookup(44402)));
			}
		} else {
			riferimento = aXml.GetString2(StringResources.Lookup(44386));
		}

		DetailRow2 WB = new DetailRow2();
		WB.Id = aXml.GetInt32(StringResources.Lookup(44421));
		// Number and OrderCode keep the raw values, while DocumentText gets the composed text
		// built above.
		WB.Number = aXml.GetString2(StringResources.Lookup(54119));
		WB.OrderCode = aXml.GetString2(StringResources.Lookup(54188));
		WB.TypeCode = aXml.GetString2(StringResources.Lookup(44424));
		WB.SecondName = aXml.GetString2(StringResources.Lookup(44347));
		WB.FirstName = aXml.GetString2(StringResources.Lookup(44320));
		WB.ContactNumber = aXml.GetString2(StringResources.Lookup(44386));
		WB.ContactName = aXml.GetString2(StringResources.Lookup(44357));
		WB.ContactNote = aXml.GetString2(StringResources.Lookup(44402));
		WB.Info1 = aXml.GetString2(StringResources.Lookup(44429));
		WB.Info2 = aXml.GetString2(StringResources.Lookup(44458));
		WB.Info3 = aXml.GetString2(StringResources.Lookup(44478));
		WB.Info4 = aXml.GetString2(StringResources.Lookup(44503));
		// The three counters are read as integers and stored as their text.
		WB.Count1 = aXml.GetInt32(StringResources.Lookup(44523)).ToString();
		WB.Count2 = aXml.GetInt32(StringResources.Lookup(44524)).ToString();
		WB.Count3 = aXml.GetInt32(StringResources.Lookup(44532)).ToString();
		WB.Amount = aXml.GetDecimal(StringResources.Lookup(44615));
		WB.Quantity = aXml.GetInt32(StringResources.Lookup(44618));
		WB.DocumentText = numDocumento;
		WB.DateText = aData;
		WB.AddressText = aIndStr;
		WB.OpenedAt = aXml.GetDateTime(StringResources.Lookup(44626));
		WB.SecondAddressText = aIndStr2;
		WB.ClosedAt = aXml.GetDateTime(StringResources.Lookup(44644));
		WB.NameText = nome;
		WB.ContactText = riferimento;
		WB.PhoneText = aTel;
		return WB;
	}

}
