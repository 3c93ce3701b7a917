// Stands in for the in-house in-app purchase plug-in (pritaza.RemoteIap_v2 and its
// pritaza.ProductDetails): the store the game registers its product ids with, sets up, reads
// prices from and buys through. No store is reached and nothing is paid: a purchase never
// completes unless a test's own call turns on completePurchasesForTest, and then it completes
// at once and raises PurchaseCompleted with the product id.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace pritaza
{
    public class ProductDetails
    {
        public ProductDetails(string price)
        {
            this.price = price;
        }

        /// <summary>The price text the store shows, currency included.</summary>
        public string price { get; private set; }
    }

    public class RemoteIap_v2
    {
        /// <summary>
        /// A test's switch: while true, every purchase completes (and raises PurchaseCompleted);
        /// while false, the default, a purchase is left unpaid and nothing answers it.
        /// </summary>
        public static bool completePurchasesForTest = false;

        private static RemoteIap_v2 s_instance;

        private readonly List<string> m_addedIds = new List<string>();
        private readonly Dictionary<string, ProductDetails> m_products = new Dictionary<string, ProductDetails>();
        private bool m_isSetUp;

        public static RemoteIap_v2 instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new RemoteIap_v2();
                return s_instance;
            }
        }

        /// <summary>Raised with the product id when a purchase completes.</summary>
        public event Action<string> PurchaseCompleted;

        /// <summary>Registers a product id for the next SetupIAP.</summary>
        public void addProductId(string productId)
        {
            if (!m_addedIds.Contains(productId))
                m_addedIds.Add(productId);
        }

        /// <summary>
        /// Sets the store up with every id added so far; from then on the store is ready and
        /// knows those products.
        /// </summary>
        public void SetupIAP()
        {
            foreach (string id in m_addedIds)
            {
                if (!m_products.ContainsKey(id))
                    m_products[id] = new ProductDetails(PriceTextForId(id));
            }
            m_isSetUp = true;
            Debug.Log("[IAP] set up with " + m_products.Count + " product(s): " + string.Join(", ", m_products.Keys));
        }

        /// <summary>True once SetupIAP has been called.</summary>
        public bool IsReady()
        {
            return m_isSetUp;
        }

        /// <summary>The product's details; null for an id that wasn't added before a SetupIAP.</summary>
        public ProductDetails GetProductDetails(string productId)
        {
            ProductDetails details;
            if (productId != null && m_products.TryGetValue(productId, out details))
                return details;
            return null;
        }

        public void Purchase(string productId)
        {
            if (!completePurchasesForTest)
            {
                Debug.Log("[IAP] purchase of " + productId + " started; not paid, it does not complete");
                return;
            }
            Debug.Log("[IAP] purchase of " + productId + " completed (test)");
            Action<string> completed = PurchaseCompleted;
            if (completed != null)
                completed(productId);
        }

        /// <summary>
        /// The price text comes from the id plainly: the last number in it, in baht
        /// ("gold_35" gives "฿35"); an id with no number gives "฿0".
        /// </summary>
        private static string PriceTextForId(string productId)
        {
            MatchCollection numbers = Regex.Matches(productId ?? string.Empty, "[0-9]+");
            string number = numbers.Count > 0 ? numbers[numbers.Count - 1].Value.TrimStart('0') : string.Empty;
            return "฿" + (number.Length > 0 ? number : "0");
        }
    }
}
