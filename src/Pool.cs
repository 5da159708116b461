/*
 * Keeps a fixed set of inactive copies of one prefab and hands out the first inactive one,
 * activating it; callers give an object back by deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pool : MonoBehaviour
{
	GameObject[] ObjectPool;
	GameObject ObjectToPool;

	/// <summary>
	/// Must be called before GetObject, which reads both fields set here.
	/// </summary>
	public void CreatePool(GameObject ObjectToPool,int numberOfObjects)
	{
		ObjectPool = new GameObject[numberOfObjects];
		this.ObjectToPool = ObjectToPool;
		for (int i = 0; i < ObjectPool.Length; i++)
		{
			ObjectPool[i] = Instantiate(ObjectToPool);
			ObjectPool[i].SetActive(false);
		}
	}

	public GameObject GetObject()
	{
		// A slot whose object was destroyed reads as null and is refilled with a fresh active
		// copy; when every slot is active the result is null, since the pool never grows.
		for (int i = 0; i < ObjectPool.Length; i++)
		{
			{
				if(ObjectPool[i])
				{
				if(!ObjectPool[i].activeSelf)
				{
					ObjectPool[i].SetActive(true);
					return ObjectPool[i];
				}
				}
				else 
				{
				ObjectPool[i] = Instantiate(ObjectToPool);
				ObjectPool[i].SetActive(true);
				return ObjectPool[i];
				}
			}
		}
		return null;
	}
}
