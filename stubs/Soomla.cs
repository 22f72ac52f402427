// Stand-in for Soomla, the store (a billing service): no payment can be made here, so BuyItem
// never adds to a balance and says so; only GiveItem, which a test calls, changes one.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public class LifetimeVG
    {
        public readonly string ItemId;

        public LifetimeVG(string itemId)
        {
            ItemId = itemId;
        }
    }

    public static class StoreInventory
    {
        static readonly Dictionary<string, int> _balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            return _balances.TryGetValue(itemId, out int balance) ? balance : 0;
        }

        public static void BuyItem(string itemId)
        {
            Console.WriteLine("Store: " + itemId + " not bought: unpaid");
        }

        public static void GiveItem(string itemId, int amount)
        {
            _balances[itemId] = GetItemBalance(itemId) + amount;
        }
    }
}
