/*
 * Bundles the Sheets service with a spreadsheet id and runs the spreadsheet Get request once in
 * the constructor, caching its result in Spreadsheet.
 */
using Google.Apis.Sheets.v4;
using Google.Apis.Sheets.v4.Data;

namespace BansheeGz.BGDatabase
{
	public class BGGoogleSheetsManager
	{
		public readonly SheetsService Service;
		public readonly string SpreadsheetId;
		public readonly Spreadsheet Spreadsheet;

		public BGGoogleSheetsManager(SheetsService service, string spreadsheetId)
		{
			Service = service;
			SpreadsheetId = spreadsheetId;
			Spreadsheet = service.Spreadsheets.Get(spreadsheetId).Execute();
		}
	}
}
