/*
 * A fixed catalogue of purchasable packs. Each pack is built from an id, two flags and a key
 * string. `FindFromId` maps an id string back to its pack by scanning the private `All` array. The
 * first flag is true exactly for the packs whose id is a full dotted store-style id; the short
 * internal ids, such as "lives.refill" or the booster ids, have it false.
 */
using Renrebex.Purchase;

namespace Renrebex.ColorSwitch.Purchasing
{
	public static class IapPacks
	{
		/// <summary>
		/// The seven coin packs and the six bundles further down share the same arguments: both
		/// flags true and the key "gc". Only their ids tell them apart.
		/// </summary>
		public static readonly IapPack AFewCoins = new IapPack("com.renrebex.talkingangelacolorsplash.coins.afew", true, true, "gc");

		public static readonly IapPack AFewCoinsCheaper = new IapPack("com.renrebex.talkingangelacolorsplash.coins.afew2", true, true, "gc");

		public static readonly IapPack CoinPurse = new IapPack("com.renrebex.talkingangelacolorsplash.coins.purse", true, true, "gc");

		public static readonly IapPack PartyPurse = new IapPack("com.renrebex.talkingangelacolorsplash.coins.partypurse", true, true, "gc");

		public static readonly IapPack Bag = new IapPack("com.renrebex.talkingangelacolorsplash.coins.backpack", true, true, "gc");

		public static readonly IapPack ShoppingBag = new IapPack("com.renrebex.talkingangelacolorsplash.coins.shoppingbag", true, true, "gc");

		public static readonly IapPack Suitcase = new IapPack("com.renrebex.talkingangelacolorsplash.coins.suitcase", true, true, "gc");

		/// <summary>
		/// The only pack built with both flags false.
		/// </summary>
		public static readonly IapPack FacebookLogin = new IapPack("fbLogin", false, false, "gc");

		public static readonly IapPack RefillLives = new IapPack("lives.refill", false, true, "life");

		/// <summary>
		/// `UnlimitedLives` and `Moves` are the only packs passed null as the key string.
		/// </summary>
		public static readonly IapPack UnlimitedLives = new IapPack("lives.unlimited", false, true, (string)null);

		public static readonly IapPack Moves = new IapPack("saveme.moves", false, true, (string)null);

		/// <summary>
		/// Each small and big variant shares one key string, for example "booster.tdc" for both
		/// two-directional boosters. Code that needs the size has to go by the pack or its id, not
		/// by the key.
		/// </summary>
		public static readonly IapPack SmallTwoDirectionalBooster = new IapPack("boosters.2dir.small", false, true, "booster.tdc");

		public static readonly IapPack BigTwoDirectionalBooster = new IapPack("boosters.2dir.big", false, true, "booster.tdc");

		public static readonly IapPack SmallCrossRemoverBooster = new IapPack("boosters.crossremover.small", false, true, "booster.cc");

		public static readonly IapPack BigCrossRemoverBooster = new IapPack("boosters.crossremover.big", false, true, "booster.cc");

		public static readonly IapPack SmallRainbowBooster = new IapPack("boosters.rainbow.small", false, true, "booster.rc");

		public static readonly IapPack BigRainbowBooster = new IapPack("boosters.rainbow.big", false, true, "booster.rc");

		public static readonly IapPack SmallBlockRemoverPowerUp = new IapPack("powerups.blockremover.small", false, true, "power.brc");

		public static readonly IapPack BigBlockRemoverPowerUp = new IapPack("powerups.blockremover.big", false, true, "power.brc");

		public static readonly IapPack SmallColorRemoverPowerUp = new IapPack("powerups.colorremover.small", false, true, "power.crc");

		public static readonly IapPack BigColorRemoverPowerUp = new IapPack("powerups.colorremover.big", false, true, "power.crc");

		public static readonly IapPack StarterKit = new IapPack("com.renrebex.talkingangelacolorsplash.bundle.starter", true, true, "gc");

		public static readonly IapPack FashionFix = new IapPack("com.renrebex.talkingangelacolorsplash.bundle.fix", true, true, "gc");

		public static readonly IapPack PartyPack = new IapPack("com.renrebex.talkingangelacolorsplash.bundle.party", true, true, "gc");

		public static readonly IapPack FashionRookie = new IapPack("com.renrebex.talkingangelacolorsplash.bundle.rookie", true, true, "gc");

		public static readonly IapPack FashionStar = new IapPack("com.renrebex.talkingangelacolorsplash.bundle.star", true, true, "gc");

		public static readonly IapPack Fashionista = new IapPack("com.renrebex.talkingangelacolorsplash.bundle.fashionista", true, true, "gc");

		/// <summary>
		/// Static field initializers run in textual order, so this array must stay below every
		/// field it lists. Placed above them, it would capture nulls. A pack declared above but
		/// left out of this list is never returned by `FindFromId`.
		/// </summary>
		private static readonly IapPack[] All = new IapPack[] {AFewCoins, AFewCoinsCheaper, CoinPurse, PartyPurse, Bag, ShoppingBag, Suitcase, FacebookLogin, RefillLives, UnlimitedLives, Moves, SmallTwoDirectionalBooster,
			BigTwoDirectionalBooster, SmallCrossRemoverBooster, BigCrossRemoverBooster, SmallRainbowBooster, BigRainbowBooster, SmallBlockRemoverPowerUp, BigBlockRemoverPowerUp, SmallColorRemoverPowerUp, BigColorRemoverPowerUp, StarterKit, FashionFix, PartyPack, FashionRookie, FashionStar, Fashionista};

		/// <summary>
		/// Does a linear scan with string `==`, which is an exact, case-sensitive ordinal match,
		/// and returns the first pack whose `Id` equals `id`. An id that matches no pack yields
		/// null, so callers must check the result. For example, "lives.refill" returns
		/// `RefillLives`, while "Lives.Refill" returns null.
		/// </summary>
		public static IapPack FindFromId(string id)
		{
			IapPack[] all = All;
			foreach (IapPack iapPack in all)
			{
				if (id == iapPack.Id)
				{
					return iapPack;
				}
			}
			return null;
		}
	}
}
