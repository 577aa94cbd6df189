// Stand-in for the app store's billing, which can't be had here: every product answers unpaid.
// Only a test's own call to MarkPaid may mark one paid.
using System.Collections.Generic;

public static class AppStore {
	static readonly HashSet<string> paid = new HashSet<string> ();

	public static bool IsPaid(string productId)
	{
		return paid.Contains (productId);
	}

	public static void MarkPaid(string productId)
	{
		paid.Add (productId);
	}
}
