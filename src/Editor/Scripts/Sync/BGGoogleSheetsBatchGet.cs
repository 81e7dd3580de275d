/*
 * Reads several rectangular sheet ranges in one Sheets batchGet call and passes every returned
 * cell to a caller-supplied mapper. Callers add DataRange objects first and then call Execute.
 * Cells reach the mapper with the index of their range in add order, their absolute sheet
 * coordinates in R1C1 terms, and their value as an invariant-culture string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Google.Apis.Sheets.v4;
using Google.Apis.Sheets.v4.Data;

namespace BansheeGz.BGDatabase
{
	public class BGGoogleSheetsBatchGet
	{
		public abstract class DataMapper
		{
			public abstract void ProcessCell(int rangeIndex, int column, int row, string cellValue);
		}

		public class DataRange
		{
			public readonly string sheetName;
			public readonly int fromColumn;
			public readonly int toColumn;
			public readonly int fromRow;
			public readonly int toRow;

			public DataRange(string sheetName, int fromColumn, int toColumn, int fromRow, int toRow)
			{
				this.sheetName = sheetName;
				this.fromColumn = fromColumn;
				this.toColumn = toColumn;
				this.fromRow = fromRow;
				this.toRow = toRow;
			}
		}

		private readonly BGGoogleSheetsManager manager;
		private readonly List<DataRange> ranges = new List<DataRange>();

		public BGGoogleSheetsBatchGet(BGGoogleSheetsManager manager)
		{
			this.manager = manager;
		}

		public void AddRange(DataRange range)
		{
			ranges.Add(range);
		}

		public void Execute(DataMapper mapper, SpreadsheetsResource.ValuesResource.BatchGetRequest.MajorDimensionEnum majorDimension,
			SpreadsheetsResource.ValuesResource.BatchGetRequest.ValueRenderOptionEnum valueRenderOption)
		{
			SpreadsheetsResource.ValuesResource.BatchGetRequest request = manager.Service.Spreadsheets.Values.BatchGet(manager.SpreadsheetId);
			// Each range becomes R1C1 notation with the sheet name quoted; for example, sheet
			// Items, rows 1 to 3 and columns 1 to 5 give 'Items'!R1C1:R3C5.
			request.Ranges = ranges.Select(range => "'" + range.sheetName + "'!R" + range.fromRow + "C" + range.fromColumn + ":R" + range.toRow + "C" + range.toColumn).ToList();
			request.MajorDimension = majorDimension;
			request.ValueRenderOption = valueRenderOption;

			IList<ValueRange> valueRanges = request.Execute().ValueRanges;
			for (int i = 0; i < valueRanges.Count; i++)
			{
				IList<IList<object>> rows = valueRanges[i].Values;
				// A range returned without values yields no cells.
				if (rows == null) continue;
				for (int row = 0; row < rows.Count; row++)
				{
					// Each row is walked only as far as its own length, so short rows report fewer
					// cells.
					for (int column = 0; column < rows[row].Count; column++)
					{
						// Response offsets are shifted by the range start, and index i relies on
						// the response keeping request order; for example, the second cell of the
						// first row of R2C3:R4C5 arrives as column 4, row 2.
						mapper.ProcessCell(i, ranges[i].fromColumn + column, ranges[i].fromRow + row, Convert.ToString(rows[row][column], CultureInfo.InvariantCulture));
					}
				}
			}
		}
	}
}
