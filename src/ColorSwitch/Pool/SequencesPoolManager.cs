/*
 * Keeps one child pool per configured sequence prefab, keyed by its SequenceType. Init must run
 * first. Pop and Push route to the matching pool and throw for a type that has none, and PushAll
 * returns the objects of every pool.
 */
using Renrebex.Logic;
using Renrebex.Util.Collection;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Renrebex.ColorSwitch.Pool
{
	public class SequencesPoolManager : BucketUpdateBehaviour
	{
		[SerializeField]
		private RavenSequenceHolderProps[] SequencesPrefabProps;

		private Dictionary<int, RavenSequencePool> SequencesPoolsDict = new Dictionary<int, RavenSequencePool>();

		public void Init()
		{
			foreach (var Props in SequencesPrefabProps)
			{
				var SequenceType = Props.SequencePrefab.SequenceType;
				GameObject go = new GameObject(SequenceType + "SequencesPool");
				go.transform.SetParent(transform);
				RavenSequencePool pool = go.AddComponent<RavenSequencePool>();
				// If two props entries have the same sequence type, the later pool replaces the
				// earlier one in the lookup.
				SequencesPoolsDict[(int)SequenceType] = pool;

				pool.Prefab = Props.SequencePrefab;
				pool.Init(Props.PoolSize);
			}
		}

		public RavenSequenceHolder Pop(SequenceType type)
		{
			var pool = SequencesPoolsDict.GetValue((int)type);

			if (pool == null)
			{
				throw new Exception($"Popping sequence from pool... Sequence pool {type} not handled!");
			}

			return pool.Pop();
		}

		public void Push(RavenSequenceHolder ravenSequenceHolder)
		{
			// The pool is chosen from the holder's public SequenceType field at push time, so that
			// field decides where the holder returns.
			var type = ravenSequenceHolder.SequenceType;
			var pool = SequencesPoolsDict.GetValue((int)type);

			if (pool == null)
			{
				throw new Exception($"Pushing sequence to pool... Sequence pool {type} not handled!");
			}

			pool.Push(ravenSequenceHolder);
		}

		public void PushAll()
		{
			foreach (var pool in SequencesPoolsDict.Values)
			{
				pool.PushAll();
			}
		}
	}
}
