// Stand-in for the billing store (UnityEngine.Purchasing). It answers unpaid: only a test's own
// call (AnswerPaid, internal to the tests) makes it answer paid.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        internal static bool AnswerPaid;

        /// <summary>Asks for a product and hands the store's answer, paid or not, to onAnswer.</summary>
        public static void Buy(string productId, Action<bool> onAnswer)
        {
            Console.WriteLine("Store: " + productId + (AnswerPaid ? " paid" : " not paid"));
            onAnswer(AnswerPaid);
        }
    }
}
