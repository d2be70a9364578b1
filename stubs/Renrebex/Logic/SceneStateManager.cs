// Stands in for the maker framework's Renrebex.Logic.SceneStateManager: layers that each show at
// most one state, switched by (parameter, value) triggers through a table the game registers.
using System;
using System.Collections.Generic;
using System.Linq;
using Renrebex.Logic.SceneStateMachineInternal;
using UnityEngine;

namespace Renrebex.Logic
{
	public class SceneStateManager : Manager<SceneStateManager>
	{
		/// <summary>
		/// The layers, bottom to top. Messages reach the top layer first.
		/// </summary>
		public enum StateStackValues
		{
			SCENE,
			DIALOGS,
			IAP,
			POPUP,
			NOTIFICATION
		}

		/// <summary>
		/// The dialog trigger value that shows the restore dialog.
		/// </summary>
		public const int TriggerShowDialog = 2;

		readonly Dictionary<Type, KeyValuePair<int, SceneStateBehaviour>> States = new Dictionary<Type, KeyValuePair<int, SceneStateBehaviour>> ();
		readonly Dictionary<KeyValuePair<int, int>, KeyValuePair<int, Type>> Transitions = new Dictionary<KeyValuePair<int, int>, KeyValuePair<int, Type>> ();
		readonly SortedDictionary<int, SceneStateMachineState> Active = new SortedDictionary<int, SceneStateMachineState> ();
		readonly Dictionary<int, int> UiParameters = new Dictionary<int, int> ();

		/// <summary>
		/// The state is shown on the given layer when a trigger leads to its type. Its GameObject is
		/// active only while it is shown, so each state needs a GameObject of its own.
		/// </summary>
		public void RegisterState (int layer, SceneStateBehaviour state)
		{
			States[state.GetType ()] = new KeyValuePair<int, SceneStateBehaviour> (layer, state);
			state.gameObject.SetActive (false);
		}

		/// <summary>
		/// The pair (parameter, value) shows the registered state of type stateType on its layer.
		/// </summary>
		public void RegisterTransition (int parameter, int value, Type stateType)
		{
			Transitions[new KeyValuePair<int, int> (parameter, value)] = new KeyValuePair<int, Type> (States[stateType].Key, stateType);
		}

		/// <summary>
		/// The pair (parameter, value) closes the layer.
		/// </summary>
		public void RegisterTransition (int parameter, int value, int layer)
		{
			Transitions[new KeyValuePair<int, int> (parameter, value)] = new KeyValuePair<int, Type> (layer, null);
		}

		/// <summary>
		/// The parameter is one of the UI sequence of the state shown on the layer: a trigger of it
		/// sets the value on that sequence and plays it.
		/// </summary>
		public void RegisterUiParameter (int parameter, int layer)
		{
			UiParameters[parameter] = layer;
		}

		/// <summary>
		/// Switches at once. The leaving state gets OnStateExit with the entering state's type and
		/// the entering one OnStateEnter with the leaving state's type and userData. A pair with no
		/// registered transition, or one that leads to the state already shown, changes nothing; a UI
		/// parameter plays the UI sequence.
		/// </summary>
		public void SetParameterIntTrigger (int parameter, int value, object userData = null)
		{
			int uiLayer;
			if (UiParameters.TryGetValue (parameter, out uiLayer)) {
				StateSequencerUiBehaviour ui = IsLayerActive (uiLayer) ? Active[uiLayer].SceneStateBehaviour.GetComponentInChildren<StateSequencerUiBehaviour> (true) : null;
				if (ui != null && ui.UiSequence != null) {
					ui.UiSequence.SetIntParameter (parameter, value);
					ui.UiSequence.Play (true, false);
				}
				return;
			}
			KeyValuePair<int, Type> target;
			if (!Transitions.TryGetValue (new KeyValuePair<int, int> (parameter, value), out target)) {
				return;
			}
			int layer = target.Key;
			SceneStateBehaviour next = target.Value == null ? null : States[target.Value].Value;

			SceneStateMachineState current;
			Active.TryGetValue (layer, out current);
			SceneStateBehaviour previous = current == null ? null : current.SceneStateBehaviour;
			if (previous == next) {
				return;
			}

			if (previous != null) {
				Active.Remove (layer);
				previous.Exit (next == null ? null : next.GetType ());
				previous.gameObject.SetActive (false);
			}

			if (next != null) {
				Active[layer] = new SceneStateMachineState (next, Time.time);
				next.gameObject.SetActive (true);
				next.Enter (previous == null ? null : previous.GetType (), userData);
				if (current != null) {
					next.DoScreenChangeAnalytics (current, TimeSpan.FromSeconds (Time.time - current.EnterTime), parameter + "/" + value);
				}
			} else if (Active.Count > 0 && Active.Keys.Last () < layer) {
				Active[Active.Keys.Last ()].SceneStateBehaviour.OnResume ();
			}
		}

		/// <summary>
		/// The state shown on the layer, or null.
		/// </summary>
		public SceneStateBehaviour GetActiveStateBehaviour (int layer)
		{
			SceneStateMachineState state;
			return Active.TryGetValue (layer, out state) ? state.SceneStateBehaviour : null;
		}

		public bool IsLayerActive (int layer)
		{
			return Active.ContainsKey (layer);
		}

		/// <summary>
		/// Hands the message to the active states, top layer first, until one returns true. A state
		/// that an earlier handler made leave is skipped.
		/// </summary>
		internal bool DeliverMessage (MessageEvent msgEvent)
		{
			foreach (SceneStateMachineState state in Active.Values.Reverse ().ToArray ()) {
				if (IsShown (state) && state.SceneStateBehaviour.OnMessageEvent (msgEvent)) {
					return true;
				}
			}
			return false;
		}

		void Update ()
		{
			foreach (SceneStateMachineState state in Active.Values.ToArray ()) {
				if (IsShown (state)) {
					state.SceneStateBehaviour.OnPreUpdate (Time.deltaTime);
				}
			}
		}

		bool IsShown (SceneStateMachineState state)
		{
			return Active.ContainsValue (state);
		}
	}
}
