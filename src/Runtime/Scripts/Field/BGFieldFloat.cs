/*
 * Empty class whose Type serves as a field type, named BGFieldFloat.
 */
namespace BansheeGz.BGDatabase
{
	public class BGFieldFloat
	{
	}
}
