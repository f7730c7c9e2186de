// Stand-in for the Google Play billing plug-in: no billing service. It keeps the key and answers
// unpaid: a purchase is printed and nothing is bought.
using System;

public static class GoogleIAB
{
	public static string publicKey;

	public static void init(string key)
	{
		publicKey = key;
		Console.WriteLine("billing set up");
	}

	public static void purchaseProduct(string sku) => Console.WriteLine("billing: " + sku + " requested, not paid");
}
