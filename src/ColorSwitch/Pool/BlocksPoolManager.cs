/*
 * Creates one child pool GameObject per configured block prefab and routes Pop and Push to the
 * pool for a block's type. Init must run before any Pop or Push. A type without a pool throws, and
 * horizontal and vertical line requests are served from the LineBurstBlock pool.
 */
using Renrebex.ColorSwitch.GameLogic.Block.Controllers;
using Renrebex.Logic;
using Renrebex.Util.Collection;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.ColorSwitch.Pool
{
	public class BlocksPoolManager : BucketUpdateBehaviour
	{
		[SerializeField]
		private BlockControllersProps[] BlocksProps;

		private Dictionary<int, BlocksPool> BlocksPoolsDict = new Dictionary<int, BlocksPool>();

		public void Init(int poolSize = -1)
		{
			foreach (var Props in BlocksProps)
			{
				var BlockType = Props.BlockPrefab.BlockType;
				GameObject go = new GameObject(BlockType + "BlocksPool");
				go.transform.SetParent(transform);
				BlocksPool pool = go.AddComponent<BlocksPool>();
				// Pools are keyed by the enum's integer value. A later props entry with the same
				// block type replaces the lookup for that type.
				BlocksPoolsDict[(int)BlockType] = pool;

				pool.Prefab = Props.BlockPrefab;
				pool.Init(Props.PoolSize);
			}
		}

		public AbstractBlockController Pop(GameLogic.BlockType type)
		{
			// Both line orientations share one prefab pool.
			if (type == GameLogic.BlockType.LineHorizontal || type == GameLogic.BlockType.LineVertical)
			{
				type = GameLogic.BlockType.LineBurstBlock;
			}

			var pool = BlocksPoolsDict.GetValue((int)type);

			if (pool == null)
			{
				throw new Exception($"Pop() method; Type {type} not handled");
			}

			return pool.Pop();
		}

		public void Push(AbstractBlockController block)
		{
			// Push looks up the pool by the controller's own BlockType as it is, without the line
			// remapping that Pop applies.
			var type = block.BlockType;
			var pool = BlocksPoolsDict.GetValue((int)type);

			if (pool == null)
			{
				throw new Exception($"Push() method; Type {type} not handled");
			}

			pool.Push(block);
		}

		public void PushAll()
		{
			foreach (var pool in BlocksPoolsDict.Values)
			{
				pool.PushAll();
			}
		}
	}
}
