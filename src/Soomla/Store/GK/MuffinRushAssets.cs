/*
 * Static store catalog handed to Soomla: one gold currency and six packs of it bought on the
 * market, with no goods or categories. Each pack's market price comes from
 * IRONPayment.IapMapAmount on the pack's product id, so the switch there and the constants here
 * must list the same ids. The Get methods return the shared static arrays themselves, and
 * GetVersion always returns 0.
 */
using Soomla.Store;

namespace Soomla.Store.GK
{
	/// <summary>
	/// This class defines our game's economy, which includes virtual goods,
	/// virtual currencies, purchasable items (both for real money and in-game
	/// currencies), virtual categories for grouping virtual items, and lists.
	/// </summary>
	public class MuffinRushAssets : IStoreAssets {

		/** Static Final members **/

		/// <summary>
		/// Currency code for the gold currency item.
		/// </summary>
		public const string GOLD_CURRENCY_ITEM_ID           = "currency_gold";


		/// <summary>
		/// Each product id must match a case in IapMapAmount exactly. A mismatch falls to that
		/// method's default and prices the pack at 40000.
		/// </summary>
		public const string LITTLE_GOLD_PRODUCT_ID         = "com.elvaza.rok.0.99";

		public const string PILE_GOLD_PRODUCT_ID        = "com.elvaza.rok.4.99";

		public const string BAG_GOLD_PRODUCT_ID         = "com.elvaza.rok.9.99";

		public const string SACK_GOLD_PRODUCT_ID        = "com.elvaza.rok.19.99";

		public const string BOX_GOLD_PRODUCT_ID        = "com.elvaza.rok.49.99";

		public const string CHEST_GOLD_PRODUCT_ID        = "com.elvaza.rok.99.99";

		// Virtual Currencies

		public static VirtualCurrency One_Gold_Currency = new VirtualCurrency(
			"One Gold",                           // name
			"One Gold",                           // description
			GOLD_CURRENCY_ITEM_ID                 // item id
		);


		/// <summary>
		/// Static fields initialize in textual order, so the packs must stay above the arrays that
		/// list them, or those arrays would hold nulls. This pack grants 1 gold for a market price
		/// of 40000. Every pack keeps that rate of 40000 per gold, for example 5 gold for 200000.
		/// </summary>
		public static VirtualCurrencyPack Little_Gold_PACK = new VirtualCurrencyPack(
			"Little of Gold",                           // name
			"Little of Gold",                           // description
			"Little_of_Gold",                           // item id
			1,											// number of currencies in the pack
			GOLD_CURRENCY_ITEM_ID,                      // the currency associated with this pack
			new PurchaseWithMarket(LITTLE_GOLD_PRODUCT_ID, IRONPayment.IapMapAmount(LITTLE_GOLD_PRODUCT_ID))
		);

		public static VirtualCurrencyPack Pile_Gold_PACK = new VirtualCurrencyPack(
			"Pile of Gold",                           // name
			"Pile of Gold",                           // description
			"Pile_of_Gold",                           // item id
			5,											// number of currencies in the pack
			GOLD_CURRENCY_ITEM_ID,                      // the currency associated with this pack
			new PurchaseWithMarket(PILE_GOLD_PRODUCT_ID, IRONPayment.IapMapAmount(PILE_GOLD_PRODUCT_ID))
		);

		public static VirtualCurrencyPack Bag_Gold_PACK = new VirtualCurrencyPack(
			"Bag of Gold",                           // name
			"Bag of Gold",                           // description
			"Bag_of_Gold",                           // item id
			10,											// number of currencies in the pack
			GOLD_CURRENCY_ITEM_ID,                      // the currency associated with this pack
			new PurchaseWithMarket(BAG_GOLD_PRODUCT_ID, IRONPayment.IapMapAmount (BAG_GOLD_PRODUCT_ID))
		);

		public static VirtualCurrencyPack Sack_Gold_PACK = new VirtualCurrencyPack(
			"Sack of Gold",                           // name
			"Sack of Gold",                           // description
			"Sack_of_Gold",                           // item id
			20,											// number of currencies in the pack
			GOLD_CURRENCY_ITEM_ID,                      // the currency associated with this pack
			new PurchaseWithMarket(SACK_GOLD_PRODUCT_ID, IRONPayment.IapMapAmount (SACK_GOLD_PRODUCT_ID))
		);


		public static VirtualCurrencyPack Box_Gold_PACK = new VirtualCurrencyPack(
			"Box of Gold",										 // name
			"Box of Gold",										 // description
			"Box_of_Gold",										 // item id
			50,													 // number of currencies in the pack
			GOLD_CURRENCY_ITEM_ID,								 // the currency associated with this pack
			new PurchaseWithMarket(BOX_GOLD_PRODUCT_ID, IRONPayment.IapMapAmount (BOX_GOLD_PRODUCT_ID))
		);

		/// <summary>
		/// This is the largest pack: 100 gold for 4000000.
		/// </summary>
		public static VirtualCurrencyPack Chest_Gold_PACK = new VirtualCurrencyPack(
			"Chest of Gold",									 // name
			"Chest of Gold",									 // description
			"Chest_of_Gold",									 // item id
			100,												 // number of currencies in the pack
			GOLD_CURRENCY_ITEM_ID,								 // the currency associated with this pack
			new PurchaseWithMarket(CHEST_GOLD_PRODUCT_ID, IRONPayment.IapMapAmount (CHEST_GOLD_PRODUCT_ID))
		);

		//
		// Packs
		//

		private static VirtualCurrencyPack[] _CurrencyPacks = {Little_Gold_PACK, Pile_Gold_PACK, Bag_Gold_PACK, Sack_Gold_PACK, Box_Gold_PACK, Chest_Gold_PACK};

		/// <summary>
		/// The arrays are empty rather than null, so callers always get zero-length arrays.
		/// </summary>
		private static VirtualCategory[] _Categories = {};
		private static VirtualGood[] _Goods = {};
		/// <summary>
		/// This is the only currency; every pack refers to it through GOLD_CURRENCY_ITEM_ID.
		/// </summary>
		private static VirtualCurrency[] _Currencies = { One_Gold_Currency };

		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return _CurrencyPacks;
		}
		public int GetVersion() {
			return 0;
		}
		public VirtualCategory[] GetCategories() {
			return _Categories;
		}
		public VirtualGood[] GetGoods() {
			return _Goods;
		}
		public VirtualCurrency[] GetCurrencies(){
			return _Currencies;
		}
	}
}
