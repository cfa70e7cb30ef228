// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events and transactions are written to the
// console; nothing is sent anywhere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Debug.Log("[Analytics] Custom event '" + customEventName + "' {" + data + "}");
        }

        public static void Transaction(string productId, decimal amount, string currency)
        {
            Debug.Log("[Analytics] Transaction '" + productId + "' " + amount + " " + currency);
        }
    }
}
