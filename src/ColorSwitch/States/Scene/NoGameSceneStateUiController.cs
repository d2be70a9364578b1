/*
 * Drives the power-up slots of a scene: PowerupControllers and PowerUpButtons are parallel arrays
 * indexed by slot, filled from a booster list by position. Refresh shows or hides slots,
 * SetPowerupsInteractable and TogglePowerUpActive use -1 to mean every slot, and SfxPowerUpUsed
 * plays the sound for a used power-up type.
 */
using UnityEngine;

using System.Collections.Generic;

using Renrebex.Audio;
using Renrebex.ColorSwitch.Ui;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.UI.Controller.Boosters;
using Renrebex.ColorSwitch.GameLogic.Board;

namespace Renrebex.ColorSwitch.States.Scene
{
    public class NoGameSceneStateUiController : StateControllerUiBehaviour
    {
        [SerializeField]
        private PowerupController[] PowerupControllers = null;
        [SerializeField]
        private SequenceMessageEventActionButton[] PowerUpButtons = null;

        //Audio
        [SerializeField, Header("Sfx")]
        private AudioEventObject ColorRemoverAudioEvent = null;
        [SerializeField]
        private AudioEventObject BlockRemoverAudioEvent = null;

        public void Refresh(List<BoosterData> boosterData, int displayLevel)
        {
            for (int i = 0; i < PowerupControllers.Length; i++)
            {
                // A slot is shown only if the list has an entry at its index with an Id other than
                // -1 and GameUiController allows it at displayLevel; e.g. two entries and three
                // controllers hide the third slot.
                if (boosterData.Count > i && boosterData[i].Id != -1)
                {
                    PowerupControllers[i].gameObject.SetActive(GameUiController.Instance.CanShowPowerUp(displayLevel, i));
                    PowerupControllers[i].BoosterData = boosterData[i];
                }
                else
                {
                    PowerupControllers[i].gameObject.SetActive(false);
                }
            }
        }

        public void SetPowerupsInteractable(bool interactable, int powerUpIndex = -1)
        {
            for (int i = 0; i < PowerUpButtons.Length; i++)
            {
                // -1 applies the value to every button; any other index changes only that one.
                if (powerUpIndex == -1 || powerUpIndex == i)
                {
                    PowerUpButtons[i].interactable = interactable;
                }
            }
        }

        public PowerupController GetPowerupControllerWithIndex(int index)
        {
            // There is no bounds check, so the index must lie within the array.
            return PowerupControllers[index];
        }

        public void TogglePowerUpActive(int powerUpIndex)
        {
            for (int i = 0; i < PowerupControllers.Length; i++)
            {
                PowerupController powerUpController = PowerupControllers[i];
                // The chosen slot flips its ready state and all others are set not ready; with -1
                // no slot flips and every slot gets true as the second argument.
                if ((powerUpIndex == i) && powerUpIndex != -1)
                {
                    powerUpController.SetPowerReady(!powerUpController.IsReady, false);
                }
                else
                {
                    powerUpController.SetPowerReady(false, (powerUpIndex == -1));
                }
            }
        }

        public void SfxPowerUpUsed(PowerUpType powerUpType)
        {
            // Power-up types other than these two play no sound.
            switch (powerUpType)
            {
                case PowerUpType.ColorRemover:
                    ColorRemoverAudioEvent.Play();
                    break;
                case PowerUpType.BlockRemover:
                    BlockRemoverAudioEvent.Play();
                    break;

                default:
                    break;
            }
        }
    }
}
