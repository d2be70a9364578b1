/*
 * Shows one reward as a pop-up scene state. On entry it confirms the reward with RewardDataQueue,
 * then picks the UI by the reward's runtime type: a video reward, an IAP reward (Facebook login,
 * bundle or single pack) or a coin reward. The coin sound plays where the currency is "gc". Close
 * or Back fires REWARD_POPUP_CLOSED with the reward, resets CURRENT_POPUP to None and asks the
 * queue to show the next reward. OnPreUpdate runs a countdown that closes the pop-up by itself
 * only while ShouldAutoClose is set.
 */
using Renrebex.Logic;
using Renrebex.Audio;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.Purchase;
using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.States
{
    public class RewardPopUpSceneStateController : DialogControllerBehaviour<RewardPopUpSceneStateUiController, SceneStatePersistentData>
    {
        /// <summary>
        /// Seconds the OnPreUpdate countdown runs before an auto-close is considered.
        /// </summary>
        private const float TimerLength = 3f;

        private float CurrentTimerValue;
        private bool ShouldAutoClose;

        [SerializeField, Header("Audio")]
        private AudioEventObject CoinGain = new AudioEventObject();

        private RewardData Reward;

        protected override void OnStateEnter(Type previousStateType, object userData)
        {
            base.OnStateEnter(previousStateType, userData);

            Reward = (userData as RewardData);

            Manager<Main>.Instance.RewardDataQueue.ConfirmReward(Reward);

            // The countdown restarts from TimerLength on every entry.
            CurrentTimerValue = TimerLength;

            // The types are tested in the order video, IAP, coin, and the first match returns. A
            // reward matching none, including a null Reward, ends in the NotSupportedException at
            // the bottom.
            VideoRewardData videoReward = Reward as VideoRewardData;
            if(videoReward != null)
            {
                ShouldAutoClose = false;
                PlayRewardAudio(videoReward.CurrencyId);
                UiController.EnableParticleSystem(videoReward.CurrencyId);
                UiController.SetUiForVideoReward(videoReward);
                return;
            }

            IapRewardData iapReward = Reward as IapRewardData;
            if (iapReward != null)
            {
                ShouldAutoClose = false;
                PlayRewardAudio("gc");

                // Facebook login is tested before IsBundle and gets its own layout with the
                // amount. Bundles show no amount, and any other pack shows the pack and its
                // amount.
                if (iapReward.IapPack == IapPacks.FacebookLogin)
                {
                    UiController.SetUiForFbReward(iapReward.Amount);
                    return;
                }
                else if (IsBundle(iapReward.IapPack))
                {
                    UiController.SetUiForIapBundleReward();
                    return;
                }

                UiController.SetUiForIapReward(iapReward.IapPack, iapReward.Amount);
                return;
            }

            CoinRewardData coinReward = Reward as CoinRewardData;
            if (coinReward != null)
            {
                ShouldAutoClose = false;
                PlayRewardAudio("gc");
                UiController.SetUiForCoinReward(coinReward.Amount);
                return;
            }

            throw new NotSupportedException("Unknown reward data " + Reward);
        }

        /// <summary>
        /// True for exactly six packs. IapBundleController.SetSpriteAndTitleWithIapPack styles the
        /// same six, so a new bundle pack has to be added in both places.
        /// </summary>
        private bool IsBundle(IapPack pack)
        {
            return pack == IapPacks.StarterKit || pack == IapPacks.FashionFix || pack == IapPacks.PartyPack || 
                pack == IapPacks.FashionRookie || pack == IapPacks.FashionStar || pack == IapPacks.Fashionista;
        }

        public override bool OnMessageEvent(MessageEvent msgEvent)
        {
            switch (msgEvent.EventId)
            {
                // Close and Back end the pop-up the same way.
                case MessageEvents.PopUp.Close:
                case MessageEvents.PopUp.Back:
                    OnCloseMessageEvent();
                    return true;

                default:
                    return base.OnMessageEvent(msgEvent);
            }
        }

        public override void OnPreUpdate(float deltaTime)
        {
            base.OnPreUpdate(deltaTime);

            // The timer counts down by deltaTime while it is positive. For example, at 0.02 s per
            // frame the 3 s take 150 frames. It then stays at or below zero until ShouldAutoClose
            // allows a close, which rearms it.
            if (CurrentTimerValue > 0)
            {
                CurrentTimerValue -= deltaTime;
            }
            else if (ShouldAutoClose)
            {
                OnCloseMessageEvent();
                // Rearming keeps OnCloseMessageEvent from firing again on every later frame while
                // the state is still active.
                CurrentTimerValue = TimerLength;
            }
        }

        /// <summary>
        /// Sends the reward with the closed event before leaving the pop-up state, then shows the
        /// next waiting reward.
        /// </summary>
        private void OnCloseMessageEvent()
        {
            Manager<Main>.Instance.EventBus.FireEvent(GameEvents.REWARD_POPUP_CLOSED, Reward);

            // ShowNext runs only after CURRENT_POPUP has been reset to None and listeners have
            // received the closed event.
            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(StateMachineParameters.CURRENT_POPUP, (int)StateMachineParameters.CurrentPopUp.None);
            Manager<Main>.Instance.RewardDataQueue.ShowNext();
        }

        private void PlayRewardAudio(string currencyId)
        {
            // "gc" is the only currency with a sound here; any other id plays nothing.
            if(currencyId == "gc")
            {
                CoinGain.Play();
            }
        }
    }
}
