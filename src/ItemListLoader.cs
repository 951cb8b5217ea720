/*
 * Downloads a list of records and maps each reply block to a CustomerRecord holding raw fields
 * plus composed display strings. LoadItems clears the caller's list, sends the device, user and
 * company identifiers with one more AppState value, then passes each block to leggiListino. That
 * method reads the block's fields and builds texts for document, date, phones, addresses, name,
 * contact, totals and description before filling the record.
 */
using System;
using System.Collections.Generic;


class ItemListLoader
{

	/// <summary>
	/// Returns false only when the send fails, and by then the list is already empty. An empty
	/// reply, or one without blocks, returns true with an empty list.
	/// </summary>
	public bool LoadItems(ref List<CustomerRecord> lstRecords)  {

		lstRecords.Clear();

		RecordBuilder wreq = new RecordBuilder();
		wreq.AddString(StringResources.Lookup(63381), StringResources.Lookup(52301));
		wreq.AddString(StringResources.Lookup(52401), AppState.DeviceIdCode);
		wreq.AddString(StringResources.Lookup(52417), AppState.UserId);
		wreq.AddString(StringResources.Lookup(52425), AppState.CompanyId);
		wreq.AddString(StringResources.Lookup(52432), AppState.cs);

		byte[] res = new byte[0];
		if (Dialogs.SendRequest(wreq.Serialize(), ref res)) {
			if (res.Length > 0) {

				RecordReader xml = new RecordReader(res);

				// ciclo SE ci sono righe nella tabella dell'xml
				while (xml.ReadNextBlock()) {
					// Records are appended in the order the blocks arrive.
					CustomerRecord record = leggiListino(xml);
					lstRecords.Add(record);
				}
			}
		} else return false;

		return true;
	}

	/// <summary>
	/// Works on the block the reader is positioned on, so it relies on LoadItems having just
	/// advanced the reader.
	/// </summary>
	private CustomerRecord leggiListino(RecordReader aXml)	{

		// Documento
		string numDoc = aXml.GetString2(StringResources.Lookup(52514));
		// When the status field equals one fixed resource string, a separator and an upper-cased
		// translated label are added to the document number. The status is also stored raw in
		// Status.
		if (aXml.GetString2(StringResources.Lookup(52528)) == StringResources.Lookup(52546)) {
			numDoc = string.Concat(numDoc, StringResources.Lookup(52562), ViewHelper.Translate(StringResources.Lookup(52566)).ToUpper());
		}
		// The order code follows, wrapped between two separators, only when TextParser.HasText
		// accepts it. With both parts present, the text reads number, status label, then order
		// code.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(52579)))) {
			numDoc = string.Concat(numDoc, StringResources.Lookup(52597), aXml.GetString2(StringResources.Lookup(52579)), StringResources.Lookup(52600));
		}

		string aData = "";
		// The date text stays empty unless FeatureFlags.IsFirstRun is set.
		if (FeatureFlags.IsFirstRun) {
			aData = aXml.GetString2(StringResources.Lookup(52606));
		}

		string aTel = "";
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(52632)))) {
			aTel = string.Concat(ViewHelper.Translate(StringResources.Lookup(52664)), StringResources.Lookup(52679), aXml.GetString2(StringResources.Lookup(52632)));
		}
		// A second phone gets a separator only if the first phone produced text, so with only the
		// second phone the text starts with its label.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(52682)))) {
			if (TextParser.HasText(aTel)) {
				aTel += StringResources.Lookup(52562);
			}
			aTel = string.Concat(aTel, ViewHelper.Translate(StringResources.Lookup(52714)), StringResources.Lookup(52679), aXml.GetString2(StringResources.Lookup(52682)));
		}

		// indirizzi
		string aIndStr = Dialogs.FormatAddress(aXml.GetString2(StringResources.Lookup(52902)), aXml.GetString2(StringResources.Lookup(52927)), aXml.GetString2(StringResources.Lookup(52945)), aXml.GetString2(StringResources.Lookup(52979)));
		string aIndStr2 = Dialogs.FormatAddress(aXml.GetString2(StringResources.Lookup(52996)), aXml.GetString2(StringResources.Lookup(53019)), aXml.GetString2(StringResources.Lookup(53043)), aXml.GetString2(StringResources.Lookup(53108)));

		string nome = "";
		// A trimmed first name, then the second name after a separator. With no first name, the
		// second name is used alone and untrimmed.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(53135)))) {
			nome = aXml.GetString2(StringResources.Lookup(53135)).Trim();
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(53158)))) {
				nome = string.Concat(nome, StringResources.Lookup(52562), aXml.GetString2(StringResources.Lookup(53158)));
			}
		} else {
			nome = aXml.GetString2(StringResources.Lookup(53158));
		}

		string riferimento = "";
		// The contact text is the trimmed name, then the number after the common separator and the
		// note after a different one. When the name has no text, only the number is kept and the
		// note is left out.
		if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(53168)))) {
			riferimento = aXml.GetString2(StringResources.Lookup(53168)).Trim();
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(53193)))) {
				riferimento = string.Concat(riferimento, StringResources.Lookup(52562), aXml.GetString2(StringResources.Lookup(53193)));
			}
			if (TextParser.HasText(aXml.GetString2(StringResources.Lookup(53209)))) {
				riferimento = string.Concat(riferimento, StringResources.Lookup(53227), aXml.GetString2(StringResources.Lookup(53209)));
			}
		} else {
			riferimento = aXml.GetString2(StringResources.Lookup(53193));
		}

		string nota = aXml.GetString2(StringResources.Lookup(53232));

		// Two short quantities and four decimal amounts feed the totals text below. The third and
		// fourth amounts carry their own labels from the reply.
		short qta1 = aXml.GetInt16(StringResources.Lookup(51207));
		short qta2 = aXml.GetInt16(StringResources.Lookup(51224));
		decimal imp1 = aXml.GetDecimal(StringResources.Lookup(51245));
		decimal imp2 = aXml.GetDecimal(StringResources.Lookup(51267));
		string descrImp3 = aXml.GetString2(StringResources.Lookup(51287));
		decimal imp3 = aXml.GetDecimal(StringResources.Lookup(51323));
		string descrImp4 = aXml.GetString2(StringResources.Lookup(51354));
		decimal imp4 = aXml.GetDecimal(StringResources.Lookup(51390));

		// Each nonzero value adds a label, a separator and the value, with the common separator
		// between pieces; zero values are skipped. Example: qta1 = 2, imp2 = 5, all others zero,
		// gives qta1's label, separator, "2", common separator, imp2's label, separator, formatted
		// 5, suffix.
		string totali = "";
		if (qta1 != 0) {
			if (TextParser.HasText(totali)) {
				totali += StringResources.Lookup(52562);
			}
			totali = string.Concat(totali, ViewHelper.Translate(StringResources.Lookup(51428)), StringResources.Lookup(52679), qta1.ToString());
		}
		if (qta2 != 0) {
			if (TextParser.HasText(totali)) {
				totali += StringResources.Lookup(52562);
			}
			totali = string.Concat(totali, ViewHelper.Translate(StringResources.Lookup(51448)), StringResources.Lookup(52679), qta2.ToString());
		}
		// The first two amounts use their own format strings and are followed by a suffix. The
		// last two reuse imp2's format string and have no suffix.
		if (imp1 != decimal.Zero) {
			if (TextParser.HasText(totali)) {
				totali += StringResources.Lookup(52562);
			}
			totali = string.Concat(new string[] { totali, ViewHelper.Translate(StringResources.Lookup(50439)), StringResources.Lookup(52679), ViewHelper.FormatNumber(imp1, StringResources.Lookup(50475)), StringResources.Lookup(50574) });
		}
		if (imp2 != decimal.Zero) {
			if (TextParser.HasText(totali)) {
				totali += StringResources.Lookup(52562);
			}
			totali = string.Concat(new string[] { totali, ViewHelper.Translate(StringResources.Lookup(50578)), StringResources.Lookup(52679), ViewHelper.FormatNumber(imp2, StringResources.Lookup(50593)), StringResources.Lookup(50609) });
		}
		// Here the label is the description read from the reply, not a translated resource.
		if (imp3 != decimal.Zero) {
			if (TextParser.HasText(totali)) {
				totali += StringResources.Lookup(52562);
			}
			totali = string.Concat(totali, descrImp3, StringResources.Lookup(52679), ViewHelper.FormatNumber(imp3, StringResources.Lookup(50593)));
		}
		if (imp4 != decimal.Zero) {
			if (TextParser.HasText(totali)) {
				totali += StringResources.Lookup(52562);
			}
			totali = string.Concat(totali, descrImp4, StringResources.Lookup(52679), ViewHelper.FormatNumber(imp4, StringResources.Lookup(50593)));
		}

		string descrizione = aXml.GetString2(StringResources.Lookup(50626));
		// A nonzero short value appends a separator, a translated label and that value to the
		// description. The field is read twice, once for the test and once for the text.
		if (aXml.GetInt16(StringResources.Lookup(50668)) != 0) {
			descrizione = string.Concat(new string[] { descrizione, StringResources.Lookup(52562), ViewHelper.Translate(StringResources.Lookup(50742)), StringResources.Lookup(52679), aXml.GetInt16(StringResources.Lookup(50668)).ToString() });
		}

		CustomerRecord rec = new CustomerRecord();
		rec.Id = aXml.GetInt32(StringResources.Lookup(50755));
		rec.Number = aXml.GetString2(StringResources.Lookup(52514));
		rec.OrderCode = aXml.GetString2(StringResources.Lookup(52579));
		rec.TypeCode = aXml.GetString2(StringResources.Lookup(50812));
		rec.SecondName = aXml.GetString2(StringResources.Lookup(53158));
		rec.FirstName = aXml.GetString2(StringResources.Lookup(53135));
		rec.REFNO = aXml.GetString2(StringResources.Lookup(50840));
		rec.ContactNumber = aXml.GetString2(StringResources.Lookup(53193));
		rec.ContactName = aXml.GetString2(StringResources.Lookup(53168));
		rec.ContactNote = aXml.GetString2(StringResources.Lookup(53209));
		rec.Info1 = aXml.GetString2(StringResources.Lookup(51160));
		rec.Info2 = aXml.GetString2(StringResources.Lookup(51190));
		rec.Info3 = aXml.GetString2(StringResources.Lookup(49172));
		rec.Info4 = aXml.GetString2(StringResources.Lookup(49192));
		rec.EXTRA5 = aXml.GetString2(StringResources.Lookup(49217));
		rec.Flag1 = aXml.IsTrue(StringResources.Lookup(49237));
		rec.Flag2 = aXml.IsTrue(StringResources.Lookup(49262));
		rec.Status = aXml.GetString2(StringResources.Lookup(52528));
		rec.Count1 = aXml.GetInt32(StringResources.Lookup(49273)).ToString();
		rec.Count2 = aXml.GetInt32(StringResources.Lookup(49282)).ToString();
		rec.Count3 = aXml.GetInt32(StringResources.Lookup(49290)).ToString();
		rec.Amount = aXml.GetDecimal(StringResources.Lookup(49299));
		rec.Quantity = aXml.GetInt32(StringResources.Lookup(49302));
		rec.DocumentText = numDoc;
		rec.DateText = aData;
		rec.AddressText = aIndStr;
		rec.OpenedAt = aXml.GetDateTime(StringResources.Lookup(49310));
		rec.SecondAddressText = aIndStr2;
		rec.ClosedAt = aXml.GetDateTime(StringResources.Lookup(49328));
		rec.NameText = nome;
		rec.ContactText = riferimento;
		rec.PhoneText = aTel;
		rec.REMARKS = nota;
		rec.TotalsText = totali;
		rec.DescriptionText = descrizione;

		return rec;
	}

}
