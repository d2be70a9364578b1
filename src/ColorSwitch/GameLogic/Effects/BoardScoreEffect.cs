/*
 * A score effect: OnPlay takes a BoardScoreData, moves the object to its start position, shows the
 * score as text, tints it, passes the colour to the Raven sequence as vector parameter 0 and plays
 * that sequence. The effect counts as alive while the sequence is playing. Restart, stop and
 * update add nothing of their own.
 */
using UnityEngine;
using Starlite.Raven;

using Renrebex.Graphics.AtlasTextMesh;
using Renrebex.Graphics.Effect;

namespace Renrebex.ColorSwitch.GameLogic.Effects
{
	public class BoardScoreEffect : Effect
	{
		/* VARS
         * --------------------------------------------*/
		[SerializeField]
		private RavenSequence Seq;
		[SerializeField]
		private AtlasTextMesh Score;

		/* PROPERTIES
		 * --------------------------------------------*/
		public string Tag { get { return GetType().Name; } }

		/* METHODS
         * --------------------------------------------*/
		protected override void OnRestart()
		{
		}

		protected override void OnPlay(object data)
		{
			StartEffect(data as BoardScoreData);
		}

		protected override void OnStop(bool immediate)
		{
		}

		public override void OnUpdate(float deltaTime)
		{
		}

		public override bool IsAlive
		{
			get { return Seq.Playing; }
		}

		private void ShowScore(int score)
		{
			Score.SetText(score.ToString());
		}

		private void SetColor(Color tint)
		{
			Score.SetColor(tint, true);
		}

		private void StartEffect(BoardScoreData data = null)
		{
			transform.position = data.InitPosition;
			ShowScore(data.Score);
			SetColor(data.Color);
			// The colour goes in as RGBA components in one Vector4, so the sequence can use the
			// same tint as the text.
			Seq.SetVectorParameter(0, new Vector4(data.Color.r, data.Color.g, data.Color.b, data.Color.a));
			Seq.Play(true, false);
		}
	}
}
