/*
 * Holds one move: source and destination positions, a distance, and whether the landing animates.
 * The copy constructor clones a move while overriding AnimateLanding. MoveBlock recomputes the
 * distance from the two positions rather than reading Distance.
 */
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Block.Data {
	public class MoveData {
		public float Distance;
		public Vector3 SrcPosition;
		public Vector3 DstPosition;
		public bool AnimateLanding = true;

		public MoveData(float distance, Vector3 srcPosition, Vector3 dstPosition, bool animateLanding = true) {
			Distance = distance;
			SrcPosition = srcPosition;
			DstPosition = dstPosition;
			AnimateLanding = animateLanding;
		}

		public MoveData(MoveData moveData, bool animateLanding = true) {
			Distance = moveData.Distance;
			SrcPosition = moveData.SrcPosition;
			DstPosition = moveData.DstPosition;
			AnimateLanding = animateLanding;
		}

		public override string ToString() {
			return
				string.Format("[MoveData Distance={0} SrcPosition={1} DstPosition={2} AnimateLanding={3}]", Distance, SrcPosition, DstPosition, AnimateLanding);
		}
	}
}
