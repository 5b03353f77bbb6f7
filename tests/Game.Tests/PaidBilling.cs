// A billing double for the paid paths: the named items are owned, and a purchase completes at once and is reported.
using System.Collections.Generic;
using System.Linq;

namespace Game.Tests
{
	public class PaidBilling : TGBilling
	{
		public readonly HashSet<string> Owned;

		public PaidBilling(params string[] owned) { Owned = new HashSet<string>(owned); }

		public override bool IsPurchased(string item) => Owned.Contains(item);

		public override void StartItemPurchase(string item)
		{
			Owned.Add(item);
			onPurchasedInApp?.Invoke(item);
		}

		public override void RestorePurchases()
		{
			foreach (var item in Owned.ToArray()) onPurchasedInApp?.Invoke(item);
		}
	}
}
