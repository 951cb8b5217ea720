/*
 * Keeps a static in-memory list of records, each holding items, notes and components, and moves it
 * between byte files that are read with RecordReader and written with RecordBuilder through
 * FileRW. ReadRecords rebuilds the list from a main file through ReadRecord, then overlays status,
 * item kind, detail kind, check state and category files on top of it. SaveItemKinds, SaveDetails,
 * SaveCheckStates and SaveCategories each change one entry in memory and then rewrite their whole
 * file from the list. GetRolePairs derives role pairs from open records and feature flags, and
 * GetFirstRecord, ApplyStatuses and the Count methods build on it. Because Record, Item and Detail
 * are structs, every in-place change copies an element out, edits it and stores it back.
 */
using System;
using System.Collections.Generic;
using SelneRex.Classi;
using SelneRex.Structs;

internal partial class AppState2
{
	public static void ClearRecords()
	{
		// Empties the shared list in place, so a reference obtained earlier from Records sees it
		// empty too.
		AppState2.records.Clear();
	}

	public static bool LoadFromDisk()
	{
		bool result;
		// Both files must exist. If either is missing, nothing is read and the result is still
		// true, so a run without saved settings counts as success.
		if (!FileRW.Exists(StringResources.Lookup(44027)) || !FileRW.Exists(StringResources.Lookup(42197)))
		{
			result = true;
		}
		else
		{
			// ReadAllBytes fills the array through ref. A failed read returns false and leaves
			// AppState untouched.
			byte[] array = new byte[0];
			bool flag = !FileRW.ReadAllBytes(StringResources.Lookup(44027), ref array);
			if (flag)
			{
				result = false;
			}
			else
			{
				RecordReader reader = new RecordReader(array);
				// Each block overwrites every setting, so with several blocks the last one wins. A
				// file with no blocks leaves the settings as they were and still returns true.
				while (reader.ReadNextBlock())
				{
					AppState.OperatorId = reader.GetInt32(StringResources.Lookup(42251));
					AppState.Setting3 = reader.GetString2(StringResources.Lookup(42256));
					AppState.Setting4 = reader.GetString2(StringResources.Lookup(42296));
					AppState.Setting5 = reader.GetString2(StringResources.Lookup(42364));
					AppState.Setting6 = reader.GetString2(StringResources.Lookup(42347));
					AppState.Setting7 = reader.GetString2(StringResources.Lookup(42476));
					AppState.Setting8 = reader.GetString2(StringResources.Lookup(42322));
					AppState.Setting9 = reader.GetString2(StringResources.Lookup(42414));
					AppState.Setting10 = reader.GetString2(StringResources.Lookup(42391));
					AppState.Setting11 = reader.GetString2(StringResources.Lookup(42723));
					AppState.Setting12 = reader.GetString2(StringResources.Lookup(42424));
					AppState.Setting13 = reader.GetString2(StringResources.Lookup(42492));
					AppState.Setting14 = reader.GetString2(StringResources.Lookup(42444));
					AppState.SettingNumber = reader.GetInt32(StringResources.Lookup(42314));
					AppState.SettingFlag1 = reader.IsTrue(StringResources.Lookup(42702));
					AppState.SettingFlag2 = reader.IsTrue(StringResources.Lookup(42744));
					AppState.Setting1 = reader.GetString2(StringResources.Lookup(42691));
					AppState.Setting2 = reader.GetString2(StringResources.Lookup(42464));
				}
				result = true;
			}
		}
		return result;
	}

	public static bool SaveAll(bool inviaCheckList, bool cancellaDati, List<ElementoCheckListValorizzato> vv, List<Immagine> ii, string mp)
	{
		// Steps run in a fixed order and the method stops at the first failure: export for the
		// current operator, optional checklist submission, write of the settings file, reload with
		// ReadRecords, notification, and optional deletion of five files. Only a failed export or
		// a failed submission calls AppState.Reset; later failures return false and keep the
		// in-memory state.
		ConfigExporter exporter = new ConfigExporter();
		bool flag = !exporter.Export(AppState.OperatorId);
		bool result;
		if (flag)
		{
			AppState.Reset();
			result = false;
		}
		else
		{
			bool flag2 = inviaCheckList;
			if (flag2)
			{
				ChecklistSubmitter submitter = new ChecklistSubmitter();
				// vv, ii and mp are only passed on to SubmitChecklist. When inviaCheckList is
				// false they are not read at all.
				bool flag3 = !submitter.SubmitChecklist(vv, ii, mp);
				if (flag3)
				{
					AppState.Reset();
					return false;
				}
			}
			// Collects the same eighteen AppState settings that LoadFromDisk assigns, each under
			// its own key. The operator id and the number use AddInt32, and the two flags use
			// AddBoolean.
			RecordBuilder builder = new RecordBuilder();
			builder.AddString(StringResources.Lookup(42795), AppState.Setting3);
			builder.AddString(StringResources.Lookup(42796), AppState.Setting6);
			builder.AddString(StringResources.Lookup(48211), AppState.Setting7);
			builder.AddString(StringResources.Lookup(42817), AppState.Setting12);
			builder.AddString(StringResources.Lookup(42844), AppState.Setting8);
			builder.AddBoolean(StringResources.Lookup(42880), AppState.SettingFlag1);
			builder.AddString(StringResources.Lookup(41851), AppState.Setting9);
			builder.AddString(StringResources.Lookup(41861), AppState.Setting5);
			builder.AddBoolean(StringResources.Lookup(41884), AppState.SettingFlag2);
			builder.AddString(StringResources.Lookup(41903), AppState.Setting14);
			builder.AddString(StringResources.Lookup(41923), AppState.Setting13);
			builder.AddString(StringResources.Lookup(41944), AppState.Setting10);
			builder.AddString(StringResources.Lookup(41971), AppState.Setting1);
			builder.AddInt32(StringResources.Lookup(41978), AppState.SettingNumber);
			builder.AddInt32(StringResources.Lookup(48130), AppState.OperatorId);
			builder.AddString(StringResources.Lookup(48129), AppState.Setting4);
			builder.AddString(StringResources.Lookup(48147), AppState.Setting11);
			builder.AddString(StringResources.Lookup(48168), AppState.Setting2);
			// A failed write stops here before ReadRecords runs, so the in-memory records still
			// reflect the previous load.
			bool flag4 = !FileRW.WriteAllBytes(StringResources.Lookup(48180), builder.Serialize());
			if (flag4)
			{
				result = false;
			}
			else
			{
				// The records are reloaded after the settings file is written. A false result ends
				// the save before the notification is sent.
				bool flag5 = !AppState2.ReadRecords();
				if (flag5)
				{
					result = false;
				}
				else
				{
					LinkNotifier notifier = new LinkNotifier();
					// The notification comes before any deletion, so when it fails the data files
					// stay on disk.
					bool flag6 = !notifier.Notify(StringResources.Lookup(48227));
					if (flag6)
					{
						result = false;
					}
					else
					{
						bool flag7 = cancellaDati;
						if (flag7)
						{
							// With cancellaDati set, five files are deleted one by one. A failed
							// delete stops the chain, leaves the later files in place and returns
							// false.
							bool flag8 = !FileRW.Delete(StringResources.Lookup(48225));
							if (flag8)
							{
								result = false;
							}
							else
							{
								bool flag9 = !FileRW.Delete(StringResources.Lookup(48265));
								if (flag9)
								{
									result = false;
								}
								else
								{
									bool flag10 = !FileRW.Delete(StringResources.Lookup(48307));
									if (flag10)
									{
										result = false;
									}
									else
									{
										bool flag11 = !FileRW.Delete(StringResources.Lookup(48346));
										if (flag11)
										{
											result = false;
										}
										else
										{
											bool flag12 = !FileRW.Delete(StringResources.Lookup(48383));
											if (flag12)
											{
												result = false;
												return result;
											}
										}
									}
								}
							}
						}
						// Reached on success, whether or not files were deleted.
						result = true;
					}
				}
			}
		}
		return result;
	}

	public static bool ReadRecords()
	{
		// Without the main file the method returns false and leaves the current list as it is. The
		// list is cleared only after the main file has been read successfully.
		if (!FileRW.Exists(StringResources.Lookup(48413)))
		{
			return false;
		}
		byte[] array = new byte[0];
		bool flag = !FileRW.ReadAllBytes(StringResources.Lookup(48413), ref array);
		if (flag)
		{
			return false;
		}
		// Clearing before parsing makes a repeated call replace the list rather than append to it.
		// Each block of the main file becomes one Record through ReadRecord.
		AppState2.records.Clear();
		RecordReader reader = new RecordReader(array);
		while (reader.ReadNextBlock())
		{
			AppState2.ReadRecord(reader);
		}
		// The overlay files follow, and each is optional: a missing or empty file is skipped. A
		// failed read returns false with the list already rebuilt and only the earlier overlays
		// applied. Overlays run after ReadRecord, so their values replace what the main file gave.
		bool flag2 = FileRW.Exists(StringResources.Lookup(48450));
		if (flag2)
		{
			bool flag3 = !FileRW.ReadAllBytes(StringResources.Lookup(48450), ref array);
			if (flag3)
			{
				return false;
			}
			bool flag4 = array.Length != 0;
			if (flag4)
			{
				reader = new RecordReader(array);
				while (reader.ReadNextBlock())
				{
					// Each status block sets IsClosed and Level on the first record with the same
					// id, replacing what ReadRecord derived. Ids that match no record are ignored.
					short num = reader.GetInt16(StringResources.Lookup(48490));
					bool closed = reader.IsTrue(StringResources.Lookup(48500));
					string level = reader.GetString2(StringResources.Lookup(48509));
					for (int i = 0; i < AppState2.records.Count; i++)
					{
						bool flag5 = AppState2.records[i].Id == num;
						if (flag5)
						{
							AppState2.Record record = AppState2.records[i];
							record.IsClosed = closed;
							record.Level = AppState2.ParseLevel(level);
							// Record is a struct, so the edited copy must be stored back or the
							// change is lost.
							AppState2.records[i] = record;
							break;
						}
					}
				}
			}
		}
		bool flag9 = FileRW.Exists(StringResources.Lookup(48519));
		if (flag9)
		{
			bool flag10 = !FileRW.ReadAllBytes(StringResources.Lookup(48519), ref array);
			if (flag10)
			{
				return false;
			}
			bool flag11 = array.Length != 0;
			if (flag11)
			{
				reader = new RecordReader(array);
				while (reader.ReadNextBlock())
				{
					// Item kinds are keyed by record id and item id. The detail kind, check state
					// and category overlays below follow the same pattern, each through its
					// matching Set method.
					AppState2.SetItemKind(reader.GetInt16(StringResources.Lookup(48490)), reader.GetInt16(StringResources.Lookup(48553)), AppState2.ParseItemKind(reader.GetString2(StringResources.Lookup(48509))));
				}
			}
		}
		bool flag12 = FileRW.Exists(StringResources.Lookup(48570));
		if (flag12)
		{
			bool flag13 = !FileRW.ReadAllBytes(StringResources.Lookup(48570), ref array);
			if (flag13)
			{
				return false;
			}
			bool flag14 = array.Length != 0;
			if (flag14)
			{
				RecordReader detailReader = new RecordReader(array);
				while (detailReader.ReadNextBlock())
				{
					// The two extra strings read here become the code and subcode that
					// SetDetailKind matches a detail by.
					AppState2.SetDetailKind(detailReader.GetInt16(StringResources.Lookup(48490)), detailReader.GetInt16(StringResources.Lookup(48553)), detailReader.GetString2(StringResources.Lookup(48605)), detailReader.GetString2(StringResources.Lookup(48620)), AppState2.ParseItemKind(detailReader.GetString2(StringResources.Lookup(48509))));
				}
			}
		}
		bool flag15 = FileRW.Exists(StringResources.Lookup(48637));
		if (flag15)
		{
			bool flag16 = !FileRW.ReadAllBytes(StringResources.Lookup(48637), ref array);
			if (flag16)
			{
				return false;
			}
			bool flag17 = array.Length != 0;
			if (flag17)
			{
				RecordReader checkReader = new RecordReader(array);
				while (checkReader.ReadNextBlock())
				{
					// Check is not read from the main file, so without this overlay every item
					// keeps the default Unchecked.
					AppState2.SetCheckState(checkReader.GetInt16(StringResources.Lookup(48490)), checkReader.GetInt16(StringResources.Lookup(48553)), AppState2.ParseCheckState(checkReader.GetString2(StringResources.Lookup(48678))));
				}
			}
		}
		bool flag18 = FileRW.Exists(StringResources.Lookup(48688));
		if (flag18)
		{
			bool flag19 = !FileRW.ReadAllBytes(StringResources.Lookup(48688), ref array);
			if (flag19)
			{
				return false;
			}
			bool flag20 = array.Length != 0;
			if (flag20)
			{
				RecordReader categoryReader = new RecordReader(array);
				while (categoryReader.ReadNextBlock())
				{
					AppState2.SetCategory(categoryReader.GetInt16(StringResources.Lookup(48490)), categoryReader.GetInt16(StringResources.Lookup(48553)), AppState2.ParseCategory(categoryReader.GetString2(StringResources.Lookup(48726))));
				}
			}
		}
		return true;
	}

	private static void ReadRecord(RecordReader reader)
	{
		// Parses one main-file block into a Record with its components, items and notes, derives
		// the summary fields, and appends the record to records.
		AppState2.RecordType recordType = AppState2.ParseRecordType(reader.GetString2(StringResources.Lookup(45791)));
		AppState2.Level level = AppState2.ParseLevel(reader.GetString2(StringResources.Lookup(45802)));
		bool value = false;
		// Sets the initial IsClosed value. Open and Pending records count as closed once they
		// carry any level above NoLevel; other types count as closed only at Critical. For
		// example, an Open record at Low starts closed, and a Closed record at High starts open.
		// ReadRecords may later replace this from the status file.
		bool flag = recordType == AppState2.RecordType.Open || recordType == AppState2.RecordType.Pending;
		if (flag)
		{
			bool flag2 = level > AppState2.Level.NoLevel;
			if (flag2)
			{
				value = true;
			}
		}
		else
		{
			bool flag3 = level == AppState2.Level.Critical;
			if (flag3)
			{
				value = true;
			}
		}
		AppState2.Record item = new AppState2.Record
		{
			Id = reader.GetInt16(StringResources.Lookup(45804)),
			Type = recordType,
			Level = level,
			IsClosed = value,
			Code = reader.GetString2(StringResources.Lookup(45822)),
			AddressLine1 = reader.GetString2(StringResources.Lookup(45838)),
			AddressLine2 = reader.GetString2(StringResources.Lookup(45844)),
			AddressLine3 = reader.GetString2(StringResources.Lookup(45848)),
			AddressLine4 = reader.GetString2(StringResources.Lookup(45857)),
			AddressLine5 = reader.GetString2(StringResources.Lookup(45871)),
			Coordinate1 = reader.GetDecimal(StringResources.Lookup(45879)),
			Coordinate2 = reader.GetDecimal(StringResources.Lookup(45890)),
			Info1 = reader.GetString2(StringResources.Lookup(45902)),
			Info2 = reader.GetString2(StringResources.Lookup(45912)),
			Info3 = reader.GetString2(StringResources.Lookup(45921)),
			Info4 = reader.GetString2(StringResources.Lookup(45943)),
			Date = reader.GetDateTime(StringResources.Lookup(45959)),
			Reference = reader.GetString2(StringResources.Lookup(45969)),
			Comment = reader.GetString2(StringResources.Lookup(45981)),
			Amount = reader.GetDecimal(StringResources.Lookup(45990)),
			Quantity = reader.GetInt32(StringResources.Lookup(46028)),
			StartDate = reader.GetDateTime(StringResources.Lookup(46050)),
			EndDate = reader.GetDateTime(StringResources.Lookup(46075))
		};
		// The lists are created even when the matching byte blocks are empty, so a loaded record
		// never has null lists, unlike default(Record).
		item.Items = new List<AppState2.Item>();
		item.Notes = new List<AppState2.Note>();
		item.Components = new List<AppState2.Component>();
		// Components are read in two passes over the same bytes, each pass with a fresh
		// RecordReader.
		byte[] array = reader.GetBytes(StringResources.Lookup(35862));
		bool flag4 = array.Length != 0;
		if (flag4)
		{
			List<string> list = new List<string>();
			RecordReader componentReader = new RecordReader(array);
			while (componentReader.ReadNextBlock())
			{
				AppState2.Component item2 = new AppState2.Component
				{
					Code = componentReader.GetString2(StringResources.Lookup(35871)),
					Name = componentReader.GetString2(StringResources.Lookup(35887)),
					OwnerKey = componentReader.GetString2(StringResources.Lookup(35904)),
					Reference = componentReader.GetString2(StringResources.Lookup(45969)),
					Comment = componentReader.GetString2(StringResources.Lookup(45981))
				};
				// The first pass keeps components whose OwnerKey equals AppState.currentKey and
				// remembers their codes.
				bool flag5 = item2.OwnerKey == AppState.currentKey;
				if (flag5)
				{
					list.Add(item2.Code);
					item.Components.Add(item2);
				}
			}
			componentReader = new RecordReader(array);
			while (componentReader.ReadNextBlock())
			{
				AppState2.Component item3 = new AppState2.Component
				{
					Code = componentReader.GetString2(StringResources.Lookup(35871)),
					Name = componentReader.GetString2(StringResources.Lookup(35887)),
					OwnerKey = componentReader.GetString2(StringResources.Lookup(35904)),
					Reference = componentReader.GetString2(StringResources.Lookup(45969)),
					Comment = componentReader.GetString2(StringResources.Lookup(45981))
				};
				// The second pass adds components whose owner key TextParser.IsEmpty does not
				// flag, skipping codes kept in the first pass. The current key's components
				// therefore come first, and a code under the current key hides that code under
				// other owners. Example: A/current, A/other and B/other give A/current, B/other.
				bool flag6 = !TextParser.IsEmpty(item3.OwnerKey) && !list.Contains(item3.Code);
				if (flag6)
				{
					item.Components.Add(item3);
				}
			}
		}
		byte[] array2 = reader.GetBytes(StringResources.Lookup(35915));
		bool flag7 = array2.Length != 0;
		if (flag7)
		{
			// Each item block carries two nested byte blocks, details and lines, each read with
			// its own RecordReader.
			RecordReader itemReader = new RecordReader(array2);
			while (itemReader.ReadNextBlock())
			{
				// Kind and Category come from the parse helpers, so unknown texts fall back to
				// None and Standard. FirstFlag and SecondFlag go through IsValidFlag, so a missing
				// text reads as true.
				AppState2.Item entry = new AppState2.Item
				{
					Id = itemReader.GetInt16(StringResources.Lookup(35920)),
					TypeCode = itemReader.GetString2(StringResources.Lookup(35933)),
					Title = itemReader.GetString2(StringResources.Lookup(35948)),
					FirstOption = itemReader.IsTrue(StringResources.Lookup(35962)),
					SecondOption = itemReader.IsTrue(StringResources.Lookup(35964)),
					Date = itemReader.GetDateTime(StringResources.Lookup(45959)),
					Code = itemReader.GetString2(StringResources.Lookup(35973)),
					Key = itemReader.GetString2(StringResources.Lookup(35982)),
					Extra = itemReader.GetString2(StringResources.Lookup(35998)),
					Number1 = itemReader.GetInt16(StringResources.Lookup(36000)),
					Number2 = itemReader.GetInt16(StringResources.Lookup(36008)),
					Value1 = itemReader.GetDecimal(StringResources.Lookup(36016)),
					Value2 = itemReader.GetDecimal(StringResources.Lookup(36021)),
					Label1 = itemReader.GetString2(StringResources.Lookup(36028)),
					Amount1 = itemReader.GetDecimal(StringResources.Lookup(36055)),
					Label2 = itemReader.GetString2(StringResources.Lookup(36069)),
					Amount2 = itemReader.GetDecimal(StringResources.Lookup(36092)),
					Field11 = itemReader.GetString2(StringResources.Lookup(36114)),
					Count7 = itemReader.GetInt16(StringResources.Lookup(36138)),
					Comment = itemReader.GetString2(StringResources.Lookup(45981)),
					Info1 = itemReader.GetString2(StringResources.Lookup(36159)),
					Info2 = itemReader.GetString2(StringResources.Lookup(36167)),
					Info3 = itemReader.GetString2(StringResources.Lookup(36185)),
					Info5 = itemReader.GetString2(StringResources.Lookup(36216)),
					Info6 = itemReader.GetString2(StringResources.Lookup(36228)),
					Info4 = itemReader.GetString2(StringResources.Lookup(36259)),
					Info7 = itemReader.GetString2(StringResources.Lookup(36273)),
					Status = itemReader.GetString2(StringResources.Lookup(36293)),
					StatusNote = itemReader.GetString2(StringResources.Lookup(36312)),
					Count2 = itemReader.GetInt16(StringResources.Lookup(36343)),
					Field2 = itemReader.GetString2(StringResources.Lookup(36365)),
					Count1 = itemReader.GetInt16(StringResources.Lookup(36395)),
					Field1 = itemReader.GetString2(StringResources.Lookup(36423)),
					Field3 = itemReader.GetString2(StringResources.Lookup(36451)),
					Count3 = itemReader.GetInt16(StringResources.Lookup(36469)),
					Field4 = itemReader.GetString2(StringResources.Lookup(36493)),
					Field5 = itemReader.GetString2(StringResources.Lookup(36518)),
					Count4 = itemReader.GetInt16(StringResources.Lookup(36536)),
					Field6 = itemReader.GetString2(StringResources.Lookup(36560)),
					Field7 = itemReader.GetString2(StringResources.Lookup(36585)),
					Count5 = itemReader.GetInt16(StringResources.Lookup(36611)),
					Field8 = itemReader.GetString2(StringResources.Lookup(36635)),
					Field9 = itemReader.GetString2(StringResources.Lookup(36661)),
					Count6 = itemReader.GetInt16(StringResources.Lookup(36691)),
					Field10 = itemReader.GetString2(StringResources.Lookup(36715)),
					FirstFlag = AppState2.IsValidFlag(itemReader.GetString2(StringResources.Lookup(36732))),
					SecondFlag = AppState2.IsValidFlag(itemReader.GetString2(StringResources.Lookup(36753))),
					AddressLine1 = itemReader.GetString2(StringResources.Lookup(36781)),
					AddressLine2 = itemReader.GetString2(StringResources.Lookup(36806)),
					AddressLine3 = itemReader.GetString2(StringResources.Lookup(36835)),
					AddressLine4 = itemReader.GetString2(StringResources.Lookup(36861)),
					Coordinate1 = itemReader.GetDecimal(StringResources.Lookup(34824)),
					Coordinate2 = itemReader.GetDecimal(StringResources.Lookup(34836)),
					Kind = AppState2.ParseItemKind(itemReader.GetString2(StringResources.Lookup(45802))),
					Category = AppState2.ParseCategory(itemReader.GetString2(StringResources.Lookup(34855)))
				};
				// Like the record lists, these are never null for a loaded item.
				entry.Details = new List<AppState2.Detail>();
				entry.Lines = new List<AppState2.Line>();
				byte[] array3 = itemReader.GetBytes(StringResources.Lookup(34866));
				bool flag8 = array3.Length != 0;
				if (flag8)
				{
					RecordReader detailReader = new RecordReader(array3);
					while (detailReader.ReadNextBlock())
					{
						AppState2.Detail item4 = new AppState2.Detail
						{
							Code = detailReader.GetString2(StringResources.Lookup(34872)),
							Reference = detailReader.GetString2(StringResources.Lookup(45969)),
							SubCode = detailReader.GetString2(StringResources.Lookup(34891)),
							Date = detailReader.GetDateTime(StringResources.Lookup(34904)),
							Comment = detailReader.GetString2(StringResources.Lookup(45981)),
							AddressLine1 = detailReader.GetString2(StringResources.Lookup(36781)),
							AddressLine2 = detailReader.GetString2(StringResources.Lookup(36806)),
							AddressLine3 = detailReader.GetString2(StringResources.Lookup(36835)),
							AddressLine4 = detailReader.GetString2(StringResources.Lookup(36861)),
							Coordinate1 = detailReader.GetDecimal(StringResources.Lookup(34824)),
							Coordinate2 = detailReader.GetDecimal(StringResources.Lookup(34836)),
							IsChecked = TextParser.ToBool(detailReader.GetString2(StringResources.Lookup(34928))),
							Kind = AppState2.ParseItemKind(detailReader.GetString2(StringResources.Lookup(45802)))
						};
						entry.Details.Add(item4);
					}
				}
				byte[] array4 = itemReader.GetBytes(StringResources.Lookup(34943));
				bool flag9 = array4.Length != 0;
				if (flag9)
				{
					RecordReader lineReader = new RecordReader(array4);
					while (lineReader.ReadNextBlock())
					{
						AppState2.Line item5 = new AppState2.Line
						{
							Id = lineReader.GetInt16(StringResources.Lookup(34949)),
							Code = lineReader.GetString2(StringResources.Lookup(34961)),
							Reference = lineReader.GetString2(StringResources.Lookup(45969)),
							Number1 = lineReader.GetInt16(StringResources.Lookup(36000)),
							Number2 = lineReader.GetInt16(StringResources.Lookup(36008)),
							Value1 = lineReader.GetDecimal(StringResources.Lookup(36016)),
							Value2 = lineReader.GetDecimal(StringResources.Lookup(36021)),
							Label1 = lineReader.GetString2(StringResources.Lookup(34973)),
							Description1 = lineReader.GetString2(StringResources.Lookup(34984)),
							Amount1 = lineReader.GetDecimal(StringResources.Lookup(35000)),
							Label2 = lineReader.GetString2(StringResources.Lookup(35015)),
							Description2 = lineReader.GetString2(StringResources.Lookup(35026)),
							Amount2 = lineReader.GetDecimal(StringResources.Lookup(35042)),
							Label3 = lineReader.GetString2(StringResources.Lookup(35049)),
							Description3 = lineReader.GetString2(StringResources.Lookup(35060)),
							Amount3 = lineReader.GetDecimal(StringResources.Lookup(35076)),
							Label4 = lineReader.GetString2(StringResources.Lookup(35091)),
							Description4 = lineReader.GetString2(StringResources.Lookup(35102)),
							Amount4 = lineReader.GetDecimal(StringResources.Lookup(35118)),
							Label5 = lineReader.GetString2(StringResources.Lookup(35125)),
							Description5 = lineReader.GetString2(StringResources.Lookup(35136)),
							Amount5 = lineReader.GetDecimal(StringResources.Lookup(35161)),
							Number3 = lineReader.GetInt16(StringResources.Lookup(35172)),
							Number4 = lineReader.GetInt16(StringResources.Lookup(35195))
						};
						entry.Lines.Add(item5);
					}
				}
				item.Items.Add(entry);
			}
		}
		byte[] array5 = reader.GetBytes(StringResources.Lookup(35215));
		bool flag10 = array5.Length != 0;
		if (flag10)
		{
			RecordReader noteReader = new RecordReader(array5);
			while (noteReader.ReadNextBlock())
			{
				AppState2.Note item6 = new AppState2.Note
				{
					Reference = noteReader.GetString2(StringResources.Lookup(45969)),
					AddressLine1 = noteReader.GetString2(StringResources.Lookup(45838)),
					AddressLine2 = noteReader.GetString2(StringResources.Lookup(45844)),
					AddressLine3 = noteReader.GetString2(StringResources.Lookup(45848)),
					AddressLine4 = noteReader.GetString2(StringResources.Lookup(45857)),
					AddressLine5 = noteReader.GetString2(StringResources.Lookup(45871)),
					Coordinate1 = noteReader.GetDecimal(StringResources.Lookup(45879)),
					Coordinate2 = noteReader.GetDecimal(StringResources.Lookup(45890))
				};
				item.Notes.Add(item6);
			}
		}
		// HasMainItems and HasOtherItems split the items by type code. An item whose TypeCode
		// equals the looked-up text sets the first, and any other item sets the second. With no
		// items, both stay false.
		item.HasMainItems = false;
		item.HasOtherItems = false;
		using (List<AppState2.Item>.Enumerator enumerator = item.Items.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AppState2.Item item7 = enumerator.Current;
				bool flag11 = item7.TypeCode == StringResources.Lookup(35248);
				if (flag11)
				{
					item.HasMainItems = true;
				}
				else
				{
					item.HasOtherItems = true;
				}
			}
		}
		// FirstFlag starts true. With exactly one item, and that item of the checked type code,
		// FirstFlag copies that item's flag.
		item.FirstFlag = true;
		bool flag12 = item.Items.Count == 1 && item.Items[0].TypeCode == StringResources.Lookup(35292);
		if (flag12)
		{
			item.FirstFlag = item.Items[0].FirstFlag;
		}
		// With several items, FirstFlag turns false only when at least one item has the checked
		// type and every such item has FirstFlag false. Example: three items where two of that
		// type are both false gives false. If one of the two is true, or no item has that type,
		// FirstFlag stays true.
		bool flag13 = item.Items.Count > 1;
		if (flag13)
		{
			int num = 0;
			int num2 = 0;
			using (List<AppState2.Item>.Enumerator enumerator = item.Items.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					AppState2.Item current = enumerator.Current;
					bool flag14 = current.TypeCode == StringResources.Lookup(35292);
					if (flag14)
					{
						num++;
						bool flag15 = !current.FirstFlag;
						if (flag15)
						{
							num2++;
						}
					}
				}
			}
			bool flag16 = num > 0 && num == num2;
			if (flag16)
			{
				item.FirstFlag = false;
			}
		}
		// SecondFlag has only the single-item rule. With several items it stays true whatever the
		// items hold.
		item.SecondFlag = true;
		bool flag17 = item.Items.Count == 1 && item.Items[0].TypeCode == StringResources.Lookup(35292);
		if (flag17)
		{
			item.SecondFlag = item.Items[0].SecondFlag;
		}
		// Title is the first item's title, or "" when there are no items.
		item.Title = "";
		bool flag18 = item.Items.Count != 0;
		if (flag18)
		{
			item.Title = item.Items[0].Title;
		}
		// Records are appended in file order, which is the order GetRolePairs and ApplyStatuses
		// scan.
		AppState2.records.Add(item);
	}

	public static AppState2.Item FindItem(short recordId, short itemId)
	{
		// Returns the first item with the id inside any record with the id, as a copy. With no
		// match it returns default(Item), whose Details and Lines are null, unlike a loaded item.
		// Change stored items through the Set methods instead.
		foreach (AppState2.Record record in AppState2.records)
		{
			bool flag = record.Id == recordId;
			if (flag)
			{
				foreach (AppState2.Item item in record.Items)
				{
					bool flag2 = item.Id != itemId;
					if (!flag2)
					{
						return item;
					}
				}
			}
		}
		return default(AppState2.Item);
	}

	public static List<AppState2.Item> GetItemsByRecord(short recordId)
	{
		// Gathers the items of every record with the id into a new list. The items are struct
		// copies, but their Details and Lines lists are shared with the stored items.
		List<AppState2.Item> list = new List<AppState2.Item>();
		foreach (AppState2.Record record in AppState2.records)
		{
			bool flag = record.Id == recordId;
			if (flag)
			{
				foreach (AppState2.Item item in record.Items)
				{
					list.Add(item);
				}
			}
		}
		return list;
	}

	public static AppState2.Item FindItemByKey(string key)
	{
		foreach (AppState2.Record record in AppState2.records)
		{
			foreach (AppState2.Item item in record.Items)
			{
				// Only items of one type code are searched by Key, and the first match over all
				// records wins.
				bool flag = item.TypeCode == StringResources.Lookup(35649);
				if (flag)
				{
					bool flag2 = item.Key == key;
					if (flag2)
					{
						return item;
					}
				}
			}
		}
		return default(AppState2.Item);
	}

	public static AppState2.Detail FindDetail(short recordId, short itemId, string code, string subCode, DateTime date)
	{
		foreach (AppState2.Record record in AppState2.records)
		{
			bool flag = record.Id == recordId;
			if (flag)
			{
				foreach (AppState2.Item item in record.Items)
				{
					bool flag2 = item.Id == itemId;
					if (flag2)
					{
						foreach (AppState2.Detail detail in item.Details)
						{
							// Code, SubCode and Date must all match. DateTime equality compares
							// ticks, so the time of day must match as well.
							bool flag3 = detail.Code == code;
							if (flag3)
							{
								bool flag4 = detail.SubCode == subCode;
								if (flag4)
								{
									bool flag5 = detail.Date == date;
									if (flag5)
									{
										return detail;
									}
								}
							}
						}
					}
				}
			}
		}
		return default(AppState2.Detail);
	}

	public static AppState2.Record GetFirstRecord()
	{
		// Returns the record of the first role pair, which is the first not-closed record in list
		// order that yields a pair. When there is none, it returns default(Record), whose lists
		// are null.
		List<AppState2.RolePair> list = AppState2.GetRolePairs();
		bool flag = list.Count == 0;
		AppState2.Record result;
		if (flag)
		{
			result = default(AppState2.Record);
		}
		else
		{
			result = list[0].Record;
		}
		return result;
	}

	public static AppState2.Role GetFirstRole()
	{
		// Returns NoRole when no pair exists. Otherwise it returns the first pair's role, which
		// belongs to the record GetFirstRecord returns.
		List<AppState2.RolePair> list = AppState2.GetRolePairs();
		bool flag = list.Count == 0;
		AppState2.Role result;
		if (flag)
		{
			result = AppState2.Role.NoRole;
		}
		else
		{
			result = list[0].Role;
		}
		return result;
	}

	public static List<AppState2.RolePair> GetRolePairs()
	{
		List<AppState2.RolePair> list = new List<AppState2.RolePair>();
		foreach (AppState2.Record record in AppState2.records)
		{
			// Closed records produce no pairs. The Unknown type produces none either, since the
			// switch has no case for it.
			bool flag5 = record.IsClosed;
			if (!flag5)
			{
				switch (record.Type)
				{
				case AppState2.RecordType.Open:
					list.Add(new AppState2.RolePair
					{
						Record = record,
						Role = AppState2.Role.Observer
					});
					break;
				case AppState2.RecordType.Closed:
				{
					// A Closed-type record can yield up to four pairs, one for each enabled flag,
					// and each flag admits a wider range of levels. IsTagged admits only NoLevel,
					// IsSearching up to Low, IsFiltered up to Medium and IsSorted up to High;
					// Critical never qualifies. The order of these checks sets the order of the
					// pairs, which ApplyStatuses relies on. Example with all flags on: Low gives
					// Approver, Assignee, Observer.
					bool isTagged = FeatureFlags.IsTagged;
					if (isTagged)
					{
						bool flag = record.Level == AppState2.Level.NoLevel;
						if (flag)
						{
							list.Add(new AppState2.RolePair
							{
								Record = record,
								Role = AppState2.Role.Author
							});
						}
					}
					bool isSearching = FeatureFlags.IsSearching;
					if (isSearching)
					{
						bool flag2 = record.Level == AppState2.Level.NoLevel || record.Level == AppState2.Level.Low;
						if (flag2)
						{
							list.Add(new AppState2.RolePair
							{
								Record = record,
								Role = AppState2.Role.Approver
							});
						}
					}
					bool isFiltered = FeatureFlags.IsFiltered;
					if (isFiltered)
					{
						bool flag3 = record.Level == AppState2.Level.NoLevel || record.Level == AppState2.Level.Low || record.Level == AppState2.Level.Medium;
						if (flag3)
						{
							list.Add(new AppState2.RolePair
							{
								Record = record,
								Role = AppState2.Role.Assignee
							});
						}
					}
					bool isSorted = FeatureFlags.IsSorted;
					if (isSorted)
					{
						bool flag4 = record.Level == AppState2.Level.NoLevel || record.Level == AppState2.Level.Low || record.Level == AppState2.Level.Medium || record.Level == AppState2.Level.High;
						if (flag4)
						{
							list.Add(new AppState2.RolePair
							{
								Record = record,
								Role = AppState2.Role.Observer
							});
						}
					}
					break;
				}
				case AppState2.RecordType.Pending:
					list.Add(new AppState2.RolePair
					{
						Record = record,
						Role = AppState2.Role.Author
					});
					break;
				}
			}
		}
		return list;
	}

	public static bool ApplyStatuses()
	{
		// Picks the first record in list order that is not closed and advances it one step.
		int num = -1;
		for (int i = 0; i < AppState2.records.Count; i++)
		{
			bool flag = !AppState2.records[i].IsClosed;
			if (flag)
			{
				num = i;
				break;
			}
		}
		// Open and Pending records are simply closed. A Closed-type record advances by its role
		// pairs, which GetRolePairs computes from the stored list before this copy is written
		// back.
		AppState2.Record record = AppState2.records[num];
		bool flag2 = record.Type == AppState2.RecordType.Open;
		if (flag2)
		{
			record.IsClosed = true;
		}
		bool flag3 = record.Type == AppState2.RecordType.Closed;
		if (flag3)
		{
			List<AppState2.RolePair> list = AppState2.GetRolePairs();
			// When there are no pairs at all, or this record has at most one, the record is closed
			// and its level reset to NoLevel.
			bool flag4 = list.Count == 0;
			if (flag4)
			{
				record.IsClosed = true;
				record.Level = AppState2.Level.NoLevel;
			}
			else
			{
				int num5 = 0;
				using (List<AppState2.RolePair>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						AppState2.RolePair current = enumerator.Current;
						bool flag5 = current.Record.Id == record.Id;
						if (flag5)
						{
							num5++;
						}
					}
				}
				bool flag6 = num5 <= 1;
				if (flag6)
				{
					record.IsClosed = true;
					record.Level = AppState2.Level.NoLevel;
				}
				else
				{
					// With two or more pairs, the level moves to the step named by the record's
					// first pair. Example with all four flags on: NoLevel gives Author, Approver,
					// Assignee, Observer, so the level becomes Low. Then Approver comes first,
					// giving Medium, and then Assignee, giving High. At High only Observer is
					// left, so the record closes at NoLevel.
					using (List<AppState2.RolePair>.Enumerator enumerator = list.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							AppState2.RolePair current2 = enumerator.Current;
							bool flag7 = current2.Record.Id == record.Id;
							if (flag7)
							{
								record.IsClosed = false;
								AppState2.Role role = current2.Role;
								if (role != AppState2.Role.Author)
								{
									if (role != AppState2.Role.Approver)
									{
										if (role == AppState2.Role.Assignee)
										{
											record.Level = AppState2.Level.High;
										}
									}
									else
									{
										record.Level = AppState2.Level.Medium;
									}
								}
								else
								{
									record.Level = AppState2.Level.Low;
								}
								break;
							}
						}
					}
				}
			}
		}
		bool flag8 = record.Type == AppState2.RecordType.Pending;
		if (flag8)
		{
			record.IsClosed = true;
		}
		// The record is stored back before the status file is built, so the file includes the
		// change.
		AppState2.records[num] = record;
		// Rewrites the whole status file with the id, closed flag and level key of every record.
		// The keys are registered once, and each record's values are cleared, set and flushed as
		// one row. The result is the success of the write.
		RecordBuilder builder = new RecordBuilder();
		builder.RegisterKey(StringResources.Lookup(35670), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(35655), RecordBuilder.ValueKind.Boolean);
		builder.RegisterKey(StringResources.Lookup(35660), RecordBuilder.ValueKind.String);
		using (List<AppState2.Record>.Enumerator enumerator = AppState2.records.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AppState2.Record record2 = enumerator.Current;
				builder.ClearValues();
				builder.SetInt16(StringResources.Lookup(35670), record2.Id);
				builder.SetBoolean(StringResources.Lookup(35655), record2.IsClosed);
				builder.SetString(StringResources.Lookup(35660), AppState2.LevelToKey(record2.Level));
				builder.FlushPayload();
			}
		}
		bool flag9 = !FileRW.WriteAllBytes(StringResources.Lookup(35680), builder.Serialize());
		return !flag9;
	}

	public static void UpdateRecord(short recordId, decimal amount, int quantity, DateTime startDate, DateTime endDate)
	{
		// Changes only the first record with the id. With no match, the list stays unchanged.
		// Nothing is written to disk here.
		for (int i = 0; i < AppState2.records.Count; i++)
		{
			bool flag = AppState2.records[i].Id == recordId;
			if (flag)
			{
				AppState2.Record record = AppState2.records[i];
				record.Amount = amount;
				record.Quantity = quantity;
				record.StartDate = startDate;
				record.EndDate = endDate;
				AppState2.records[i] = record;
				break;
			}
		}
	}

	public static bool SaveItemKinds(short recordId, short itemId, AppState2.ItemKind kind)
	{
		// Applies the change in memory first, then rewrites the whole kind file with one row for
		// each item of every record, so the file mirrors the full list.
		AppState2.SetItemKind(recordId, itemId, kind);
		RecordBuilder builder = new RecordBuilder();
		builder.RegisterKey(StringResources.Lookup(35743), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(35720), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(35733), RecordBuilder.ValueKind.String);
		using (List<AppState2.Record>.Enumerator enumerator = AppState2.records.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AppState2.Record record = enumerator.Current;
				using (List<AppState2.Item>.Enumerator enumerator2 = record.Items.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						AppState2.Item item = enumerator2.Current;
						builder.ClearValues();
						builder.SetInt16(StringResources.Lookup(35743), record.Id);
						builder.SetInt16(StringResources.Lookup(35720), item.Id);
						builder.SetString(StringResources.Lookup(35733), AppState2.ItemKindToKey(item.Kind));
						builder.FlushPayload();
					}
				}
			}
		}
		bool flag = !FileRW.WriteAllBytes(StringResources.Lookup(35753), builder.Serialize());
		return !flag;
	}

	public static bool SaveDetails(short recordId, short itemId, string code, string subCode, AppState2.ItemKind kind)
	{
		// Rows here are one per detail rather than one per item, keyed by record id, item id, code
		// and subcode.
		AppState2.SetDetailKind(recordId, itemId, code, subCode, kind);
		RecordBuilder builder = new RecordBuilder();
		builder.RegisterKey(StringResources.Lookup(35797), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(35815), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(35824), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(33795), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(35795), RecordBuilder.ValueKind.String);
		using (List<AppState2.Record>.Enumerator enumerator = AppState2.records.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AppState2.Record record = enumerator.Current;
				using (List<AppState2.Item>.Enumerator enumerator2 = record.Items.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						AppState2.Item item = enumerator2.Current;
						foreach (AppState2.Detail detail in item.Details)
						{
							builder.ClearValues();
							builder.SetInt16(StringResources.Lookup(35797), record.Id);
							builder.SetInt16(StringResources.Lookup(35815), item.Id);
							builder.SetString(StringResources.Lookup(35824), detail.Code);
							builder.SetString(StringResources.Lookup(33795), detail.SubCode);
							builder.SetString(StringResources.Lookup(35795), AppState2.ItemKindToKey(detail.Kind));
							builder.FlushPayload();
						}
					}
				}
			}
		}
		bool flag = !FileRW.WriteAllBytes(StringResources.Lookup(33808), builder.Serialize());
		return !flag;
	}

	public static bool SaveCheckStates(short recordId, short itemId, AppState2.CheckState state)
	{
		// Same pattern as SaveItemKinds, writing each item's check state as text.
		AppState2.SetCheckState(recordId, itemId, state);
		RecordBuilder builder = new RecordBuilder();
		builder.RegisterKey(StringResources.Lookup(33878), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(33861), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(33851), RecordBuilder.ValueKind.String);
		using (List<AppState2.Record>.Enumerator enumerator = AppState2.records.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AppState2.Record record = enumerator.Current;
				using (List<AppState2.Item>.Enumerator enumerator2 = record.Items.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						AppState2.Item item = enumerator2.Current;
						builder.ClearValues();
						builder.SetInt16(StringResources.Lookup(33878), record.Id);
						builder.SetInt16(StringResources.Lookup(33861), item.Id);
						builder.SetString(StringResources.Lookup(33851), AppState2.CheckStateToText(item.Check));
						builder.FlushPayload();
					}
				}
			}
		}
		bool flag = !FileRW.WriteAllBytes(StringResources.Lookup(33888), builder.Serialize());
		return !flag;
	}

	public static bool SaveCategories(short recordId, short itemId, AppState2.Category category)
	{
		// Same pattern as SaveItemKinds, writing each item's category as text.
		AppState2.SetCategory(recordId, itemId, category);
		RecordBuilder builder = new RecordBuilder();
		builder.RegisterKey(StringResources.Lookup(33949), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(33936), RecordBuilder.ValueKind.Int16);
		builder.RegisterKey(StringResources.Lookup(33925), RecordBuilder.ValueKind.String);
		using (List<AppState2.Record>.Enumerator enumerator = AppState2.records.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AppState2.Record record = enumerator.Current;
				using (List<AppState2.Item>.Enumerator enumerator2 = record.Items.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						AppState2.Item item = enumerator2.Current;
						builder.ClearValues();
						builder.SetInt16(StringResources.Lookup(33949), record.Id);
						builder.SetInt16(StringResources.Lookup(33936), item.Id);
						builder.SetString(StringResources.Lookup(33925), AppState2.CategoryToText(item.Category));
						builder.FlushPayload();
					}
				}
			}
		}
		bool flag = !FileRW.WriteAllBytes(StringResources.Lookup(33967), builder.Serialize());
		return !flag;
	}

	private static void SetItemKind(short recordId, short itemId, AppState2.ItemKind kind)
	{
		// The Record copy still shares its Items list with the stored record. Storing the edited
		// Item back into record.Items therefore updates the list without writing the Record back.
		// Only the first match changes.
		for (int i = 0; i < AppState2.records.Count; i++)
		{
			bool flag = AppState2.records[i].Id == recordId;
			if (flag)
			{
				AppState2.Record record = AppState2.records[i];
				for (int j = 0; j < record.Items.Count; j++)
				{
					bool flag2 = record.Items[j].Id == itemId;
					if (flag2)
					{
						AppState2.Item item = record.Items[j];
						item.Kind = kind;
						record.Items[j] = item;
						return;
					}
				}
			}
		}
	}

	private static void SetDetailKind(short recordId, short itemId, string code, string subCode, AppState2.ItemKind kind)
	{
		for (int i = 0; i < AppState2.records.Count; i++)
		{
			bool flag = AppState2.records[i].Id == recordId;
			if (flag)
			{
				AppState2.Record record = AppState2.records[i];
				for (int j = 0; j < record.Items.Count; j++)
				{
					bool flag2 = record.Items[j].Id == itemId;
					if (flag2)
					{
						AppState2.Item item = record.Items[j];
						for (int k = 0; k < item.Details.Count; k++)
						{
							// Date is not compared, so when several details share a code and
							// subcode with different dates, only the first one changes.
							bool flag3 = true;
							bool flag4 = item.Details[k].Code == code;
							if (flag4)
							{
								bool flag5 = item.Details[k].SubCode == subCode;
								if (flag5)
								{
									flag3 = false;
								}
							}
							bool flag6 = flag3;
							if (!flag6)
							{
								AppState2.Detail detail = item.Details[k];
								detail.Kind = kind;
								item.Details[k] = detail;
								return;
							}
						}
					}
				}
			}
		}
	}

	private static void SetCheckState(short recordId, short itemId, AppState2.CheckState state)
	{
		// Same lookup and store-back pattern as SetItemKind, for the check state.
		for (int i = 0; i < AppState2.records.Count; i++)
		{
			bool flag = AppState2.records[i].Id == recordId;
			if (flag)
			{
				AppState2.Record record = AppState2.records[i];
				for (int j = 0; j < record.Items.Count; j++)
				{
					bool flag2 = record.Items[j].Id == itemId;
					if (flag2)
					{
						AppState2.Item item = record.Items[j];
						item.Check = state;
						record.Items[j] = item;
						return;
					}
				}
			}
		}
	}

	private static void SetCategory(short recordId, short itemId, AppState2.Category category)
	{
		// Same lookup and store-back pattern as SetItemKind, for the category.
		for (int i = 0; i < AppState2.records.Count; i++)
		{
			bool flag = AppState2.records[i].Id == recordId;
			if (flag)
			{
				AppState2.Record record = AppState2.records[i];
				for (int j = 0; j < record.Items.Count; j++)
				{
					bool flag2 = record.Items[j].Id == itemId;
					if (flag2)
					{
						AppState2.Item item = record.Items[j];
						item.Category = category;
						record.Items[j] = item;
						return;
					}
				}
			}
		}
	}

	public static bool HasRecords()
	{
		bool flag = AppState2.records.Count == 0;
		return !flag;
	}

	public static bool AllRecordsClosed()
	{
		// An empty list counts as all closed.
		foreach (AppState2.Record record in AppState2.records)
		{
			bool flag = !record.IsClosed;
			if (flag)
			{
				return false;
			}
		}
		return true;
	}

	public static string MapKeyName(string key)
	{
		string result;
		// Six known keys each map to a text. Anything else, null included, gives "".
		if (key == StringResources.Lookup(33997))
		{
			result = StringResources.Lookup(34021);
		}
		else if (key == StringResources.Lookup(34001))
		{
			result = StringResources.Lookup(34034);
		}
		else if (key == StringResources.Lookup(34005))
		{
			result = StringResources.Lookup(34042);
		}
		else if (key == StringResources.Lookup(34009))
		{
			result = StringResources.Lookup(34052);
		}
		else if (key == StringResources.Lookup(34013))
		{
			result = StringResources.Lookup(34065);
		}
		else if (key == StringResources.Lookup(34017))
		{
			result = StringResources.Lookup(34082);
		}
		else
		{
			result = "";
		}
		return result;
	}

	public static bool SaveSummaries()
	{
		// Fetches rows for the current operator. A failed load returns false without writing the
		// file; otherwise each loaded row becomes one file row.
		RowListLoader loader = new RowListLoader();
		bool flag = !loader.LoadRows(AppState.OperatorId);
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			RecordBuilder builder = new RecordBuilder();
			builder.RegisterKey(StringResources.Lookup(34103), RecordBuilder.ValueKind.Int16);
			builder.RegisterKey(StringResources.Lookup(34113), RecordBuilder.ValueKind.String);
			builder.RegisterKey(StringResources.Lookup(34094), RecordBuilder.ValueKind.Boolean);
			using (List<RowListLoader.Row>.Enumerator enumerator = loader.Rows.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					RowListLoader.Row current = enumerator.Current;
					builder.ClearValues();
					builder.SetInt16(StringResources.Lookup(34103), current.Code);
					builder.SetString(StringResources.Lookup(34113), current.Note);
					builder.SetBoolean(StringResources.Lookup(34094), current.Flagged);
					builder.FlushPayload();
				}
			}
			bool flag2 = !FileRW.WriteAllBytes(StringResources.Lookup(34123), builder.Serialize());
			result = !flag2;
		}
		return result;
	}

	public static bool SaveDetailFile()
	{
		// Uses the same loader and fields as SaveComponents, but with other keys and another file.
		ScoreLoader loader = new ScoreLoader();
		bool flag = !loader.Load(AppState.OperatorId);
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			RecordBuilder builder = new RecordBuilder();
			builder.RegisterKey(StringResources.Lookup(34163), RecordBuilder.ValueKind.Int16);
			builder.RegisterKey(StringResources.Lookup(34183), RecordBuilder.ValueKind.Int16);
			builder.RegisterKey(StringResources.Lookup(34173), RecordBuilder.ValueKind.String);
			using (List<ScoreLoader.ScoreEntry>.Enumerator enumerator = loader.Scores.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ScoreLoader.ScoreEntry current = enumerator.Current;
					builder.ClearValues();
					builder.SetInt16(StringResources.Lookup(34163), current.Number);
					builder.SetInt16(StringResources.Lookup(34183), current.Rank);
					builder.SetString(StringResources.Lookup(34173), current.Title);
					builder.FlushPayload();
				}
			}
			bool flag2 = !FileRW.WriteAllBytes(StringResources.Lookup(34192), builder.Serialize());
			result = !flag2;
		}
		return result;
	}

	public static bool SaveNotes()
	{
		// Writes one row per loaded detail entry. A failed load returns false before anything is
		// written.
		DetailListLoader loader = new DetailListLoader();
		bool flag = !loader.Load(AppState.OperatorId);
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			RecordBuilder builder = new RecordBuilder();
			builder.RegisterKey(StringResources.Lookup(34281), RecordBuilder.ValueKind.Int16);
			builder.RegisterKey(StringResources.Lookup(34236), RecordBuilder.ValueKind.Int16);
			builder.RegisterKey(StringResources.Lookup(34249), RecordBuilder.ValueKind.String);
			builder.RegisterKey(StringResources.Lookup(34264), RecordBuilder.ValueKind.String);
			builder.RegisterKey(StringResources.Lookup(34234), RecordBuilder.ValueKind.String);
			using (List<DetailListLoader.DetailEntry>.Enumerator enumerator = loader.Details.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DetailListLoader.DetailEntry current = enumerator.Current;
					builder.ClearValues();
					builder.SetInt16(StringResources.Lookup(34281), current.Code);
					builder.SetInt16(StringResources.Lookup(34236), current.Level);
					builder.SetString(StringResources.Lookup(34249), current.Name);
					builder.SetString(StringResources.Lookup(34264), current.Description);
					builder.SetString(StringResources.Lookup(34234), current.Note);
					builder.FlushPayload();
				}
			}
			bool flag2 = !FileRW.WriteAllBytes(StringResources.Lookup(34299), builder.Serialize());
			result = !flag2;
		}
		return result;
	}

	public static bool SaveComponents()
	{
		// Same flow as SaveDetailFile, with its own keys and target file.
		ScoreLoader loader = new ScoreLoader();
		bool flag = !loader.Load(AppState.OperatorId);
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			RecordBuilder builder = new RecordBuilder();
			builder.RegisterKey(StringResources.Lookup(34338), RecordBuilder.ValueKind.Int16);
			builder.RegisterKey(StringResources.Lookup(34348), RecordBuilder.ValueKind.Int16);
			builder.RegisterKey(StringResources.Lookup(34361), RecordBuilder.ValueKind.String);
			using (List<ScoreLoader.ScoreEntry>.Enumerator enumerator = loader.Scores.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ScoreLoader.ScoreEntry current = enumerator.Current;
					builder.ClearValues();
					builder.SetInt16(StringResources.Lookup(34338), current.Number);
					builder.SetInt16(StringResources.Lookup(34348), current.Rank);
					builder.SetString(StringResources.Lookup(34361), current.Title);
					builder.FlushPayload();
				}
			}
			bool flag2 = !FileRW.WriteAllBytes(StringResources.Lookup(34379), builder.Serialize());
			result = !flag2;
		}
		return result;
	}

	/// <summary>
	/// Cancella tutti i file che contengono dati.
	/// </summary>
	public static void DeleteOldFiles()
	{
		// Each file is removed only if present, and the delete results are not checked.
		// AppState.Reset runs at the end in every case.
		bool flag = FileRW.Exists(StringResources.Lookup(34412));
		if (flag)
		{
			FileRW.Delete(StringResources.Lookup(34412));
		}
		bool flag2 = FileRW.Exists(StringResources.Lookup(34443));
		if (flag2)
		{
			FileRW.Delete(StringResources.Lookup(34443));
		}
		bool flag3 = FileRW.Exists(StringResources.Lookup(34472));
		if (flag3)
		{
			FileRW.Delete(StringResources.Lookup(34472));
		}
		bool flag4 = FileRW.Exists(StringResources.Lookup(34512));
		if (flag4)
		{
			FileRW.Delete(StringResources.Lookup(34512));
		}
		bool flag5 = FileRW.Exists(StringResources.Lookup(34554));
		if (flag5)
		{
			FileRW.Delete(StringResources.Lookup(34554));
		}
		AppState.Reset();
	}

	public static bool HasNoErrors()
	{
		// Returns true when the pending count is zero.
		bool flag = AppState2.CountPendingItems() == 0;
		return flag;
	}

	public static int CountPendingItems()
	{
		int num = 0;
		// The theme decides what is counted: Dark counts details, HighContrast counts items, and
		// any other theme returns 0. Under Dark, only items of the given type code without
		// SecondOption are considered, and each of their details that is not IsChecked and has
		// Kind None adds one. Example: such an item with three details, one checked and two
		// unchecked of Kind None, gives 2.
		bool flag = FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.Dark;
		if (flag)
		{
			foreach (AppState2.Item item in AppState2.GetFirstRecord().Items)
			{
				bool flag2 = item.TypeCode == StringResources.Lookup(34591);
				if (flag2)
				{
					bool flag3 = !item.SecondOption;
					if (flag3)
					{
						foreach (AppState2.Detail detail in item.Details)
						{
							bool flag4 = !detail.IsChecked;
							if (flag4)
							{
								bool flag5 = detail.Kind == AppState2.ItemKind.None;
								if (flag5)
								{
									num++;
								}
							}
						}
					}
				}
			}
		}
		// Under HighContrast, each such item whose own Kind is None adds one, and its details are
		// ignored. Only one of the two blocks can run, since the same theme value is compared.
		bool flag6 = FeatureFlags.CurrentTheme == FeatureFlags.ThemeKind.HighContrast;
		if (flag6)
		{
			foreach (AppState2.Item item2 in AppState2.GetFirstRecord().Items)
			{
				bool flag7 = item2.TypeCode == StringResources.Lookup(34591);
				if (flag7)
				{
					bool flag8 = !item2.SecondOption;
					if (flag8)
					{
						bool flag9 = item2.Kind == AppState2.ItemKind.None;
						if (flag9)
						{
							num++;
						}
					}
				}
			}
		}
		return num;
	}

	public static int CountVisibleItems()
	{
		int num = 0;
		// Counts the first record's items that are Unchecked and whose Status equals one looked-up
		// text.
		foreach (AppState2.Item item in AppState2.GetFirstRecord().Items)
		{
			bool flag = item.Check == AppState2.CheckState.Unchecked;
			if (flag)
			{
				bool flag2 = item.Status == StringResources.Lookup(34589);
				if (flag2)
				{
					num++;
				}
			}
		}
		return num;
	}

	public static int CountAnnotatedItems()
	{
		int num = 0;
		// Counts items whose Status equals another looked-up text, ignoring the check state.
		foreach (AppState2.Item item in AppState2.GetFirstRecord().Items)
		{
			bool flag = item.Status == StringResources.Lookup(34595);
			if (flag)
			{
				num++;
			}
		}
		return num;
	}

	public static int CountAllItems()
	{
		int num = 0;
		// Gives the same number as the first record's Items.Count.
		foreach (AppState2.Item item in AppState2.GetFirstRecord().Items)
		{
			num++;
		}
		return num;
	}

	public static int CountCategoryItems()
	{
		int num = 0;
		// Counts Custom items. Because ParseCategory maps unknown text to Standard, only exact
		// matches end up here.
		foreach (AppState2.Item item in AppState2.GetFirstRecord().Items)
		{
			bool flag = item.Category == AppState2.Category.Custom;
			if (flag)
			{
				num++;
			}
		}
		return num;
	}

	public static AppState2.RecordType ParseRecordType(string text)
	{
		AppState2.RecordType result;
		// Unmatched text, null included, gives Unknown, which GetRolePairs skips.
		if (text == StringResources.Lookup(34593))
		{
			result = AppState2.RecordType.Open;
		}
		else if (text == StringResources.Lookup(34599))
		{
			result = AppState2.RecordType.Closed;
		}
		else if (text == StringResources.Lookup(34597))
		{
			result = AppState2.RecordType.Pending;
		}
		else
		{
			result = AppState2.RecordType.Unknown;
		}
		return result;
	}

	public static AppState2.Level ParseLevel(string text)
	{
		AppState2.Level result;
		// Unmatched text gives NoLevel, the lowest level, which ReadRecord treats as no level set.
		if (text == StringResources.Lookup(34603))
		{
			result = AppState2.Level.Low;
		}
		else if (text == StringResources.Lookup(34601))
		{
			result = AppState2.Level.Medium;
		}
		else if (text == StringResources.Lookup(34607))
		{
			result = AppState2.Level.High;
		}
		else if (text == StringResources.Lookup(34605))
		{
			result = AppState2.Level.Critical;
		}
		else
		{
			result = AppState2.Level.NoLevel;
		}
		return result;
	}

	public static AppState2.ItemKind ParseItemKind(string text)
	{
		AppState2.ItemKind result;
		// Two inputs map to None: one explicit text and any unmatched text.
		if (text == StringResources.Lookup(34611))
		{
			result = AppState2.ItemKind.None;
		}
		else if (text == StringResources.Lookup(34609))
		{
			result = AppState2.ItemKind.Primary;
		}
		else if (text == StringResources.Lookup(34615))
		{
			result = AppState2.ItemKind.Secondary;
		}
		else if (text == StringResources.Lookup(34613))
		{
			result = AppState2.ItemKind.Tertiary;
		}
		else
		{
			result = AppState2.ItemKind.None;
		}
		return result;
	}

	public static AppState2.Category ParseCategory(string text)
	{
		AppState2.Category result;
		// Unmatched text falls back to Standard, the same result as the first text.
		if (text == StringResources.Lookup(34619))
		{
			result = AppState2.Category.Standard;
		}
		else if (text == StringResources.Lookup(34617))
		{
			result = AppState2.Category.Custom;
		}
		else
		{
			result = AppState2.Category.Standard;
		}
		return result;
	}

	public static AppState2.CheckState ParseCheckState(string text)
	{
		AppState2.CheckState result;
		// Unmatched text falls back to Unchecked, the same result as the first text.
		if (text == StringResources.Lookup(34623))
		{
			result = AppState2.CheckState.Unchecked;
		}
		else if (text == StringResources.Lookup(34621))
		{
			result = AppState2.CheckState.Checked;
		}
		else
		{
			result = AppState2.CheckState.Unchecked;
		}
		return result;
	}

	public static bool IsValidFlag(string text)
	{
		// Returns true unless the text has content and equals one looked-up value. When
		// TextParser.HasText reports no content, the result is true.
		bool flag = TextParser.HasText(text);
		bool result;
		if (flag)
		{
			bool flag2 = text == StringResources.Lookup(34627);
			if (flag2)
			{
				result = false;
			}
			else
			{
				result = true;
			}
		}
		else
		{
			result = true;
		}
		return result;
	}

	public static bool IsInvalidFlag(string text)
	{
		// Has the opposite default: true only when the text has content and equals one looked-up
		// value; no content gives false.
		bool flag = TextParser.HasText(text);
		bool result;
		if (flag)
		{
			bool flag2 = text == StringResources.Lookup(34625);
			if (flag2)
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static string RecordTypeToKey(AppState2.RecordType type)
	{
		// Unknown, and any value outside the three cases, gives "".
		switch (type)
		{
		case AppState2.RecordType.Open:
			return StringResources.Lookup(34631);
		case AppState2.RecordType.Closed:
			return StringResources.Lookup(34629);
		case AppState2.RecordType.Pending:
			return StringResources.Lookup(34635);
		default:
			return "";
		}
	}

	public static string LevelToKey(AppState2.Level level)
	{
		// Each of the five levels has its own key, and values outside the enum give "".
		switch (level)
		{
		case AppState2.Level.NoLevel:
			return StringResources.Lookup(34633);
		case AppState2.Level.Low:
			return StringResources.Lookup(34639);
		case AppState2.Level.Medium:
			return StringResources.Lookup(34637);
		case AppState2.Level.High:
			return StringResources.Lookup(34643);
		case AppState2.Level.Critical:
			return StringResources.Lookup(34641);
		default:
			return "";
		}
	}

	public static string ItemKindToKey(AppState2.ItemKind kind)
	{
		// Values outside the four kinds give "".
		switch (kind)
		{
		case AppState2.ItemKind.None:
			return StringResources.Lookup(34647);
		case AppState2.ItemKind.Primary:
			return StringResources.Lookup(34645);
		case AppState2.ItemKind.Secondary:
			return StringResources.Lookup(34651);
		case AppState2.ItemKind.Tertiary:
			return StringResources.Lookup(34649);
		default:
			return "";
		}
	}

	public static string CheckStateToText(AppState2.CheckState state)
	{
		// Values outside the two states give "".
		bool flag = state == AppState2.CheckState.Unchecked;
		string result;
		if (flag)
		{
			result = StringResources.Lookup(34655);
		}
		else
		{
			bool flag2 = state == AppState2.CheckState.Checked;
			if (flag2)
			{
				result = StringResources.Lookup(34653);
			}
			else
			{
				result = "";
			}
		}
		return result;
	}

	public static string CategoryToText(AppState2.Category category)
	{
		// Values outside the two categories give "".
		bool flag = category == AppState2.Category.Standard;
		string result;
		if (flag)
		{
			result = StringResources.Lookup(34659);
		}
		else
		{
			bool flag2 = category == AppState2.Category.Custom;
			if (flag2)
			{
				result = StringResources.Lookup(34657);
			}
			else
			{
				result = "";
			}
		}
		return result;
	}

	public static List<AppState2.Record> Records
	{
		get
		{
			// Returns the live list, not a copy, so edits by the caller change the shared state
			// that every method here reads.
			return AppState2.records;
		}
	}

	/// <summary>
	/// Shared by all the methods here. It holds Record structs, so edits need a copy-out and a
	/// store-back. Ids are not checked for uniqueness, and lookups take the first match.
	/// </summary>
	private static List<AppState2.Record> records = new List<AppState2.Record>();

	/// <summary>
	/// None is 0, so a default Item or Detail has Kind None, which CountPendingItems counts as
	/// pending.
	/// </summary>
	public enum ItemKind
	{
		None,
		Primary,
		Secondary,
		Tertiary
	}

	/// <summary>
	/// Unchecked is 0, so an item that no overlay touched stays Unchecked.
	/// </summary>
	public enum CheckState
	{
		Unchecked,
		Checked
	}

	public enum Category
	{
		Standard,
		Custom
	}

	/// <summary>
	/// Unknown is 0, so default(Record) has Type Unknown.
	/// </summary>
	public enum RecordType
	{
		Unknown,
		Open,
		Closed,
		Pending
	}

	/// <summary>
	/// Order matters: ReadRecord tests level &gt; NoLevel, and GetRolePairs admits levels from
	/// NoLevel upward per flag.
	/// </summary>
	public enum Level
	{
		NoLevel,
		Low,
		Medium,
		High,
		Critical
	}

	/// <summary>
	/// GetRolePairs assigns Author, Approver, Assignee and Observer, and GetFirstRole returns
	/// NoRole when nothing qualifies.
	/// </summary>
	public enum Role
	{
		NoRole,
		Owner,
		Reviewer,
		Author,
		Approver,
		Assignee,
		Observer,
		Guest,
		Administrator
	}

	public partial struct Detail
	{
		public string Code;

		public string Reference;

		public string SubCode;

		public DateTime Date;

		public string Comment;

		public string AddressLine1;

		public string AddressLine2;

		public string AddressLine3;

		public string AddressLine4;

		public decimal Coordinate1;

		public decimal Coordinate2;

		/// <summary>
		/// Set from text through TextParser.ToBool. CountPendingItems counts only details where
		/// this is false.
		/// </summary>
		public bool IsChecked;

		/// <summary>
		/// Changed by SetDetailKind, which locates the detail by Code and SubCode.
		/// </summary>
		public AppState2.ItemKind Kind;
	}

	public partial struct Line
	{
		public short Id;

		public string Code;

		public string Reference;

		public decimal Value1;

		public decimal Value2;

		public short Number1;

		public short Number2;

		public string Label1;

		public string Description1;

		public decimal Amount1;

		public string Label2;

		public string Description2;

		public decimal Amount2;

		public string Label3;

		public string Description3;

		public decimal Amount3;

		public string Label4;

		public string Description4;

		public decimal Amount4;

		public string Label5;

		public string Description5;

		public decimal Amount5;

		public short Number3;

		public short Number4;
	}

	public partial struct Item
	{
		public short Id;

		public string TypeCode;

		public string Title;

		public bool FirstOption;

		/// <summary>
		/// Items with this set are left out of CountPendingItems.
		/// </summary>
		public bool SecondOption;

		public DateTime Date;

		public string Code;

		public string Key;

		public string Extra;

		public short Number1;

		public short Number2;

		public decimal Value1;

		public decimal Value2;

		public string Label1;

		public decimal Amount1;

		public string Label2;

		public decimal Amount2;

		public string Comment;

		public string Info1;

		public string Info2;

		public string Info3;

		public string Info4;

		public string Info5;

		public string Info6;

		public string Info7;

		/// <summary>
		/// Not present in the main file. It is set only by the check-state overlay or by
		/// SaveCheckStates.
		/// </summary>
		public AppState2.CheckState Check;

		public string Status;

		public string StatusNote;

		public short Count1;

		public string Field1;

		public short Count2;

		public string Field2;

		public string Field3;

		public short Count3;

		public string Field4;

		public string Field5;

		public short Count4;

		public string Field6;

		public string Field7;

		public short Count5;

		public string Field8;

		public string Field9;

		public short Count6;

		public string Field10;

		public string Field11;

		public short Count7;

		/// <summary>
		/// Derived through IsValidFlag, so it is true when the text is empty.
		/// </summary>
		public bool FirstFlag;

		public bool SecondFlag;

		public string AddressLine1;

		public string AddressLine2;

		public string AddressLine3;

		public string AddressLine4;

		public decimal Coordinate1;

		public decimal Coordinate2;

		/// <summary>
		/// Read from the main file, then replaced by the item-kind overlay when one is present.
		/// </summary>
		public AppState2.ItemKind Kind;

		public AppState2.Category Category;

		/// <summary>
		/// Null only in default(Item); every loaded item gets a list.
		/// </summary>
		public List<AppState2.Detail> Details;

		public List<AppState2.Line> Lines;
	}

	public partial struct Note
	{
		public string Reference;

		public string AddressLine1;

		public string AddressLine2;

		public string AddressLine3;

		public string AddressLine4;

		public string AddressLine5;

		public decimal Coordinate1;

		public decimal Coordinate2;
	}

	public partial struct Component
	{
		public string Code;

		public string Name;

		public string OwnerKey;

		public string Reference;

		public string Comment;
	}

	public partial struct Record
	{
		/// <summary>
		/// The key for every lookup and overlay. Lookups take the first record with the id.
		/// </summary>
		public short Id;

		public AppState2.RecordType Type;

		public string Title;

		public string Code;

		public string AddressLine1;

		public string AddressLine2;

		public string AddressLine3;

		public string AddressLine4;

		public string AddressLine5;

		public string Info1;

		public string Info2;

		public decimal Coordinate1;

		public decimal Coordinate2;

		public string Info3;

		public string Info4;

		public DateTime Date;

		public string Reference;

		public string Comment;

		/// <summary>
		/// Together with HasOtherItems, this splits the items by type code when the record is
		/// loaded.
		/// </summary>
		public bool HasMainItems;

		public bool HasOtherItems;

		public decimal Amount;

		public int Quantity;

		public DateTime StartDate;

		public DateTime EndDate;

		/// <summary>
		/// Derived in ReadRecord, possibly replaced by the status file, and advanced by
		/// ApplyStatuses. Closed records yield no role pairs.
		/// </summary>
		public bool IsClosed;

		/// <summary>
		/// Derived from the items in ReadRecord, defaulting to true.
		/// </summary>
		public bool FirstFlag;

		public bool SecondFlag;

		/// <summary>
		/// Read at load, replaced by the status overlay, and stepped by ApplyStatuses from NoLevel
		/// up to High.
		/// </summary>
		public AppState2.Level Level;

		public List<AppState2.Component> Components;

		public List<AppState2.Item> Items;

		public List<AppState2.Note> Notes;
	}

	public partial struct RolePair
	{
		/// <summary>
		/// A struct copy taken when the pairs were built. Later changes to records are not seen
		/// through it.
		/// </summary>
		public AppState2.Record Record;

		public AppState2.Role Role;
	}
}
