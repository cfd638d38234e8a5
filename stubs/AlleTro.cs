// Stands in for the game's native bridge, which cannot be had here: it writes each event on a console line instead of sending it.
namespace AlleTro{
	public static class Bridge{
		public static void logSoftCurrencyPurchase (string item, string price, string currency)
		{
			System.Console.WriteLine("logSoftCurrencyPurchase " + item + " " + price + " " + currency);
		}
	}
}
