/*
 * Shows the bucket's current block and animates the change to a new one. Refresh keeps the last
 * primary block so that the outgoing block can be drawn in BlockPrevious while the new one goes
 * into BlockCurrent, and then it plays the morph-out and morph-in sequences.
 */
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Block;
using Renrebex.ColorSwitch.GameLogic.Board;
using Starlite.Raven;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Renrebex.ColorSwitch.UI
{
    public class BucketController : UIBehaviour
    {
        [SerializeField]
        public BlockRenderer BlockCurrent;

        [SerializeField]
        public BlockRenderer BlockPrevious;

        [SerializeField]
        RavenSequence MorphInSequence;

        [SerializeField]
        RavenSequence MorphOutSequence;

        [SerializeField]
        RavenSequence BucketHintSequence;

        BucketData Data;
        GameLogic.Block.Data.GameBlockData PreviousBlockData;
        bool IsFirstBucket = true;

        /**
         * Tag name to be used in logging.
         * @return the logging tag
         */
        public virtual string Tag
        {
            get { return GetType().Name; }
        }

        public void Refresh(BucketData data)
        {
            // The first call only renders and records the block, with no animation. Data stays
            // unset, so the next call always gets past the equality check.
            if (IsFirstBucket)
            {
                IsFirstBucket = false;
                PreviousBlockData = data.PrimaryBlockData;
                BlockCurrent.RenderBlock(data.PrimaryBlockData, false);
                return;
            }

            // This is a reference comparison: passing the same BucketData object again changes
            // nothing.
            if (Data == data)
            {
                return;
            }

            Data = data;
            BlockCurrent.RenderBlock(data.PrimaryBlockData, false);
            // The new block is rendered but hidden, while BlockPrevious, reset to no rotation,
            // shows the old block.
            BlockCurrent.gameObject.SetActive(false);

            BlockPrevious.RenderBlock(PreviousBlockData, false);
            BlockPrevious.transform.rotation = Quaternion.identity;
            BlockPrevious.gameObject.SetActive(true);
            PreviousBlockData = data.PrimaryBlockData;

            // While the board is flying a block in from the bucket, no morph sequence is started
            // here.
            if(GameManager.Instance.Board.FlyInFromBucket || GameManager.Instance.Board.FlyInFromBucketFast)
                return;

            MorphOut();
            MorphIn();
        }

        public void MorphOut()
        {

            // A playing hint is stopped before the morph starts; MorphIn does the same.
            if (BucketHintSequence.Playing) BucketHintSequence.Stop();

            MorphOutSequence.Play();
        }

        public void MorphIn()
        {
            if (BucketHintSequence.Playing) BucketHintSequence.Stop();

            MorphInSequence.Play();
        }

        public void HintBucket()
        {
            BucketHintSequence.Play();
        }
    }
}
