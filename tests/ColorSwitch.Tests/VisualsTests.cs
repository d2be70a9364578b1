using System;
using System.Linq;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Block;
using Renrebex.ColorSwitch.GameLogic.Block.Controllers;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Effects;
using Renrebex.ColorSwitch.Host;
using Renrebex.ColorSwitch.Pool;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.UI;
using Renrebex.Graphics.Util.Pool;
using Renrebex.Logic;
using Xunit;
using Assert = Xunit.Assert;

namespace Renrebex.ColorSwitch.Tests
{
    public class VisualsTests
    {
        static Main Main => Manager<Main>.Instance;
        static GameManager Game => GameManager.Instance;
        static SceneStateBehaviour Scene => GameplayTests.Scene;

        static bool SequencePlayedAndReturned (SequenceType type)
        {
            return Manager<PoolManager>.Instance.GetComponentsInChildren<RavenSequenceHolder> (true).Any (holder => holder.SequenceType == type && holder.InPool);
        }

        /// <summary>
        /// Main fills the pools (hidden after they were rendered once), the board borrows
        /// a block controller for each block and leaving the game takes them all back and hides
        /// its bottom panel, as a win or a loss does.
        /// </summary>
        [Fact]
        public void PoolsArePreCreatedLentToTheBoardAndTakenBackWhenTheGameIsLeft ()
        {
            GameplayTests.Play (2);
            BoxController[] boxes = Manager<PoolManager>.Instance.GetComponentsInChildren<BoxController> (true);
            Assert.Equal (10, boxes.Length);
            Assert.All (boxes, box => Assert.False (box.gameObject.activeSelf));

            AbstractBlockController block = Game.Board.GetBlockController (new PositionIndex (0, 0));
            Assert.IsType<ColorBlockController> (block);
            Assert.False (block.InPool);
            Assert.Same (Game.Board.transform, block.transform.parent);

            Commands.Run ("Game.Quit");
            Assert.IsType<LevelTreeSceneStateController> (Scene);
            Assert.True (block.InPool);
            Assert.False (block.gameObject.activeSelf);
            Assert.False (GameUiController.Instance.BottomPanelController.PanelShown);
        }

        /// <summary>
        /// A pushed copy is lent again before a new one is made; the line kinds share a pool that
        /// the scene does not hold.
        /// </summary>
        [Fact]
        public void APushedCopyIsLentAgainAndAnUnknownKindThrows ()
        {
            SceneSetup.Build ();
            BlocksPoolManager blocks = Main.Pools.BlocksPoolManager;
            AbstractBlockController first = blocks.Pop (BlockType.Button);
            blocks.Push (first);
            Assert.Same (first, blocks.Pop (BlockType.Button));
            Assert.NotSame (first, blocks.Pop (BlockType.Button));
            Assert.Throws<Exception> (() => blocks.Pop (BlockType.LineVertical));
        }

        /// <summary>
        /// A block shows its sprite's UVs, a placed block moves and lands, and a button
        /// that reaches the bottom flies out and goes back to the pool.
        /// </summary>
        [Fact]
        public void BlocksShowTheirSpriteMoveLandAndAButtonFliesOut ()
        {
            GameplayTests.Play (3);
            Assert.Equal ("ColorRainbow", SceneSetup.SpriteShown (Game.Board.GetBlockController (new PositionIndex (4, 0)).BlockRenderer));
            AbstractBlockController button = Game.Board.GetBlockController (new PositionIndex (3, 0));
            Assert.IsType<ButtonBlockController> (button);

            Commands.Run ("touch 3");
            var placed = (MoveableBlockController) Game.Board.GetBlockController (new PositionIndex (4, 3));
            Assert.False (placed.IsMoving);
            Assert.Equal (Game.Board.CellPosition (new PositionIndex (4, 3)), placed.transform.localPosition);
            Assert.True (SequencePlayedAndReturned (SequenceType.MoveLanding));

            Commands.Run ("touch 1");
            Assert.Null (Game.Board.GetBlockController (new PositionIndex (4, 0)));
            Assert.True (button.InPool);
            Assert.True (SequencePlayedAndReturned (SequenceType.FlyOut));

            // On an atlas twice as high as it is wide, V is measured against the height.
            var art = Commands.Field<BlockTextures> (placed.BlockRenderer, "BlockTextures");
            art.Atlas = new UnityEngine.Texture2D (art.Atlas.width, 2 * art.Atlas.height);
            placed.BlockRenderer.RenderUndertile (1);
            Assert.Equal (art.GetUndertileSprite (1).rect.y / art.Atlas.height, placed.BlockRenderer.GetMeshUVs ().z, 4);
        }

        /// <summary>
        /// A boxed, pinned block loses one box layer per burst and one pin per unpin; it shows
        /// again when the last layer is gone and leaves only on the burst after that.
        /// </summary>
        [Fact]
        public void BoxLayersAndPinsComeOffOneAtATime ()
        {
            GameplayTests.Play (1);
            var block = (ColorBlockController) Main.Pools.BlocksPoolManager.Pop (BlockType.Color);
            block.Board = Game.Board;
            block.Data = new GameBlockData (BlockType.Color, new PositionIndex (0, 1), 2, 2, ColorType.Red);
            block.OnDataUpdate ();
            Assert.False (block.BlockRenderer.gameObject.activeSelf);
            TopPanelController top = GameUiController.Instance.TopPanelController;
            top.SetGoalValue (GoalType.ClearBoxes, 2, GoalStatus.NONE);

            block.Burst (null);
            Commands.Run ("frames 30");
            Assert.Equal (1, block.Data.Power);
            // A stripped layer shows the box goal again.
            Assert.Equal (Game.BoardLogic.GoalManager.GoalValue (GoalType.ClearBoxes), top.GetGoalValue (GoalType.ClearBoxes));
            Assert.False (block.BlockRenderer.gameObject.activeSelf);
            block.Burst (null);
            Commands.Run ("frames 30");
            Assert.Equal (0, block.Data.Power);
            Assert.True (block.BlockRenderer.gameObject.activeSelf);
            Assert.False (block.InPool);

            block.Unpin (2);
            Commands.Run ("frames 30");
            Assert.NotNull (block.GetPin);
            block.Unpin (1);
            Commands.Run ("frames 30");
            Assert.Null (block.GetPin);

            block.Burst (null);
            Commands.Run ("frames 30");
            Assert.True (block.InPool);
        }

        /// <summary>
        /// A move that bursts shows in the HUD: score, moves, goal, the next bucket block,
        /// the power bar's progress (the bar itself shows from level 7) and a board score effect;
        /// a picked power-up shows its hint until it is dropped; the power-up counts show the
        /// amounts owned at the start and after a use.
        /// </summary>
        [Fact]
        public void AMoveAndAPowerUpShowInTheHud ()
        {
            GameplayTests.Play (1);
            TopPanelController top = GameUiController.Instance.TopPanelController;
            var bucket = Commands.Field<BucketController> (GameUiController.Instance.BottomPanelController, "BucketController");
            var bombs = Commands.Field<UnityEngine.UI.Text> (GameUiController.Instance.BottomPanelController, "BombCountText");
            Assert.Equal ("0", bombs.text);
            Assert.Equal ("10", Commands.Field<UnityEngine.UI.Text> (top, "MovesText").text);

            Game.BoardLogic.GoalManager.IgnoreGameOver = true;
            Commands.Run ("touch 1");
            Assert.True (Game.ScoreManager.Score >= 300);
            Assert.Equal (Game.ScoreManager.Score.ToString (), Commands.Field<UnityEngine.UI.Text> (top, "ScoreNumberText").text.Replace ("\u200A", "").Replace (" ", ""));
            Assert.Equal ("9", Commands.Field<UnityEngine.UI.Text> (top, "MovesText").text);
            Assert.Equal (Game.BoardLogic.GoalManager.GoalValue (GoalType.Star1), top.GetGoalValue (GoalType.Star1));
            Assert.Equal ("Color" + Game.BoardLogic.Bucket.PrimaryBlockData.ColorType, SceneSetup.SpriteShown (bucket.BlockCurrent));
            Assert.True (Game.PowerUpManager.PowerBarProgress > 0);
            Assert.Equal (Game.PowerUpManager.PowerBarProgress, Commands.Field<BottomPanelData> (GameUiController.Instance.BottomPanelController, "PanelData").PowerBarProgress);
            Assert.False (PowerBarUiController.Instance.gameObject.activeSelf);
            Assert.Contains (Main.Pools.BoardScoreEffects.GetComponentsInChildren<BoardScoreEffect> (), effect => Commands.Field<Renrebex.Graphics.AtlasTextMesh.AtlasTextMesh> (effect, "Score").Text != null);

            var hint = Commands.Field<UnityEngine.GameObject> (GameUiController.Instance.BottomPanelController, "PowerUpActivatedHint");
            Main.BoosterManager.RewardedBoostersWithId ((int) PowerUpType.BlockRemover, 1, BoosterManager.BoosterType.PowerUp);
            Commands.Run ("Game.PowerUp 0");
            Assert.True (hint.activeSelf);
            Commands.Run ("MessageId.BACK_BUTTON");
            Assert.False (hint.activeSelf);
            Commands.Run ("Game.PowerUp 0");
            Commands.Run ("touch 0");
            Assert.Equal ("0", bombs.text);
        }
    }
}
