/*
 * Wraps a purchase-response callback for IAmazonDelegator. On success it builds an
 * AmazonPurchaseResponse from the dictionary and hands it to the delegate. Errors are ignored, so
 * the delegate never sees a failure.
 */
using System;
using System.Collections.Generic;

namespace com.amazon.device.iap.cpt {
    public sealed class AmazonPurchaseResponseDelegator : IAmazonDelegator {

        private readonly AmazonPurchaseResponseDelegate responseDelegate;

        public AmazonPurchaseResponseDelegator(AmazonPurchaseResponseDelegate responseDelegate) {
            this.responseDelegate = responseDelegate;
        }

        public void ExecuteSuccess(Dictionary<String, System.Object> objectDictionary) {
            this.responseDelegate(AmazonPurchaseResponse.CreateFromDictionary(objectDictionary));
        }

        public void ExecuteError(AmazonException e) {
            // Do nothing
        }


    }
}
