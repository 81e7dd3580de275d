/*
 * Runs extraction on the stub spreadsheet named sample. It checks the sheet order, each header's
 * chosen field type in order, and that the sheet named Empty yields no fields.
 */
using System.Linq;
using Google.Apis.Sheets.v4;
using Xunit;

namespace BansheeGz.BGDatabase
{
	public class BGGoogleSheetsDataStructureProviderDelegateTest
	{
		[Fact]
		public void ExtractScansSample()
		{
			// The stub folder path is relative to the test run's working directory.
			BGSyncDataStructure structure = new BGGoogleSheetsDataStructureProviderDelegate().Extract(new BGGoogleSheetsManager(new SheetsService("../../../../stubs"), "sample"),
				new BGGoogleSheetDataStructureProviderContext());

			Assert.Equal(new[] {"Items", "Empty"}, structure.metas.Select(meta => meta.sheetName));
			Assert.Equal(new[] {"flag BGFieldBool", "count BGFieldInt", "price BGFieldFloat", "name BGFieldString", "notes BGFieldString"},
				structure.metas[0].fields.Select(field => field.headerName + " " + field.fieldType.Name));
			Assert.Empty(structure.metas[1].fields);
		}
	}
}
