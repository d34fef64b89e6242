// Stand-in for the app store's billing service: nothing is bought here, and every purchase is
// answered unpaid. Only the tests project can make it answer paid (internal, InternalsVisibleTo).
namespace UnityEngine.Purchasing
{
    public static class Store
    {
        internal static bool answersPaid;

        public static bool Purchase(string productId)
        {
            Debug.Log("store: " + productId + (answersPaid ? " paid" : " unpaid"));
            return answersPaid;
        }
    }
}
