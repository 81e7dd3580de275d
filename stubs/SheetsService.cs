// Stand-in for the Google.Apis.Sheets.v4 package and the Google Sheets service: spreadsheet <id> is <folder>/<id>.json; a sheet [] holds only a chart
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Google.Apis.Sheets.v4.Data;

namespace Google.Apis.Sheets.v4
{
	public class SheetsService
	{
		public readonly SpreadsheetsResource Spreadsheets;

		public SheetsService(string folder)
		{
			Spreadsheets = new SpreadsheetsResource {folder = folder};
		}
	}

	public class SpreadsheetsResource
	{
		internal string folder;

		public ValuesResource Values => new ValuesResource {spreadsheets = this};

		private JsonElement Read(string spreadsheetId)
		{
			return JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, spreadsheetId + ".json"))).RootElement;
		}

		public GetRequest Get(string spreadsheetId)
		{
			return new GetRequest {sheets = Read(spreadsheetId)};
		}

		public class GetRequest
		{
			internal JsonElement sheets;

			public Spreadsheet Execute()
			{
				// RowCount and ColumnCount here are the extent of the JSON data, whereas the API
				// reports the sheet's whole grid.
				return new Spreadsheet {Sheets = sheets.EnumerateObject().Select(sheet => new Sheet {Properties = new SheetProperties {Title = sheet.Name, GridProperties = sheet.Value.GetArrayLength() == 0 ? null : new GridProperties
					{RowCount = sheet.Value.GetArrayLength(), ColumnCount = sheet.Value.EnumerateArray().Select(row => row.GetArrayLength()).Max()}}}).ToList()};
			}
		}

		public class ValuesResource
		{
			internal SpreadsheetsResource spreadsheets;

			public BatchGetRequest BatchGet(string spreadsheetId)
			{
				return new BatchGetRequest {sheets = spreadsheets.Read(spreadsheetId)};
			}

			public class BatchGetRequest
			{
				public enum MajorDimensionEnum
				{
					ROWS
				}

				public enum ValueRenderOptionEnum
				{
					UNFORMATTEDVALUE
				}

				internal JsonElement sheets;
				public IList<string> Ranges;
				public MajorDimensionEnum MajorDimension;
				public ValueRenderOptionEnum ValueRenderOption;

				/// <summary>
				/// This stub ignores MajorDimension and ValueRenderOption and always returns rows
				/// with numbers as double. It also gives an empty list, not null, for a range
				/// without data, unlike the API.
				/// </summary>
				public BatchGetValuesResponse Execute()
				{
					return new BatchGetValuesResponse {ValueRanges = Ranges.Select(range =>
					{
						string[] parts = range.Split("'!R");
						int[] bounds = parts[1].Replace(":R", "C").Split('C').Select(int.Parse).ToArray();
						return new ValueRange {Values = sheets.GetProperty(parts[0].Substring(1)).EnumerateArray().Skip(bounds[0] - 1).Take(bounds[2] - bounds[0] + 1)
							.Select(row => (IList<object>) row.EnumerateArray().Skip(bounds[1] - 1).Take(bounds[3] - bounds[1] + 1)
								.Select(cell => cell.ValueKind == JsonValueKind.Number ? cell.GetDouble() : (object) cell.ToString()).ToList()).ToList()};
					}).ToList()};
				}
			}
		}
	}
}

namespace Google.Apis.Sheets.v4.Data
{
	public class Spreadsheet
	{
		public IList<Sheet> Sheets;
	}

	public class Sheet
	{
		public SheetProperties Properties;
	}

	public class SheetProperties
	{
		public string Title;
		public GridProperties GridProperties;
	}

	public class GridProperties
	{
		public int? RowCount;
		public int? ColumnCount;
	}

	public class BatchGetValuesResponse
	{
		public IList<ValueRange> ValueRanges;
	}

	public class ValueRange
	{
		public IList<IList<object>> Values;
	}
}
