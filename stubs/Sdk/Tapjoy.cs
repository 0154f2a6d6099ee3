// Stand-in for the Tapjoy SDK's virtual currency server: one balance, starting at 0, kept here and
// answered through the SDK's events at once.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        const string Currency = "Diamond";
        static int balance;

        /// <summary>Stand-in only: the balance the server holds.</summary>
        public static int Balance { get { return balance; } }

        public static event Action<string, int> OnGetCurrencyBalanceResponse, OnAwardCurrencyResponse, OnSpendCurrencyResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure, OnAwardCurrencyResponseFailure, OnSpendCurrencyResponseFailure;

        public static void GetCurrencyBalance() { OnGetCurrencyBalanceResponse?.Invoke(Currency, balance); }

        public static void AwardCurrency(int amount)
        {
            balance += amount;
            OnAwardCurrencyResponse?.Invoke(Currency, balance);
        }

        /// <summary>Spending more than the balance fails and leaves it.</summary>
        public static void SpendCurrency(int amount)
        {
            if (amount > balance)
            {
                OnSpendCurrencyResponseFailure?.Invoke("Not enough " + Currency);
                return;
            }
            balance -= amount;
            OnSpendCurrencyResponse?.Invoke(Currency, balance);
        }

        internal static void Reset()
        {
            balance = 0;
            OnGetCurrencyBalanceResponse = OnAwardCurrencyResponse = OnSpendCurrencyResponse = null;
            OnGetCurrencyBalanceResponseFailure = OnAwardCurrencyResponseFailure = OnSpendCurrencyResponseFailure = null;
        }
    }
}
