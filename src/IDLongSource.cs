/*
 * Supplies fresh raw long values to the IDLong<T> constructor.
 */
namespace Shared
{
	public interface IDLongSource<T>
	{
		long GenNewId();
	}
}
