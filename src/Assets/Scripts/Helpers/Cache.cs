using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Helpers 
{
	/// <summary>
	/// Cache class handling the reference of all assets used in a given scene.
	/// </summary>
	public class Cache : GenericSingleton<Cache>
	{
                /// <summary>
                /// Static, so all instances share one map, and constructing another instance
                /// empties it.
                /// </summary>
                private static Dictionary<string, object> _loadedAssets;

		public Cache ()
		{
			_loadedAssets = new Dictionary<string, object>();
		}

		/// <summary>
		/// Loads an Asset from an instance and returns it
		/// </summary>
		/// <returns>The Asset of type System.object</returns>
		/// <param name="path">Path of the asset from a resources folder</param>
		/// <param name="type">System.Type of the object, must be set when calling the function</param>
		public object LoadAsset(string path, System.Type type)
		{
			// Keyed by path only: a second call with the same path returns the first object,
			// whatever type is asked for.
			if (_loadedAssets.ContainsKey(path)) 
			{
				return _loadedAssets[path];
			}
			
					var asset = Resources.Load(path, type);
					// A failed load caches null too, so later calls return null without reloading.
					_loadedAssets[path] = asset;
			return asset;
		}
	}
}
