/*
 * Lazily creates one shared T on the first Instance read, checking twice around a lock; Depose
 * clears it so the next read builds a fresh one.
 */
namespace Util
{
	public class Singleton<T> where T : new()
	{
		/// <summary>
		/// Protected Con and Init
		/// </summary>
		protected Singleton ()
		{
			// Init runs before any derived constructor body.
			Init();
		}

		protected virtual void Init()
		{

		}

		/// <summary>
		/// Manual dispose
		/// </summary>
		public static void Depose()
		{
			_instance = default(T);
		}

		private bool m_IsInit;

		protected static T _instance = default(T);
		private static object _objLock = new object ();

		public static T Instance
		{
			get 
			{
				if(_instance == null )
				{
					lock (_objLock)
					{
						if(_instance == null)
						{
							_instance = new T();
						}
					}
				}
				return _instance;
			}
		}
	}
}
