/*
 * Plays a reward sequence on state entry, passing it the reward value from the user data with
 * sound on, and posts a message through the message manager when the sequence ends.
 * Fast-forwarding replays it silently with other play flags, at most once per entry, and exiting
 * hides the object and drops the end callback.
 */
using System;
using UnityEngine;
using Starlite.Raven;
using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Scene
{
    public class MoveRewardSceneStateUiController : StateControllerUiBehaviour
    {
        protected string SoundParameterName = "Sound";

        [SerializeField]
        private RavenSequence MoveRewardSequence;
        protected int SoundParameterIndex;
        private bool IsFastForwarding;

        private MoveRewardSceneStateData Data;

        public String Tag { get { return GetType().Name; } }

        public override void OnStateEnter(Type previousStateType, System.Object userData)
        {
            base.OnStateEnter(previousStateType, userData);

            // The user data must be a MoveRewardSceneStateData; otherwise Data is null and reading
            // MoveReward below throws.
            Data = userData as MoveRewardSceneStateData;

            gameObject.SetActive(true);
            SoundParameterIndex = MoveRewardSequence.FindParameterIndexByName(SoundParameterName);
            MoveRewardSequence.SetIntParameter("rewardState", (int)Data.MoveReward);
            MoveRewardSequence.SetBoolParameter(SoundParameterIndex, true);
            MoveRewardSequence.Play(true, false);

            MoveRewardSequence.e_OnEndDelegate = (RavenSequence obj) => { OnSequenceEndInvoke(); };
            IsFastForwarding = false;
        }

        public override void OnStateExit(Type nextStateType)
        {
            base.OnStateExit(nextStateType);

            gameObject.SetActive(false);
            MoveRewardSequence.e_OnEndDelegate = null;
        }

        public void OnSequenceEndInvoke()
        {
            // Clearing the delegate first means the end message is posted at most once per
            // registration.
            MoveRewardSequence.e_OnEndDelegate = null;
            Manager<MessageEventManager>.Instance.Post(MessageEvents.MoveReward.OnSequenceEnd, 0, 0);
        }

        public void FastForwardSequence()
        {
            // IsFastForwarding is reset on each state entry, so later calls within the same entry
            // do nothing.
            if (IsFastForwarding) { return; }

            IsFastForwarding = true;
            MoveRewardSequence.SetBoolParameter(SoundParameterIndex, false);
            MoveRewardSequence.Play(false, true);
        }
    }
}
