/*
 * Supplies fresh raw int values to the ID<T> constructor.
 */
namespace Shared
{
	public interface IDSource<T>
	{
		int GenNewId();
	}
}
