/*
 * Creates one shared T per type on first access with double-checked locking; the volatile field
 * lets the unlocked check see a fully assigned instance.
 */
using System;

public class Singleton<T> where T : class, new()
{
	private static object _syncobj = new object();

	private static volatile T _instance;

	public static T Instance
	{
		get
		{
			if (Singleton<T>._instance == null)
			{
				lock (Singleton<T>._syncobj)
				{
					if (Singleton<T>._instance == null)
					{
						Singleton<T>._instance = Activator.CreateInstance<T>();
					}
				}
			}
			return Singleton<T>._instance;
		}
	}
}
