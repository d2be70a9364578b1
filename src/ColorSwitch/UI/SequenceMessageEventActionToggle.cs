/*
 * A two-state button. Each click flips IsToggleActive and swaps ToggleImage between ActiveSprite
 * and InactiveSprite. The posted action depends on the state: ClickGameAction when active or when
 * no InactiveClickGameAction is set, and InactiveClickGameAction otherwise, each sent as its
 * string's hash code.
 */
using Renrebex.Logic;
using Renrebex.UI;
using Renrebex.Logic.ViewStates;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Renrebex.ColorSwitch.Ui
{
    public class SequenceMessageEventActionToggle : SequenceMessageEventActionButton
    {
        public Sprite ActiveSprite;
        public Sprite InactiveSprite;

        public AtlasImage ToggleImage;

        [SerializeField]
        protected string InactiveClickGameAction;
        [Header("Toggle")]
        private bool IsToggleActiveInternal;

        /// <summary>
        /// The setter also refreshes the sprite, so code that sets the state directly updates the
        /// image as well.
        /// </summary>
        public bool IsToggleActive
        {
            get => IsToggleActiveInternal;
            set
            { 
                IsToggleActiveInternal = value;
                UpdateSprite();
            }
        }

        public override void OnPointerClick(PointerEventData pointerEventData)
        {
            // The base click handling runs first, so it still sees the state as it was before this
            // click.
            base.OnPointerClick(pointerEventData);

            IsToggleActive = !IsToggleActive;
            UpdateSprite();
        }

        protected virtual bool IsInactiveClickActionSet()
        {
            return !string.IsNullOrEmpty(InactiveClickGameAction);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Refreshing on enable makes the image match the current state whenever the toggle is
            // shown.
            UpdateSprite();
        }

        protected override bool FireActionClick()
        {
            // Active sends ClickGameAction. Inactive with InactiveClickGameAction null or empty
            // also sends ClickGameAction. Inactive with it set sends InactiveClickGameAction.
            DoPostWithData(IsToggleActive || !IsInactiveClickActionSet() ? ClickGameAction.GetHashCode() : InactiveClickGameAction.GetHashCode(), MessageEventData, LastPointerEventData);

            return true;
        }

        private void UpdateSprite()
        {
            if (ToggleImage != null)
            {
                ToggleImage.SetSpriteAndMaterialWithSprite(IsToggleActive ? ActiveSprite : InactiveSprite);
            }
        }
    }
}
