/*
 * Base for inverse-kinematics components that run through the bucketed update of
 * BucketUpdateBehaviour, holding a target transform and an enable flag. It exposes three hook
 * events that outside code can subscribe to but only this class raises, and subclasses fire them
 * through the protected OnPre/OnPost methods around their own update.
 */
using Renrebex.Logic;
using UnityEngine;

// ReSharper disable RedundantUsingDirective
// ReSharper disable RedundantNameQualifier


namespace Renrebex.Animation.InverseKinematics
{
    public class IKBase : BucketUpdateBehaviour
    {
        public delegate void PreUpdateEvent(IKBase ikBase);
        public delegate void PostUpdateEvent(IKBase ikBase);
        /// <summary>
        /// Because targetPosition is passed by ref, a handler can replace the position being aimed
        /// for, and with several handlers each sees the value left by the one before.
        /// </summary>
        public delegate void PreUpdateTargetPositionEvent(IKBase ikBase, Vector3 effectorPosition,
            ref Vector3 targetPosition);


        public Transform TransformTarget;
        public bool IsIKEnabled = true;

        private event PreUpdateEvent preUpdateEvent;
        private event PostUpdateEvent postUpdateEvent;
        private event PreUpdateTargetPositionEvent preUpdateTargetPositionEvent;


        /// <summary>
        /// Custom add/remove accessors keep the backing delegates private, so outside code can
        /// subscribe but never invoke.
        /// </summary>
        public event PreUpdateEvent OnPreUpdateEvent
        {
            add => preUpdateEvent += value;
            remove => preUpdateEvent -= value;
        }

        public event PostUpdateEvent OnPostUpdateEvent
        {
            add => postUpdateEvent += value;
            remove => postUpdateEvent -= value;
        }

        public event PreUpdateTargetPositionEvent OnPreUpdateTargetPositionEvent
        {
            add => preUpdateTargetPositionEvent += value;
            remove => preUpdateTargetPositionEvent -= value;
        }


        protected void OnPreUpdate()
        {
            // The null check skips raising when nobody has subscribed.
            if (preUpdateEvent != null) preUpdateEvent(this);
        }

        protected void OnPostUpdate()
        {
            if (postUpdateEvent != null) postUpdateEvent(this);
        }

        protected void OnPreUpdateTargetPosition(Vector3 effectorPosition, ref Vector3 targetPosition)
        {
            if (preUpdateTargetPositionEvent != null) preUpdateTargetPositionEvent(this, effectorPosition, ref targetPosition);
        }

        /// <summary>
        /// Empty in the base; subclasses override it to supply any reset.
        /// </summary>
        public virtual void ResetIK()
        {
        }
    }
}
