/*
 * Empty context passed to structure extraction; it holds no data.
 */
namespace BansheeGz.BGDatabase
{
	public class BGGoogleSheetDataStructureProviderContext
	{
	}
}
