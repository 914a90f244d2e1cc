// Stand-in for the app store that the game's IAPManager buys through: no purchase is paid, unless a
// test's own call (Store.Paying) says the purchases made meanwhile are.
using System;

namespace AppStore
{
    public static class Store
    {
        static bool paying;

        /// <summary>Buys the product; true when the store answers paid.</summary>
        public static bool Buy(string productId) => paying;

        /// <summary>For tests: purchases pay until the returned scope is disposed.</summary>
        public static IDisposable Paying()
        {
            paying = true;
            return new Scope();
        }

        sealed class Scope : IDisposable
        {
            public void Dispose() => paying = false;
        }
    }
}
