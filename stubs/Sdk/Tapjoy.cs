// Stand-in for the Tapjoy SDK's virtual currency server: one balance, starting at 0, kept here and
// answered through the SDK's events at once. Offline, every call fails.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        const string Currency = "Diamond";
        /// <summary>Stand-in only: the balance the server holds.</summary>
        public static int Balance { get; private set; }

        public static event Action<string, int> OnGetCurrencyBalanceResponse, OnAwardCurrencyResponse, OnSpendCurrencyResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure, OnAwardCurrencyResponseFailure, OnSpendCurrencyResponseFailure;

        const string Offline = "No connection";

        static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

        public static void GetCurrencyBalance()
        {
            if (Online) OnGetCurrencyBalanceResponse?.Invoke(Currency, Balance);
            else OnGetCurrencyBalanceResponseFailure?.Invoke(Offline);
        }

        public static void AwardCurrency(int amount)
        {
            if (!Online)
            {
                OnAwardCurrencyResponseFailure?.Invoke(Offline);
                return;
            }
            Balance += amount;
            OnAwardCurrencyResponse?.Invoke(Currency, Balance);
        }

        /// <summary>Spending more than the balance fails and leaves it.</summary>
        public static void SpendCurrency(int amount)
        {
            if (!Online || amount > Balance)
            {
                OnSpendCurrencyResponseFailure?.Invoke(Online ? "Not enough " + Currency : Offline);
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
