/*
 * Generic helper for ScriptableObject types whose method body is empty, so calling it has no
 * effect.
 */
using UnityEngine;


public static class ScriptableObjectUtility
{
	public static void CreateAsset<T> () where T : ScriptableObject
	{
		
	}
}
