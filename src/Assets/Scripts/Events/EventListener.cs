/*
 * Unity component base that calls each subclass's RemoveListeners when destroyed.
 */
using UnityEngine;

namespace Assets.Scripts.Events
{
	public abstract class EventListener : MonoBehaviour
	{
		public abstract void RemoveListeners();

		private void OnDestroy() {
			RemoveListeners();
		}
	}
}
