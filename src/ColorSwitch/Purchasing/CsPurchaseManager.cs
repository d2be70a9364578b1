using Renrebex.Purchase;

namespace Renrebex.ColorSwitch.Purchasing
{
	/// <summary>
	/// The game's purchase manager: offers the bundles one after another.
	/// </summary>
	public class CsPurchaseManager : AbstractPurchaseManager
	{
		private static readonly IapPack[] BundleChain = new IapPack[] {IapPacks.StarterKit, IapPacks.FashionFix, IapPacks.PartyPack, IapPacks.FashionRookie, IapPacks.FashionStar, IapPacks.Fashionista};

		/// <summary>
		/// Null gives the first bundle; the last bundle (or an unknown pack) gives itself back.
		/// </summary>
		public override IapPack DetermineNextBundle(IapPack previous)
		{
			if (previous == null)
			{
				return BundleChain[0];
			}
			int index = System.Array.IndexOf(BundleChain, previous);
			if (index < 0 || index == BundleChain.Length - 1)
			{
				return previous;
			}
			return BundleChain[index + 1];
		}
	}
}
