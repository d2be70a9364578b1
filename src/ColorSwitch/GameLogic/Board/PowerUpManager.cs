/*
 * Tracks which power-up the player has selected and fills a power bar from points earned on each
 * move, raising Action callbacks so other code can update counts and the board. Init must run
 * first: it clears the selection, resets the bar, sizes it from the level data and subscribes the
 * manager to its own click event, which OnDestroy or EnablePowerupClickedCallback later remove.
 * Clicks select a power-up, DecreaseActivatedPowerUpCounter consumes it, points fill the bar until
 * it is ready, and OnRainbowSpawn empties the bar again.
 */
using UnityEngine;
using System;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
    public class PowerUpManager
    {
        public System.Action<PowerUpType> OnPowerUpClickedEventHandler;
        public System.Action<PowerUpType, int> OnPowerUpUpdateEventHandler;
        public System.Action<PowerUpType, int, int> OnPowerBarUpdateEventHandler;
        public System.Action<PowerUpType> OnPowerUpActivatedEventHandler;
        /// <summary>
        /// Current selection; None means no power-up is waiting to be used.
        /// </summary>
        PowerUpType PowerUpActivated;

        PowerUpType PowerBarPowerUp;

        public string Tag { get { return GetType().Name;}}
        public int PowerBarMaxSize { get; private set; }

        public int PowerBarProgress { get; private set; }
        public int LastPointsAdded { get; private set; }
        public bool PowerBarSpawnReady { get; private set; }

        public PowerUpManager()
        {
        }

        public void Init(CSLevelData levelData)
        {
            SetActivatedPowerUp(PowerUpType.None);

            PowerBarProgress = 0;
            LastPointsAdded = 0;
            PowerBarSpawnReady = false;

            PowerBarMaxSize = levelData.PowerBarPoints;

            PowerBarPowerUp = PowerUpType.AutoRainbowPiece;

            // Anyone invoking this event thereby selects the power-up through
            // OnPowerUpClickedCallback.
            OnPowerUpClickedEventHandler += OnPowerUpClickedCallback;

            if (OnPowerBarUpdateEventHandler != null)
            {
                //Show power up icon for power bar on board

                OnPowerBarUpdateEventHandler(PowerBarPowerUp, 0, PowerBarMaxSize);
            }
        }

        public void OnDestroy()
        {
            OnPowerUpClickedEventHandler -= OnPowerUpClickedCallback;
        }

        public void SetActivatedPowerUp(PowerUpType powerUpType)
        {
            PowerUpActivated = powerUpType;

            if (OnPowerUpActivatedEventHandler != null)
            {
                OnPowerUpActivatedEventHandler(PowerUpActivated);
            }
        }

        public PowerUpType GetActivatedPowerUp()
        {
            return PowerUpActivated;
        }

        public void OnPowerUpClickedCallback(PowerUpType powerUpType)
        {
            SetActivatedPowerUp(powerUpType);
        }

        /**
         * This method is used by power ups to decrease their quantity after they are used
         * */
        public bool DecreaseActivatedPowerUpCounter()
        {
            PowerUpType powerUp = GetActivatedPowerUp();

            if (powerUp == PowerUpType.None)
            {
                return false;
            }

            // Reports a count change of -1 and then clears the selection, so one selection is
            // consumed by one use.
            OnPowerUpUpdateEventHandler(powerUp, -1);

            SetActivatedPowerUp(PowerUpType.None);

            return true;
        }

        public void OnPowerBarProgressUpdateCallback(int points)
        {
            LastPointsAdded = points; //Represents how many points the current move added to the power bar
            PowerBarProgress += points;

            // Clamps on the move that fills the bar, e.g. max 10, progress 8, add 5 gives 13,
            // stored as 10 and marked ready.
            if (PowerBarProgress >= PowerBarMaxSize && !PowerBarSpawnReady)
            {
                PowerBarProgress = PowerBarMaxSize;
                PowerBarSpawnReady = true;
            }
        }

        public void OnPowerBarProgressUiUpdateCallback(int points)
        {
            if (OnPowerBarUpdateEventHandler != null)
            {
                // A ready bar always shows full; otherwise the shown value is capped at the
                // maximum, so 12 of 10 displays as 10.
                if (PowerBarSpawnReady)
                {
                    points = PowerBarMaxSize;
                }
                else
                {
                    points = Math.Min(points, PowerBarMaxSize);
                }

                OnPowerBarUpdateEventHandler(PowerBarPowerUp, points, PowerBarMaxSize);
            }
        }

        public void OnRainbowSpawn()
        {
            PowerBarSpawnReady = false;
            PowerBarProgress = 0;

            if (GameManager.Instance != null)
            {
                GameManager.Instance.AddPowerBarsUsed(1);
            }

            // Redraws the bar as empty after the spawn; the bar-used count is added only when a
            // GameManager instance exists.
            OnPowerBarUpdateEventHandler(PowerBarPowerUp, 0, PowerBarMaxSize);
        }

        public void EnablePowerupClickedCallback(bool enable)
        {
            // Removing first keeps the handler subscribed at most once, however often this is
            // called with true.
            OnPowerUpClickedEventHandler -= OnPowerUpClickedCallback;

            if (enable)
            {
                OnPowerUpClickedEventHandler += OnPowerUpClickedCallback;
            }
        }
    }
}
