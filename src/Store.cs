using Soomla.Store;

/// <summary>
/// The game's store catalogue, handed to SoomlaStore.Initialize: the one market item, "no_ads".
/// </summary>
public class Store : IStoreAssets
{
	public static PurchasableVirtualItem NO_ADS = new PurchasableVirtualItem ("no_ads");

	public PurchasableVirtualItem[] GetGoods ()
	{
		return new PurchasableVirtualItem[] { NO_ADS };
	}
}
