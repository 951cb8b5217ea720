/*
 * Downloads a list of rows and turns each reply block into a DetailRow2 carrying raw fields plus
 * display strings. LoadRecords clears the caller's list, sends the device, user and company
 * identifiers with one extra AppState value, then calls leggiOperazioneAperta on each block. That
 * method composes texts for document, date, phones, both addresses, name and contact, and it also
 * keeps the raw status.
 */
using System;
using System.Collections.Generic;


class RecordListLoader
{

	/// <summary>
	/// The list is emptied before the send. A failed send returns false with an empty list, and an
	/// empty or block-less reply returns true with an empty list.
	/// </summary>
	public bool LoadRecords(ref List<DetailRow2> rows)  {

		rows.Clear();

		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(7655), StringResources.Lookup(7663));
		wreq.AddString(StringResources.Lookup(7722), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(7730), AppState.UserId);
		wreq.AddString(StringResources.Lookup(7738), AppState.CompanyId);
		wreq.AddString(StringResources.Lookup(7741), AppState.cs);

		byte[] res = new byte[0];
		if (Dialogs.SendRequest(wreq.Serialize(), ref res)) {
			if (res.Length > 0) {
				RecordReader xml = new RecordReader(res);
				// ciclo SE ci sono righe nella tabella dell'xml
				while (xml.ReadNextBlock()) {
					// Rows are added in reply order, one per block.
					DetailRow2 row = leggiOperazioneAperta(xml);
					rows.Add(row);
				}
			}
		} else return false;

		return true;
	}

	/// <summary>
	/// Reads only the reader's current block, so it must be called right after a ReadNextBlock that
	/// returned true.
	/// </summary>
	private DetailRow2 leggiOperazioneAperta(RecordReader aXml)	{

		// Documento
		string numDoc = aXml.GetString2(StringResources.Lookup(7749));
		// When the status equals one fixed resource string, the document number gets a separator
		// and an upper-cased translated label. The order code, if any, follows that label.
		if (aXml.GetString2(StringResources.Lookup(6984)) == StringResources.Lookup(7006)) {
			numDoc = string.Concat(numDoc, StringResources.Lookup(7004), ViewHelper.Translate(StringResources.Lookup(7013)).ToUpper());
		}
		// The order code is added only when TextParser.HasText accepts it, wrapped between two
		// separators.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(7030)))) {
			numDoc = string.Concat(numDoc, StringResources.Lookup(7049), aXml.GetString2(StringResources.Lookup(7030)), StringResources.Lookup(7067));
		}

		string aData = "";
		// Without FeatureFlags.IsFirstRun the date text stays empty.
		if (FeatureFlags.IsFirstRun) {
			aData = aXml.GetString2(StringResources.Lookup(7097));
		}

		string aTel = "";
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(7137)))) {
			aTel = string.Concat(ViewHelper.Translate(StringResources.Lookup(5127)), StringResources.Lookup(5138), aXml.GetString2(StringResources.Lookup(7137)));
		}
		// The second phone is prefixed with a separator only when the first phone already produced
		// text.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(5137)))) {
			if (TextParser.HasText(aTel)) {
				aTel += StringResources.Lookup(7004);
			}
			aTel = string.Concat(aTel, ViewHelper.Translate(StringResources.Lookup(5167)), StringResources.Lookup(5138), aXml.GetString2(StringResources.Lookup(5137)));
		}

		// indirizzi
		string aIndStr = Dialogs.FormatAddress(aXml.GetString2(StringResources.Lookup(5195)), aXml.GetString2(StringResources.Lookup(6029)), aXml.GetString2(StringResources.Lookup(4268)), aXml.GetString2(StringResources.Lookup(4295)));
		string aIndStr2 = Dialogs.FormatAddress(aXml.GetString2(StringResources.Lookup(4320)), aXml.GetString2(StringResources.Lookup(4343)), aXml.GetString2(StringResources.Lookup(60805)), aXml.GetString2(StringResources.Lookup(60885)));

		string nome = "";
		// The first name is trimmed, then followed by a separator and the second name. With no
		// first name, the second name is used as is.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(60922)))) {
			nome = aXml.GetString2(StringResources.Lookup(60922)).Trim();
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(60941)))) {
				nome = string.Concat(nome, StringResources.Lookup(7004), aXml.GetString2(StringResources.Lookup(60941)));
			}
		} else {
			nome = aXml.GetString2(StringResources.Lookup(60941));
		}

		string riferimento = "";
		// The contact name is trimmed, then followed by the number after the shared separator and
		// the note after another separator. When the name lacks text, only the number is used and
		// the note is dropped.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(61274)))) {
			riferimento = aXml.GetString2(StringResources.Lookup(61274)).Trim();
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(61299)))) {
				riferimento = string.Concat(riferimento, StringResources.Lookup(7004), aXml.GetString2(StringResources.Lookup(61299)));
			}
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(61334)))) {
				riferimento = string.Concat(riferimento, StringResources.Lookup(60380), aXml.GetString2(StringResources.Lookup(61334)));
			}
		} else {
			riferimento = aXml.GetString2(StringResources.Lookup(61299));
		}

		DetailRow2 row = new DetailRow2();
		row.Id = aXml.GetInt32(StringResources.Lookup(60409));
		// Number and OrderCode hold raw values, while DocumentText holds the composed one.
		row.Number = aXml.GetString2(StringResources.Lookup(7749));
		row.OrderCode = aXml.GetString2(StringResources.Lookup(7030));
		row.TypeCode = aXml.GetString2(StringResources.Lookup(58562));
		row.SecondName = aXml.GetString2(StringResources.Lookup(60941));
		row.FirstName = aXml.GetString2(StringResources.Lookup(60922));
		row.ContactNumber = aXml.GetString2(StringResources.Lookup(61299));
		row.ContactName = aXml.GetString2(StringResources.Lookup(61274));
		row.ContactNote = aXml.GetString2(StringResources.Lookup(61334));
		row.Info1 = aXml.GetString2(StringResources.Lookup(58567));
		row.Info2 = aXml.GetString2(StringResources.Lookup(58594));
		row.Info3 = aXml.GetString2(StringResources.Lookup(57810));
		row.Info4 = aXml.GetString2(StringResources.Lookup(57835));
		row.Status = aXml.GetString2(StringResources.Lookup(6984));
		// The counters are read as integers and stored as text.
		row.Count1 = aXml.GetInt32(StringResources.Lookup(57855)).ToString();
		row.Count2 = aXml.GetInt32(StringResources.Lookup(57856)).ToString();
		row.Count3 = aXml.GetInt32(StringResources.Lookup(57864)).ToString();
		row.Amount = aXml.GetDecimal(StringResources.Lookup(57873));
		row.Quantity = aXml.GetInt32(StringResources.Lookup(57876));
		row.DocumentText = numDoc;
		row.DateText = aData;
		row.AddressText = aIndStr;
		// OpenedAt and ClosedAt are read as DateTime values, while the date text above is a raw
		// string.
		row.OpenedAt = aXml.GetDateTime(StringResources.Lookup(57884));
		row.SecondAddressText = aIndStr2;
		row.ClosedAt = aXml.GetDateTime(StringResources.Lookup(57910));
		row.NameText = nome;
		row.ContactText = riferimento;
		row.PhoneText = aTel;
		return row;
	}

}
