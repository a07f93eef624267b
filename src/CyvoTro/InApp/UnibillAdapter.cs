namespace CyvoTro.InApp
{
    using UnityEngine;
    using Analytics;

    /// <summary>
    /// Buys items through the billing service. Only a completed purchase gives the item: MACE_3
    /// refills the lives. A failed (unpaid) purchase changes nothing.
    /// </summary>
    public class UnibillAdapter : MonoSingleton<UnibillAdapter>
    {
        void Awake()
        {
            Unibiller.onPurchaseCompleted += OnPurchaseCompleted;
            Unibiller.onPurchaseFailed += OnPurchaseFailed;
        }

        public void InitPurchase(Purchase.Items item)
        {
            Unibiller.initiatePurchase(item.ToString());
        }

        void OnPurchaseCompleted(string itemId)
        {
            Debug.Log("Purchase completed: " + itemId);
            if (itemId == Purchase.Items.MACE_3.ToString())
            {
                LifeManager.Instance.RefillLives();
            }
        }

        void OnPurchaseFailed(string itemId)
        {
            Debug.Log("Purchase failed: " + itemId);
        }
    }
}
