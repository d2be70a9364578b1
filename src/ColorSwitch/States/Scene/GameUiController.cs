/*
 * Acts as the scene's UI hub: game logic reaches it through the static Instance, and each callback
 * forwards to the top panel (score, moves, goals) or the bottom panel (bucket, level, power-ups,
 * power bar). Awake registers the instance and initialises the state controllers, and OnDestroy
 * clears it, so Instance is only usable between those two calls. Whether power-ups and the power
 * bar are visible depends on the display level and on the LevelManager's selected test variant.
 */
using Renrebex.ColorSwitch.Common;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Block;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.UI;
using Renrebex.Audio;
using UnityEngine;

namespace Renrebex.ColorSwitch.States.Scene
{
    public class GameUiController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and set to null in OnDestroy; if a second controller awakes, it replaces
        /// the first as Instance.
        /// </summary>
        public static GameUiController Instance;

        [SerializeField]
        public Camera UICamera;

        [SerializeField]
        GameManager GameManager;

        [SerializeField, Header("Panels")]
        public TopPanelController TopPanelController;

        [SerializeField]
        public BottomPanelController BottomPanelController;

        [Header("State Controllers")]
        [SerializeField]
        BeautifulSceneStateUiController BeautifulSceneStateUiController;

        [SerializeField]
        PrePostSceneStateUiController PrePostSceneStateUiController;

        [Header("Targets")]
        [SerializeField]
        public Transform Goal1UITargetObject;

        [SerializeField]
        public Transform Goal2UITargetObject;

        [SerializeField]
        public Transform MovesUITargetObject;

        [SerializeField]
        public Transform PowerBarUITargetObject;

        [SerializeField]
        public Transform BucketTargetObject;

        [Header("Sfx")]
        [SerializeField]
        AudioEventObject OutOfMovesAudioEvent;

        #region MonoBehaviour

        public void Awake()
        {
            Instance = this;
            BeautifulSceneStateUiController.Init();
            
            // show and hide panels to trigger their Awake()
            PrePostSceneStateUiController.gameObject.SetActive(true);
            PrePostSceneStateUiController.gameObject.SetActive(false);
        }

        public void OnDestroy()
        {
            Instance = null;
        }

        #endregion


        #region Game events

        public void SetMeshGO(GameObject edgeMeshGO)
        {
            BottomPanelController.SetMeshGo(edgeMeshGO);
        }

        public void UpdateScore(int score, int[] goalScore)
        {
            TopPanelController.UpdateScore(score, goalScore);
        }

        public void UpdateMoves(int moves)
        {
            // The top panel's resolving flag is raised before the move counter is redrawn, so that
            // redraw already sees the flag. This method only raises the flag and never lowers it.
            if (GameManager.IsResolvingMoves)
            {
                OnResolveMovesStart();
            }
            TopPanelController.UpdateMoves(moves);
            
            // The out-of-moves sound plays on every call with zero moves, not only when the count
            // first drops to zero.
            if (moves == 0)
            {
                OutOfMovesAudioEvent.Play();
            }
        }

        public void UpdateBucketBlock(BucketData bucketData)
        {
            BottomPanelController.UpdateBucketBlock(bucketData);
            // The bucket data is handed over first and the view is refreshed after it, so the
            // redraw shows the new bucket.
            BottomPanelController.UpdateView();
        }

        public void UpdateLevel(int level)
        {
            BottomPanelController.UpdateLevel(level);
        }

        public void OnPowerUpUpdateCallback(PowerUpType powerUpType, int usageLeft)
        {
            BottomPanelController.UpdatePowerUpUsage(powerUpType, usageLeft);
        }

        public void OnPowerUpActivatedCallback(PowerUpType powerUpType)
        {
            BottomPanelController.ShowPowerUpActivatedHint(powerUpType);
        }

        public void UpdateGameModeGameOver(bool gameOver)
        {
            TopPanelController.UpdateGameModeGameOver(gameOver);
        }

        public void UpdateGameMode(GoalType goal1, GoalType goal2)
        {
            TopPanelController.UpdateGameMode(goal1, goal2);
        }

        public void UpdateGoal(GoalType type, int value, GoalStatus achieved)
        {
            TopPanelController.UpdateGoalValue(type, value, achieved);
        }

        #endregion


        #region Gui

        public void SetGoalValue(GoalType type, int value, GoalStatus achieved)
        {
            TopPanelController.SetGoalValue(type, value, achieved);
        }

        /// <summary>
        /// Picks the unlock table for the selected variant (A, C, or the default table for any
        /// other variant) and compares the level with the entry at powerupIndex. For example, level
        /// 5 against an entry of 4 gives true. powerupIndex must be within the table's bounds.
        /// </summary>
        public bool CanShowPowerUp(int displayLevel, int powerupIndex)
        {
            if (GameManager.LevelManager.SelectedVariant == LevelManager.TestVariant.A)
            {
                return displayLevel >= GameConfigs.PowerUpUnlockLevelTestA[powerupIndex];
            }
            else if (GameManager.LevelManager.SelectedVariant == LevelManager.TestVariant.C)
            {
                return displayLevel >= GameConfigs.PowerUpUnlockLevelTestC[powerupIndex];
            }
            else
            {
                return displayLevel >= GameConfigs.PowerUpUnlockLevel[powerupIndex];
            }
        }

        public void OnShowBucketCallback(bool show)
        {
            // Only a change in visibility does any work, so repeated calls with the same value
            // leave the panel and its power-ups as they are.
            if (BottomPanelController.PanelShown != show)
            {
                BottomPanelController.ShowBottomPanel(show, false);
                // Index 0 is the bomb power-up and index 1 the color remover. When hiding, false
                // is passed whatever the level.
                BottomPanelController.ShowBombPowerUp(show && CanShowPowerUp(GameManager.GameData.DisplayLevel, 0));
                BottomPanelController.ShowColorRemoverPowerUp(show && CanShowPowerUp(GameManager.GameData.DisplayLevel, 1));

                // The power bar needs display level 7, or level 3 under variant C. For example,
                // level 5 shows it under C but not under any other variant, and when hiding, both
                // branches pass false.
                int powerBarMinLevelToShow = 7;

                if (GameManager.LevelManager.SelectedVariant == LevelManager.TestVariant.C)
                {
                    powerBarMinLevelToShow = 3;
                }

                if (GameManager.GameData.DisplayLevel >= powerBarMinLevelToShow)
                {
                    BottomPanelController.ShowPowerBar(show);
                }
                else
                {
                    BottomPanelController.ShowPowerBar(false);
                }
            }

        }

        public void OnScoreGoalFailed()
        {
            // no ui at the moment
        }

        public void ResetUI()
        {
            TopPanelController.UpdateReset(true);
            TopPanelController.ResetUI();
            BottomPanelController.ResetUI();
        }

        public void OnPowerBarUpdateCallback(PowerUpType powerUpType, int points, int maxProgress)
        {
            BottomPanelController.UpdatePowerBarProgress(powerUpType, points, maxProgress);
        }

        #endregion


        #region Targets

        public Transform GetGoalUITargetObject(BlockType blockType)
        {
            // Any block type not in the first goal, including one that belongs to neither goal, is
            // sent to the second goal's target.
            if (TopPanelController.BlockBelongsToFirstGoal(blockType))
            {
                return Goal1UITargetObject;
            }
            return Goal2UITargetObject;
        }

        #endregion


        #region Hooks

        void OnResolveMovesStart()
        {
            // Called from UpdateMoves when the GameManager reports that moves are being resolved.
            TopPanelController.IsResolvingMoves = true;
        }

        void OnResolveMovesEnd()
        {
            TopPanelController.IsResolvingMoves = false;
        }

        #endregion
    }
}
