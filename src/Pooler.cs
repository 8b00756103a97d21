using UnityEngine;

/// <summary>
/// Pooler. Disables dead things and enables live things.
/// Attach this to the sprite passed in to the pool.
/// Attach this AFTER the sprite base (ie a SpriteText for a BatteryCard).
/// </summary>
public class Pooler : MonoBehaviour
{
	public string prefabPath;
	/// <summary>
	/// The number of elements created when the pool is first filled.
	/// </summary>
	public int poolSize;
	
	/// <summary>
	/// Controls whether the pool may create more elements than poolSize.
	/// </summary>
	bool _allowRegenerate;
	public bool allowRegenerate {set{}}
	
	public void Awake()
	{
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
	}
	
	/// <summary>
	/// Dynamically generate more elements in the pool.
	/// </summary>
	public void Add(GameObject go)
	{
	}
	
	/// <summary>
	/// Clear the queue.
	/// </summary>
	public void Clear()
	{
	}
}
