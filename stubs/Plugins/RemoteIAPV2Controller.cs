// Stands in for the in-house in-app purchase plug-in's account link (pritaza.RemoteIAPV2Controller):
// which game user and which server the purchases are for. It prints them; no store or server is
// reached.
using UnityEngine;

namespace pritaza
{
    public class RemoteIAPV2Controller
    {
        private static RemoteIAPV2Controller s_instance;

        public static RemoteIAPV2Controller GetInstance()
        {
            if (s_instance == null)
                s_instance = new RemoteIAPV2Controller();
            return s_instance;
        }

        public void SetUser(string user)
        {
            Debug.Log("[IAP] user " + user);
        }

        public void SetServerId(int id)
        {
            Debug.Log("[IAP] server id " + id);
        }
    }
}
