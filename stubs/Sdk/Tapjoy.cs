// Stand-in for the Tapjoy SDK's virtual currency server: one balance, starting at 0, kept here and
// answered through the SDK's events at once.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        const string Currency = "Diamond";
        /// <summary>Stand-in only: the balance the server holds.</summary>
        public static int Balance { get; private set; }

        public static event Action<string, int> OnGetCurrencyBalanceResponse, OnAwardCurrencyResponse, OnSpendCurrencyResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure, OnAwardCurrencyResponseFailure, OnSpendCurrencyResponseFailure;

        public static void GetCurrencyBalance() { OnGetCurrencyBalanceResponse?.Invoke(Currency, Balance); }

        public static void AwardCurrency(int amount)
        {
            Balance += amount;
            OnAwardCurrencyResponse?.Invoke(Currency, Balance);
        }

        /// <summary>Spending more than the balance fails and leaves it.</summary>
        public static void SpendCurrency(int amount)
        {
            if (amount > Balance)
            {
                OnSpendCurrencyResponseFailure?.Invoke("Not enough " + Currency);
                return;
            }
            Balance -= amount;
            OnSpendCurrencyResponse?.Invoke(Currency, Balance);
        }

        internal static void Reset()
        {
            Balance = 0;
            OnGetCurrencyBalanceResponse = OnAwardCurrencyResponse = OnSpendCurrencyResponse = null;
            OnGetCurrencyBalanceResponseFailure = OnAwardCurrencyResponseFailure = OnSpendCurrencyResponseFailure = null;
        }
    }
}
