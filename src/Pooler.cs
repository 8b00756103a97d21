using UnityEngine;
using System.Collections.Generic;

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
	public bool allowRegenerate {set{ _allowRegenerate = value; }}
	
	/// <summary>
	/// The pooled elements, kept disabled.
	/// </summary>
	Queue<GameObject> _pool = new Queue<GameObject>();
	
	public void Awake()
	{
		for(int i = 0; i < poolSize; i++) Add((GameObject)Instantiate(Resources.Load(prefabPath)));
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
		if(_pool.Count >= poolSize && !_allowRegenerate) { Destroy(go); return; }
		go.SetActive(false);
		go.transform.parent = transform;
		_pool.Enqueue(go);
	}
	
	/// <summary>
	/// Clear the queue.
	/// </summary>
	public void Clear()
	{
		foreach(GameObject go in _pool) Destroy(go);
		_pool.Clear();
	}
}
