// Stand-in for OpenIAB's Inventory: the purchases owned and not yet consumed.
using System.Collections.Generic;

namespace OnePF
{
    public class Inventory
    {
        readonly List<Purchase> mPurchases;

        internal Inventory(IEnumerable<Purchase> purchases)
        {
            mPurchases = new List<Purchase>(purchases);
        }

        public override string ToString()
        {
            List<string> skus = new List<string>();
            foreach (Purchase p in mPurchases)
                skus.Add(p.Sku);
            return "Inventory: " + mPurchases.Count + " purchase(s) [" + string.Join(", ", skus) + "]";
        }
    }
}
