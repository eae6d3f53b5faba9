using Assets.Scripts.Helpers;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    public static class FaceAssets
    {
		public const string FACE_RESOURCE_PATH = "Face/";

		public const string FACE = "Face";
		public const string HAIR = "Hair";
		public const string EYES = "Eyes";
		public const string MOUSTACHE = "Moustache";
		public const string BEARD = "Beard";

        public static Sprite Load(int faceId, string type, int? id = null)
		{
			// For example, faceId 2, type Hair and id 5 give Face/Head2/head-2-hair-5.
			var path = "Face/Head" + faceId + "/head-" + faceId + "-" + type.ToLower();

			if (id != null)
			{
				path += "-" + id;
			}

			// An id of 0 returns null without loading anything. A null id loads the path with no
			// id suffix.
			if (id == 0 && id != null)
			{
				return null;
			}

			return GenericSingleton<Cache>.Instance.LoadAsset(path, typeof(Sprite)) as Sprite;
		}
    }
}
