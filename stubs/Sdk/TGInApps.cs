// Stand-in for the maker's SDK store catalog and currency names: no store answers here, so the catalog stays empty.
public static class TGInApps
{
	public class Item
	{
		public string bundle;
		public string priceText;
	}

	public static Item[] INAPPS = new Item[0];
}

// One currency, the fuel tank, under the three names the game uses.
public static class TGInAppsCurrencyName
{
	public const string Fuel = "fuel";
	public const string FUEL = Fuel;
	public const string GAS = Fuel;
}
