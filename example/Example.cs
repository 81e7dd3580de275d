/*
 * Extracts the structure of spreadsheet args[1] through a service built from args[0], then prints
 * each sheet name with every header and its field type name indented beneath.
 */
#:project ../src/BGDatabase.csproj
using BansheeGz.BGDatabase;
using Google.Apis.Sheets.v4;

BGSyncDataStructure structure = new BGGoogleSheetsDataStructureProviderDelegate().Extract(new BGGoogleSheetsManager(new SheetsService(args[0]), args[1]),
	new BGGoogleSheetDataStructureProviderContext());
foreach (BGSyncDataStructure.BGSyncMetaData meta in structure.metas)
{
	Console.WriteLine(meta.sheetName);
	foreach (BGSyncDataStructure.BGSyncFieldData field in meta.fields)
	{
		Console.WriteLine("\t" + field.headerName + ": " + field.fieldType.Name);
	}
}
