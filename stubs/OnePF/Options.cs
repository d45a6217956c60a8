// Stand-in for OpenIAB's Options (with OptionsVerifyMode and SearchStrategy): how billing starts.
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        /// <summary>Purchases are verified only for stores whose key is given.</summary>
        VERIFY_ONLY_KNOWN,
    }

    public enum SearchStrategy
    {
        /// <summary>The store that installed the app, else the best fitting one.</summary>
        INSTALLER_THEN_BEST_FIT,
    }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }
}
