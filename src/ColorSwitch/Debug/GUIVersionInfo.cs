/*
 * Shows the app version in a UI Text and adds the level manager's A/B test variant. Start caches
 * the manager and the selected variant, and Update polls every frame, redrawing only after the
 * selection changes.
 */
using UnityEngine;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.Common;
using Renrebex.Logic;

namespace Renrebex.ColorSwitch.Debug
{
    using UnityEngine.UI;
    [RequireComponent(typeof (TextMesh))]
    public class GUIVersionInfo : MonoBehaviour
    {
        [SerializeField]
        private Text textMesh;

        private LevelManager LevelManager;
        private LevelManager.TestVariant CurrentVariant;

        private void Start()
        {
            LevelManager = Manager<Main>.Instance.LevelManager;
            CurrentVariant = LevelManager.SelectedVariant;
            UpdateText();
        }

        private void Update()
        {
            // Comparing against the cached copy keeps the string from being rebuilt every frame.
            if (CurrentVariant != LevelManager.SelectedVariant)
            {
                CurrentVariant = LevelManager.SelectedVariant;
                UpdateText();
            }
        }

        private void UpdateText()
        {
            // Without a LevelManager, only the bare version is shown.
            textMesh.text = AppPlugin.AppVersion;
            if (LevelManager != null)
            {
                textMesh.text = string.Format("{0} AB: {1}", AppPlugin.AppVersion, LevelManager.AbTestVariant);
            }
        }
    }
}
