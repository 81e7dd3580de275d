/*
 * Builds a BGSyncDataStructure that describes each sheet of a Google spreadsheet by reading its
 * header row and a few data rows in a single batch request. Extract adds one meta and one range
 * per sheet in the same loop, so range indexes line up with meta positions. DataMapper then
 * collects header names and sample values per column, and Flush turns them into fields whose types
 * are guessed from those samples.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Google.Apis.Sheets.v4;
using Google.Apis.Sheets.v4.Data;

namespace BansheeGz.BGDatabase
{
	/// <summary>
	/// Requests the header and first rows from the Google sheets to scan spreadsheet structure
	/// </summary>
	public class BGGoogleSheetsDataStructureProviderDelegate
	{
		private class DataMapper : BGGoogleSheetsBatchGet.DataMapper
		{
			private readonly BGSyncDataStructure dataStructure;
			private readonly SheetData[] sheetsData;

			public DataMapper(BGSyncDataStructure dataStructure)
			{
				this.dataStructure = dataStructure;
				// There is one SheetData per meta at the same index, so the range index passed to
				// ProcessCell picks the matching sheet.
				sheetsData = new SheetData[dataStructure.metas.Count];
				for (int i = 0; i < sheetsData.Length; i++)
				{
					sheetsData[i] = new SheetData(dataStructure.metas[i].sheetName, i);
				}
			}

			public override void ProcessCell(int rangeIndex, int column, int row, string cellValue)
			{
				// Blank cells are dropped. A blank header leaves a null slot, and blank values
				// take no part in type guessing.
				if (string.IsNullOrEmpty(cellValue)) return;

				SheetData sheetData = sheetsData[rangeIndex];
				// Row 1 is the header row. A column headed "_id" gets no field, so its values are
				// ignored below as well.
				if (row == 1)
				{
					// header
					if (!"_id".Equals(cellValue))
					{
						sheetData.AddField(cellValue, column);
					}
				}
				else
				{
					// skip if there is no header
					if (sheetData.fields.Length <= column) return;

					FieldData fieldData = sheetData.fields[column];
					// This slot is null when the column's header was blank or "_id".
					if (fieldData == null) return;
					fieldData.values.Add(cellValue);
				}
			}

			public void Flush()
			{
				for (int i = 0; i < sheetsData.Length; i++)
				{
					SheetData sheetData = sheetsData[i];
					BGSyncDataStructure.BGSyncMetaData meta = dataStructure.metas[i];
					foreach (FieldData fieldData in sheetData.fields)
					{
						if (fieldData == null) continue;
						BGSyncDataStructure.BGSyncFieldData syncFieldData = new BGSyncDataStructure.BGSyncFieldData(meta, fieldData.name) {fieldType = fieldData.FieldType};
						meta.fields.Add(syncFieldData);
					}
				}
			}
		}

		class SheetData
		{
			public readonly string name;
			public readonly int range;

			public FieldData[] fields = Array.Empty<FieldData>();

			public SheetData(string name, int range)
			{
				this.name = name;
				this.range = range;
			}

			public void AddField(string name, int index)
			{
				// Resize grows the array to index + 1 and keeps existing entries. For example, a
				// header in column 4 of an empty array gives length 5, with columns 0 to 3 still
				// null.
				Resize(index);
				fields[index] = new FieldData(name, index);
			}

			private void Resize(int index)
			{
				if (index < fields.Length) return;
				FieldData[] oldFields = fields;
				fields = new FieldData[index + 1];
				if (oldFields.Length > 0)
				{
					Array.Copy(oldFields, 0, fields, 0, oldFields.Length);
				}
			}
		}

		class FieldData
		{
			public readonly string name;
			public readonly int column;
			public readonly List<string> values = new List<string>();

			public FieldData(string name, int column)
			{
				this.name = name;
				this.column = column;
			}

			/// <summary>
			/// A type survives only if every sample parses as it, checked in the order bool, int,
			/// float, then string. With samples "0", "1", "2", bool fails at "2" and int holds,
			/// giving BGFieldInt. With "1.5", only float holds.
			/// </summary>
			public Type FieldType
			{
				get
				{
					bool isBool = true;
					bool isInt = true;
					bool isFloat = true;

					foreach (string value in values)
					{
						if (isBool) isBool = "0".Equals(value) || "1".Equals(value);
						if (isInt) isInt = int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _);
						if (isFloat) isFloat = float.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _);
						
						// Stops early once no candidate type is left.
						if(!isBool && !isInt && !isFloat) break;
					}
					if(values.Count == 0) return typeof(BGFieldString);
					if (isBool) return typeof(BGFieldBool);
					if (isInt) return typeof(BGFieldInt);
					if (isFloat) return typeof(BGFieldFloat);
					return typeof(BGFieldString);
				}
			}
		}

		/// <summary>
		/// Caps the last row requested per sheet, so only the header and the first few rows are
		/// sampled.
		/// </summary>
		private int MaxRowsToRead = 10;

		public BGSyncDataStructure Extract(BGGoogleSheetsManager manager, BGGoogleSheetDataStructureProviderContext context)
		{
			BGSyncDataStructure dataStructure = new BGSyncDataStructure();
			IList<Sheet> sheets = manager.Spreadsheet.Sheets;

			if (sheets != null && sheets.Count > 0)
			{
				BGGoogleSheetsBatchGet batchGet = new BGGoogleSheetsBatchGet(manager);

				foreach (Sheet sheet in sheets)
				{
					// A sheet without grid properties gets neither a meta nor a range, which keeps
					// the two in step.
					if (sheet.Properties.GridProperties == null) continue;
					string sheetName = sheet.Properties.Title;
					BGSyncDataStructure.BGSyncMetaData meta = new BGSyncDataStructure.BGSyncMetaData(dataStructure, sheetName);
					dataStructure.metas.Add(meta);

					int fields = sheet.Properties.GridProperties.ColumnCount.Value;
					int rows = sheet.Properties.GridProperties.RowCount.Value;
					
					// reading header + first few lines to get types
					batchGet.AddRange(new BGGoogleSheetsBatchGet.DataRange(sheetName, 1, fields+1, 1, Math.Min(rows, MaxRowsToRead)));
				}

				DataMapper dataMapper = new DataMapper(dataStructure);
				batchGet.Execute(dataMapper,
					SpreadsheetsResource.ValuesResource.BatchGetRequest.MajorDimensionEnum.ROWS,
					SpreadsheetsResource.ValuesResource.BatchGetRequest.ValueRenderOptionEnum.UNFORMATTEDVALUE);
				// Flush must follow Execute, because field types depend on all the sampled values.
				dataMapper.Flush();
			}
			return dataStructure;
		}
	}
}
