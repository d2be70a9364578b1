/*
 * Groups save-me types, difficulty packages and segments, each keyed by string, with an ordered
 * list of levels. The constructor keeps references to the given collections, and the private
 * setters stop other code from swapping those references, though the collections themselves stay
 * editable.
 */
using System.Collections.Generic;

using Renrebex.ColorSwitch.Hrle.Data;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.Hrle.Data
{
	public class HrleConfig
	{
		public Dictionary<string, HrleSaveMeType> SaveMeTypes { get; private set; }
		public Dictionary<string, HrleDifficultyPackage> DifficultyPackages { get; private set; }
		public Dictionary<string, HrleSegment> Segments { get; private set; }
		public List<HrleLevel> Levels { get; private set; }

		public HrleConfig(Dictionary<string, HrleSaveMeType> saveMeTypes, Dictionary<string, HrleDifficultyPackage> difficultyPackages, Dictionary<string, HrleSegment> segments, List<HrleLevel> levels)
		{
			SaveMeTypes = saveMeTypes;
			DifficultyPackages = difficultyPackages;
			Segments = segments;
			Levels = levels;
		}

		public override string ToString()
		{
			// Writes a count and an entry listing for each of the four collections, each entry on
			// its own tab-indented line, for example "2 SaveMeTypes:" followed by two indented
			// entries.
			return string.Format("[HrleConfig:\n\t{0} SaveMeTypes:\n\t\t{1},\n\t{2} DifficultyPackages:\n\t\t{3},\n\t{4} Segments:\n\t\t{5},\n\t{6} Levels:\n\t\t{7}]",
				CollectionUtils.Count<string, HrleSaveMeType>(SaveMeTypes), StringUtils.CollectionToDelimitedString(SaveMeTypes, "\n\t\t"),
				CollectionUtils.Count<string, HrleDifficultyPackage>(DifficultyPackages), StringUtils.CollectionToDelimitedString(DifficultyPackages, "\n\t\t"),
				CollectionUtils.Count<string, HrleSegment>(Segments), StringUtils.CollectionToDelimitedString(Segments, "\n\t\t"),
				CollectionUtils.Count<HrleLevel>(Levels), StringUtils.CollectionToDelimitedString(Levels, "\n\t\t"));
		}
	}
}
