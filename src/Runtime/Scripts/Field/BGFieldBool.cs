/*
 * Empty class whose Type serves as a field type, named BGFieldBool.
 */
namespace BansheeGz.BGDatabase
{
	public class BGFieldBool
	{
	}
}
