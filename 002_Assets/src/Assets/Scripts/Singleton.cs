/*
 * Reading Instance with nothing stored creates a new GameObject named after T and gives it a T
 * component. InstanceIsNull tests the stored value without creating one.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject (typeof(T).Name).AddComponent<T> ();
			return instance;
		}
		set { instance = value; }
	}

	public static bool InstanceIsNull ()
	{
		return instance == null;
	}
}
