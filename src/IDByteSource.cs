/*
 * Supplies fresh raw byte values to the IDByte<T> constructor.
 */
namespace Shared
{
	public interface IDByteSource<T>
	{
		byte GenNewId();
	}
}
