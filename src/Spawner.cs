using UnityEngine;

/// <summary>
/// Makes and removes effects and other objects at run time.
/// </summary>
public static class Spawner
{
	/// <summary>
	/// Returns a copy of the prefab; without a prefab, nothing is made and null is returned.
	/// </summary>
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (prefab == null)
			return null;
		return Object.Instantiate(prefab, position, rotation);
	}

	public static void DestroyMe(GameObject obj)
	{
		Object.Destroy(obj);
	}
}
