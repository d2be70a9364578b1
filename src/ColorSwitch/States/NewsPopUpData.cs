using Renrebex.Promo.News.Manual;

namespace Renrebex.ColorSwitch.States
{
	/// <summary>
	/// Payload that opens the news pop-up; the placement matters only for manual news.
	/// </summary>
	public class NewsPopUpData
	{
		public NewsPopUpData(NewsPopUpMode mode, ManualNewsPlacementType placementType)
		{
			Mode = mode;
			PlacementType = placementType;
		}

		public NewsPopUpMode Mode { get; private set; }

		public ManualNewsPlacementType PlacementType { get; private set; }
	}
}
