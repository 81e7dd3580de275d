/*
 * Empty class whose Type serves as a field type, named BGFieldInt.
 */
namespace BansheeGz.BGDatabase
{
	public class BGFieldInt
	{
	}
}
