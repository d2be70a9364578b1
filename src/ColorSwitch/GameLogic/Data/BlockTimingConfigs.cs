/*
 * Holds tunable animation durations and a falling-block motion model. A block accelerates at
 * Gravity until it reaches TopSpeed, which is one cell per MoveOneBlockDuration, and then keeps
 * that speed. Every constructor caches the time and distance at which top speed is reached, and
 * the inverse of that speed. For this reason Gravity and MoveOneBlockDuration must hold their
 * final values before the caching lines run. MoveDuration turns a row distance into seconds using
 * these cached values.
 */
using System;
using Renrebex.ColorSwitch.GameLogic.Block;
using Renrebex.ColorSwitch.GameLogic.Board;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[Serializable]
	public class BlockTimingConfigs
	{
		public float PlaceDuration = 0.25f;
		public float CreateDuration = 0.25f;
		public float MoveOneBlockDuration = 0.1f;
		public float TrashDropDelay = 0.2f;
		public float Gravity = 0.1f;

		public float BurstDuration = 0.3f;
		public float MatchPreBurstDuration = 0.17f;
		public float Combo1PreBurstDuration = 0.17f;
		public float Combo2PreBurstDuration = 0.17f;
		public float Combo3PreBurstDuration = 0.17f;
		public float BurstBasicSequenceDelay;
		public float BurstHVBallSequenceDelay = 0.0666f;
		public float BurstStarBallSequenceDelay = 0.0666f;
		public float BurstPinDuration = 0.1f;
		public float BurstBoxDuration = 0.1f;
		public float ResolveMovesLeftDelayBetweenSpawns = 0.3f;
		public float UndertileBurstDuration = 0.52f;

		public float FireLineReachedDuration = 0.5f;
		public float InkSpreadDuration = 0.5f;
		public float ShifterBurstDuration = 0.5f;
		public float RocketBurstDuration = 0.5f;
		public float BoxOfRocketsActivationDuration = 0.5f;
		public float ShifterSpeedFactor = 5;
		public float ShifterMaxMoveDuration = 0.6f;
		public float UnreactiveBlockAfterShifterMoveOut = 0.1f;

		public float ClearBlockDuration = 0.5f;
		public float ColorRemoverFlyInDuration = 0.5f;
		public float ClearByExplosionDuration = 0.5f;
		public float BombDuration = 1.0f;
		public float BombWarmupDuration = 0.3f;

		public float IllegalMoveAnimTime = 0.2f;

		public float BlockFlyInAnimTime = 1.0f;
		public float BlockFlyOutAnimTime;
		public float RainbowFlyInAnimTime = 2.0f;
		public float BoosterPopAnimTime = 1.0f;
		public float UndertilePopAnimTime = 1.3f;
		public float BucketFlyInAnimTime = 1.8f;
		public float BucketFlyInFastAnimTime = 3.4f;
		public float FireReachedAnimTime = 3.0f;
		public float InkSpreadAnimTime = 1.0f;

		/// <summary>
		/// These cached values come from Gravity and MoveOneBlockDuration at construction. Changing
		/// either field later leaves them stale.
		/// </summary>
		private float TimeAtTopSpeed;
		private float DistanceAtTopSpeed;
		private float TopSpeedInverse;

		public BlockTimingConfigs()
		{
			// With the defaults, TopSpeed is 1/0.1 = 10, so TimeAtTopSpeed = 10/0.1 = 100.
			TimeAtTopSpeed = TopSpeed / Gravity;
			// This must come after TimeAtTopSpeed is set, because the method compares against it.
			// At time equal to TimeAtTopSpeed the second branch runs and gives 10*100 -
			// 0.5*0.1*100² = 500, the same result as the pure acceleration formula.
			DistanceAtTopSpeed = DistanceAtTimeWithTopSpeed(TimeAtTopSpeed);

			TopSpeedInverse = 1.0f / TopSpeed;
		}

		/// <summary>
		/// The default timings with the given fall acceleration; the cached values use it.
		/// </summary>
		public BlockTimingConfigs(float gravity)
		{
			Gravity = gravity;
			TimeAtTopSpeed = TopSpeed / Gravity;
			DistanceAtTopSpeed = DistanceAtTimeWithTopSpeed(TimeAtTopSpeed);

			TopSpeedInverse = 1.0f / TopSpeed;
		}

		/// <summary>
		/// Only the listed durations are overridden; Gravity keeps its field default of 0.1. The
		/// durations are assigned before the caching so that the new MoveOneBlockDuration sets
		/// TopSpeed.
		/// </summary>
		public BlockTimingConfigs(float placeDuration,
																float createDuration,
																float moveOneBlockDuration,
																float burstDuration,
																float burstBasicSequenceDelay,
																float burstHVBallSequenceDelay,
																float burstStarBallSequenceDelay,
																float undertileBurstDuration,
																float inkSpreadDuration = 0.5f,
																float shifterBurstDuration = 0.5f,
																float rocketBurstDuration = 0.5f,
		                            float matchPreBurstDuration = 0.1f)
		{
			PlaceDuration = placeDuration;
			CreateDuration = createDuration;
			MoveOneBlockDuration = moveOneBlockDuration;
			BurstDuration = burstDuration;
			BurstBasicSequenceDelay = burstBasicSequenceDelay;
			BurstHVBallSequenceDelay = burstHVBallSequenceDelay;
			BurstStarBallSequenceDelay = burstStarBallSequenceDelay;
			UndertileBurstDuration = undertileBurstDuration;
			InkSpreadDuration = inkSpreadDuration;
			ShifterBurstDuration = shifterBurstDuration;
			RocketBurstDuration = rocketBurstDuration;
			MatchPreBurstDuration = matchPreBurstDuration;
			TimeAtTopSpeed = TopSpeed / Gravity;
			DistanceAtTopSpeed = DistanceAtTimeWithTopSpeed(TimeAtTopSpeed);

			TopSpeedInverse = 1.0f / TopSpeed;
		}

		/// <summary>
		/// This is cells per second, derived from MoveOneBlockDuration: 0.1 gives 10.
		/// </summary>
		private float TopSpeed
		{
			// What is the maximum speed used in burst animation.
			get
			{
				return 1.0f / MoveOneBlockDuration;
			}
		}

		/// <summary>
		/// A combo sequence of 0 or 1 picks the first or second delay. Any other value, including
		/// negative ones, falls through to the third.
		/// </summary>
		public float GetMatchComboPreburstDelay(int comboSequence)
		{
			if (comboSequence == 0)
			{
				return Combo1PreBurstDuration;
			}

			if (comboSequence == 1)
			{
				return Combo2PreBurstDuration;
			}

			return Combo3PreBurstDuration;

		}

		/// <summary>
		/// With the defaults, 3 rows is below the 500 threshold, so the time is sqrt(2*3/0.1) =
		/// sqrt(60) ≈ 7.75.
		/// </summary>
		public float MoveDuration(int row)
		{
			return TimeForDistanceWithTopSpeed(row);
		}

		public float ShifterMoveDuration(float moveX, float moveY)
		{
			// This simplifies to ShifterMaxMoveDuration*(moveX+moveY)/ShifterSpeedFactor. With the
			// defaults, a move of 2 by 3 gives 0.6*5/5 = 0.6.
			return (ShifterMaxMoveDuration+ShifterMaxMoveDuration) * (moveX + moveY)/(2*ShifterSpeedFactor);
		}

		public float ShifterTimeScale(float distance)
		{
			// The scale is inversely proportional to distance: 2.5 gives 5/2.5 = 2, and a distance
			// of 0 gives infinity in float arithmetic.
			return ShifterSpeedFactor / distance;
		}

		public float DistanceAtTimeWithTopSpeed(float time)
		{
			if (time < TimeAtTopSpeed)
			{
				return DistanceAtTime(time);
			}
			// Past top speed, distance = TopSpeed*t - g*T²/2, which equals the accelerated
			// distance g*T²/2 plus TopSpeed*(t-T). The two branches therefore meet at T.
			return TopSpeed * time - DistanceAtTime(TimeAtTopSpeed);
		}

		public float TimeForDistanceWithTopSpeed(float distance)
		{
			if (distance < DistanceAtTopSpeed)
			{
				return TimeForDistance(distance);
			}
			// This inverts the second branch of DistanceAtTimeWithTopSpeed: t = d/TopSpeed + T/2.
			// With the defaults, 600 cells give 0.1*600 + 50 = 110.
			return TopSpeedInverse * distance + TimeAtTopSpeed * 0.5f;
		}

		// g*t²
		// ----
		//  2
		//
		private float DistanceAtTime(float time)
		{
			return 0.5f * Gravity * time * time;
		}

		private float TimeForDistance(float distance)
		{
			return Mathf.Sqrt(2 * distance / Gravity);
		}
	}
}
