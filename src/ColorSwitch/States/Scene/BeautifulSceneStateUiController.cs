/*
 * Loads per-language title sprites and alpha textures into the title images and materials, shrinks
 * the text panel for some languages, and plays a RavenSequence while the state is active. Init
 * must be called for the atlases to be loaded. OnStateEnter shows the object, turns the "Sound"
 * sequence parameter on, plays the sequence and hooks its end so that a DisplayingComplete message
 * is posted. FastForwardSequence replays the sequence with different flags and the sound parameter
 * off, at most once per entry. OnStateExit hides the object and unhooks the end callback.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Starlite.Raven;

using Renrebex.Logic;
using Renrebex.Logic.Messaging;
using Renrebex.Text.Localization;

namespace Renrebex.ColorSwitch.States.Scene
{
    public class BeautifulSceneStateUiController : StateControllerUiBehaviour
    {
        private const string assetPath = "UI/BeautifulTexts/";

        [SerializeField]
        private RavenSequence TextSequence;

        [SerializeField]
        private Image BeautifulTitleImageColor;
        [SerializeField]
        private Image BeautifulTitleImageSplash;
        [SerializeField]
        private Image BeautifulTitleImageStunning;
        [SerializeField]
        private Image BeautifulTitleImageSplashing;

        [SerializeField]
        private Material BeautifulTitleMaterialColor;
        [SerializeField]
        private Material BeautifulTitleMaterialSplash;
        [SerializeField]
        private Material BeautifulTitleMaterialText;

        [SerializeField]
        private Transform TextWrapperPanel;
        
        private bool IsFastForwarding;

        protected int SoundParameterIndex;
        protected string SoundParameterName = "Sound";

        public void Init()
        {
            LoadLocalizedAtlases();
        }
        
        private void LoadLocalizedAtlases()
        {
            string language = L10n.Language;

            AdjustTextSizeForLanguage(language);

            // Atlas names are built from the language code, e.g. "fr" gives
            // "BoardEventTexts_fr_ATL_A" and "BoardEventTexts_fr_ATL_RGB".
            string atlasATitleName = "BoardEventTexts_" + language + "_ATL_A";
            string atlasRGBTitleName = "BoardEventTexts_" + language + "_ATL_RGB";


            // For these six languages the title sprites and the title alpha texture come from a
            // shared EN title atlas; any other language uses its own atlas alpha for both
            // materials groups.
            bool usesEnglishTitleAtlas = language == "en" ||
                                         language == "de" ||
                                         language == "it" ||
                                         language == "fr" ||
                                         language == "es" ||
                                         language == "pt";

            Texture colorTitleAlphaTexture;
            Texture textAlphaTexture;

            // The language atlas RGB sprites are always loaded, into a list so that the EN title
            // sprites can be appended after them.
            List<Sprite> sprites =
                new List<Sprite>(Resources.LoadAll<Sprite>(assetPath + atlasRGBTitleName));

            if (usesEnglishTitleAtlas)
            {
                textAlphaTexture = Resources.Load(assetPath + atlasATitleName) as Texture; //loaded directly because of use of AlphaTex

                colorTitleAlphaTexture
                    = Resources.Load("UI/BeautifulTexts/" + "BoardEventTexts_EN_title_ATL_A") as Texture; //loaded directly because of use of AlphaTex

                sprites.AddRange(Resources.LoadAll<Sprite>("UI/BeautifulTexts/" + "BoardEventTexts_EN_title_ATL_RGB"));
            }
            else
            {
                // With no separate title atlas, the title materials and the text material share
                // one alpha texture.
                textAlphaTexture = colorTitleAlphaTexture = Resources.Load(assetPath + atlasATitleName) as Texture; //loaded directly because of use of AlphaTex
            }

            BeautifulTitleMaterialColor.SetTexture("_AlphaTex", colorTitleAlphaTexture);
            BeautifulTitleMaterialSplash.SetTexture("_AlphaTex", colorTitleAlphaTexture);
            BeautifulTitleMaterialText.SetTexture("_AlphaTex", textAlphaTexture);

            // Sprites are matched by the part of their name before the first underscore, e.g.
            // "Stunning_01" goes to the Stunning image; unmatched sprites are ignored, and when
            // several share a prefix the last one in the list wins, so appended EN title sprites
            // override same-prefix sprites from the language atlas.
            for (int i = 0; i < sprites.Count; i++)
            {
                var sprite = sprites[i];
                var name = sprite.name.Split('_')[0];
                switch (name)
                {
                    case "TitleColor":
                        BeautifulTitleImageColor.sprite = sprite;
                        break;

                    case "TitleSplash":
                        BeautifulTitleImageSplash.sprite = sprite;
                        break;

                    case "Splashy":
                        BeautifulTitleImageSplashing.sprite = sprite;
                        break;

                    case "Stunning":
                        BeautifulTitleImageStunning.sprite = sprite;
                        break;
                }
            }
        }

        private void AdjustTextSizeForLanguage(string language)
        {
            switch (language)
            {
                case "ja":
                    // Only ja, zh and zh-hant change the scale; other languages leave whatever
                    // scale the panel already has.
                    TextWrapperPanel.localScale = Vector3.one * 0.65f;
                    break;
                case "zh":
                    TextWrapperPanel.localScale = Vector3.one * 0.8f;
                    break;
                case "zh-hant":
                    TextWrapperPanel.localScale = Vector3.one * 0.8f;
                    break;
                default:
                    break;
            }
        }

        public override void OnStateEnter(Type previousStateType, object userData)
        {
            base.OnStateEnter(previousStateType, userData);

            gameObject.SetActive(true);

            // The index is stored because FastForwardSequence reuses it, so fast-forwarding
            // depends on OnStateEnter having run first.
            SoundParameterIndex = TextSequence.FindParameterIndexByName (SoundParameterName);
            TextSequence.SetBoolParameter(SoundParameterIndex, true);
            TextSequence.Play(true, false);
            // The end callback is cleared in OnStateExit, so a sequence ending after exit posts no
            // message.
            TextSequence.e_OnEndDelegate = (RavenSequence obj) => OnSequenceEndInvoke();

            // Resetting the guard lets each entry into the state fast-forward once.
            IsFastForwarding = false;
        }

        public override void OnStateExit(Type nextStateType)
        {
            base.OnStateExit(nextStateType);

            gameObject.SetActive(false);

            TextSequence.e_OnEndDelegate = null;
        }

        public void OnSequenceEndInvoke()
        {
            Manager<MessageEventManager>.Instance.Post((uint)BeautifulScreenMessage.DisplayingComplete);
        }

        public void FastForwardSequence()
        {
            // Repeated calls are ignored until the next OnStateEnter resets the flag.
            if (IsFastForwarding)
            {
                return;
            }

            IsFastForwarding = true;

            TextSequence.SetBoolParameter(SoundParameterIndex, false);
            TextSequence.Play(false, true);
        }
    }
}
