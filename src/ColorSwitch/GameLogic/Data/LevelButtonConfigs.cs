/*
 * Looks up level button configs by display level with a linear scan that returns the first match.
 * SetConfig updates a matching entry in place instead of adding a second one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[System.Serializable]
	public class LevelButtonConfigs
	{
		[SerializeField]
		private List<LevelButtonConfig> Configs = new List<LevelButtonConfig>();

		/* METHODS
         ------------------------------------------*/
		public LevelButtonConfig GetConfig(int displayLevel)
		{
			// A missing level yields a new default config that is not stored, so changes to it are
			// kept only if it is passed to SetConfig.
			LevelButtonConfig result = GetConfigsPvt(displayLevel);
			if (result == null)
			{
				return new LevelButtonConfig();
			}
			return result;
		}

		public void SetConfig(LevelButtonConfig conf)
		{
			LevelButtonConfig loaded = GetConfigsPvt(conf.DisplayLevel);
			if (loaded == null)
			{
				// The caller's object itself is stored, so later edits to it show up in the list.
				Configs.Add(conf);
				return;
			}
			loaded.Set(conf);
		}

		private LevelButtonConfig GetConfigsPvt(int displayLevel)
		{
			for (int i = 0; i < Configs.Count; i++)
			{
				LevelButtonConfig element = Configs[i];
				if (element.DisplayLevel == displayLevel)
				{
					return element;
				}
			}
			return null;
		}
	}
}
