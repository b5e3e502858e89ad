/*
 * Supplies fresh raw short values to the IDShort<T> constructor.
 */
namespace Shared
{
	public interface IDShortSource<T>
	{
		short GenNewId();
	}
}
