/*
 * Two-level map from a first key to an inner dictionary keyed by a second key.
 */
using UnityEngine;
using System.Collections.Generic;	

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			// Reading a missing key adds an empty inner dictionary, so lookups never throw but do
			// grow the map.
			if (!ContainsKey(key))
				Add(key, new Dictionary<T2, T3>());
			
			Dictionary<T2, T3> val;
			TryGetValue(key, out val);
			return val;
		}
	}
	
	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> valsDict;
		TryGetValue(key1, out valsDict);
		if (valsDict == null)
			return false;
		else
			return valsDict.ContainsKey(key2);
	}
}
