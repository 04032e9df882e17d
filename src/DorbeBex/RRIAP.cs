using UnityEngine;


namespace DorbeBex
{
    /// <summary>
    /// The purchase methods here are empty. A platform subclass has to override them and raise the
    /// static events.
    /// </summary>
    public class RRIAP : DorbeBexBase
    {
        /** Callback is invoked with product if purchaes was succesful. **
        * Note: this easily can be called more than once if purchases are stacking.
        */
        public static System.Action<string, int> OnProductPurchasedEvent;

        /** Callback is invoked if purchase fails for some reason. */
        public static System.Action OnProductPurchasedFailEvent;

        /** Callback is invoked if puchase is canceled by user. */
        public static System.Action OnProductPurchasedCancelEvent;

        /** Callback is invoked if restoring purchace was succesfull. */
        public static System.Action OnProductRestoredEvent;

        /** Callback is invoked if restoring purchaces was failed for some reason */
        public static System.Action OnProductRestorFailedEvent;


        /// <summary>
        /// PurchaseProduct with specified productIdentifier and qty.
        /// </summary>
        /// <param name="productIdentifier">Product identifier.</param>
        /// <param name="qty">Quantity.</param>
        public virtual void PurchaseProduct(string productIdentifier, int qty = 1)
        {

        }


        /// <summary>
        /// Loads the test products info from directory aka file.
        /// </summary>
        /// <param name="filename">Filename.</param>
        public virtual void LoadTestProducts(string filename)
        {

        }
    }
}
