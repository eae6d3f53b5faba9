/*
 * Event dispatcher keyed by delegate. Each added callback is wrapped in a slot: CallbackSlot for
 * parameterless actions, CallbackSlot<T> for typed ones. The slot is stored in a dictionary keyed
 * by the delegate itself, so adding an equal delegate twice is ignored and Remove finds it by the
 * same key. Dispatch invokes every slot and drops the ones marked FireOnce after their first call.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Events
{
	internal class CallbackSlot
	{
		public System.Action Handler { get; private set; }
		public bool FireOnce { get; set; }

		public CallbackSlot() {}
		
		public CallbackSlot(System.Action callback)
		{

			Handler = callback;
		}

		/// <summary>
		/// The dispatch parameter is ignored, since Handler takes none.
		/// </summary>
		public virtual void Invoke(object parameter) {
			Handler();
		}
	}

	internal class CallbackSlot<T>: CallbackSlot
	{
		public System.Action<T> handler;

		/// <summary>
		/// The base parameterless constructor runs here, so the base Handler stays null and only
		/// the typed handler field is set.
		/// </summary>
		public CallbackSlot(System.Action<T> callback)
		{
			handler = callback;
		}

		public override void Invoke(object parameter) {
			handler((T)parameter);
		}
	}

	public class Signaler<T>
	{
		private Dictionary<object, CallbackSlot> callbackList;

		public Signaler()
		{
			callbackList = new Dictionary<object, CallbackSlot>();
		}

		public void Add(System.Action callback)
		{
			// Delegate equality compares target and method, so the same method group passed again
			// maps to the existing entry.
			if (!callbackList.ContainsKey(callback))
			{
				var call = new CallbackSlot(callback);
				callbackList.Add(call.Handler, call);
			}
		}

		public void Add(System.Action<T> callback)
		{
			if (!callbackList.ContainsKey(callback))
			{
				var call = new CallbackSlot<T>(callback);
				callbackList.Add(callback, call);
			}
		}

		public void AddOnce(System.Action<T> callback)
		{
			if (!callbackList.ContainsKey(callback))
			{
				var call = new CallbackSlot<T>(callback)
				{
					FireOnce = true
				};
				callbackList.Add(callback, call);
			}
		}

		public void AddOnce(System.Action callback)
		{
			if (!callbackList.ContainsKey(callback))
			{
				var call = new CallbackSlot(callback)
				{
					FireOnce = true
				};
				callbackList.Add(callback, call);
			}
		}

		public void Remove(System.Action<T> callback)
		{
			if (callbackList.ContainsKey(callback))
			{
				callbackList.Remove(callback);
			}
		}

		public void Remove(System.Action callback)
		{
			if (callbackList.ContainsKey(callback))
			{
				callbackList.Remove(callback);
			}
		}

		public void RemoveAll()
		{
			callbackList.Clear();
		}

		public void Dispatch(T parameter)
		{
			// Iterating a copy of the values lets handlers add or remove callbacks, including the
			// FireOnce removals below, without breaking enumeration.
			var iterationList = callbackList.Values.ToList();
			foreach (CallbackSlot call in iterationList)
			{
				call.Invoke(parameter);
				if (call.FireOnce)
				{
					// Typed slots are keyed by their handler field, because their base Handler is
					// null. Untyped slots are keyed by Handler. This check picks the key each kind
					// was stored under.
					if (call.GetType() == typeof(CallbackSlot<T>))
					{
						CallbackSlot<T> typedCall = call as CallbackSlot<T>;
						callbackList.Remove(typedCall.handler);
					}
					else {
						callbackList.Remove(call.Handler);
					}
				}
			}
		}

		public bool Exists(System.Action<T> callback)
		{
			return callbackList.ContainsKey(callback);
		}

		public bool Exists(System.Action callback)
		{
			return callbackList.ContainsKey(callback);
		}
	}
}
