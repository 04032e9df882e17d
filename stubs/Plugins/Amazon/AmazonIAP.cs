// Stand-in for the response classes of Amazon's in-app purchasing plug-in
// (com.amazon.device.iap.cpt): the members the project calls. Not the plug-in.
using System;
using System.Collections.Generic;

namespace com.amazon.device.iap.cpt
{
    public sealed class AmazonPurchaseResponse
    {
        public string RequestId;
        public string Status;

        public static AmazonPurchaseResponse CreateFromDictionary(Dictionary<string, object> objectDictionary)
        {
            AmazonPurchaseResponse response = new AmazonPurchaseResponse();
            response.RequestId = objectDictionary["requestId"] as string;
            response.Status = objectDictionary["status"] as string;
            return response;
        }
    }

    public sealed class AmazonGetProductDataResponse
    {
    }

    public sealed class AmazonGetPurchaseUpdatesResponse
    {
    }

    public sealed class AmazonGetUserDataResponse
    {
    }

    public sealed class AmazonException : Exception
    {
    }
}
