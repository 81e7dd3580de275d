/*
 * Empty class whose Type serves as a field type, named BGFieldString.
 */
namespace BansheeGz.BGDatabase
{
	public class BGFieldString
	{
	}
}
