/*
 * A key-value store: Put adds a value, and TryGetValue reports whether one was found.
 */
namespace Requirements
{
	public interface ICache<TKey, TValue>
	{
		void Put(TKey key, TValue value);
		bool TryGetValue(TKey key, out TValue value);
	}
}
