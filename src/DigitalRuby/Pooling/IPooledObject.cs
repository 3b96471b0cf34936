namespace DigitalRuby.Pooling
{
	/// <summary>
	/// Implement this interface to receive call backs for when an object is pulled from a pool
	/// or is returned to a pool
	/// </summary>
	public interface IPooledObject
	{
		/// <summary>
		/// Called when the pool first creates the object.
		/// </summary>
		void PooledObjectInstantiated();

		void PooledObjectSpawned();

		void PooledObjectReturnedToPool();
	}
}
