// Stand-in for the shop asset's funds store (SIS.DBManager): each currency's balance kept in PlayerPrefs.
using UnityEngine;

namespace SIS
{
    public static class DBManager
    {
        public static int GetFunds(string currency)
        {
            return PlayerPrefs.GetInt("funds_" + currency);
        }

        /// <summary>Adds the amount to the currency's balance; a negative amount spends.</summary>
        public static void IncreaseFunds(string currency, int amount)
        {
            PlayerPrefs.SetInt("funds_" + currency, GetFunds(currency) + amount);
        }
    }
}
