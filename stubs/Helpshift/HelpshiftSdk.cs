// Stands in for the Helpshift support SDK (Helpshift.HelpshiftSdk); only what the game calls.
// There is no support service here: a conversation shown is recorded and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static HelpshiftSdk instance;

        /// <summary>The config of each conversation shown, in order.</summary>
        public readonly List<Dictionary<string, object>> Conversations = new List<Dictionary<string, object>>();

        public static HelpshiftSdk getInstance()
        {
            if (instance == null)
            {
                instance = new HelpshiftSdk();
            }
            return instance;
        }

        public void showConversation(Dictionary<string, object> configMap)
        {
            Conversations.Add(configMap);
            Debug.Log("Helpshift: support conversation shown");
        }
    }
}
