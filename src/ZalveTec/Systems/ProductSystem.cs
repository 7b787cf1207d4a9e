/*
 * Wraps the in-app purchase manager singleton. InitSystem hooks the manager's billing-connection
 * and purchase-finished events and starts it. A successful connection restores earlier purchases
 * and raises OnConnectionEstablished, and each finished purchase flow is passed on as
 * OnProductPurchase with its success and product id. The query methods forward to the manager and
 * need InitSystem to have run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZalveTec.Systems
{
    public class ProductSystem : CBSystem
    {
        public delegate void            ConnectionEstablished();
        public delegate void            ProductPurchased( bool success, string productId );

        public event ConnectionEstablished OnConnectionEstablished;
        public event ProductPurchased   OnProductPurchase;

        UM_InAppPurchaseManager         purchaseManager;

        public List<UM_InAppProduct> AvailableProducts {
            get {
                // Reads the singleton directly, not the cached purchaseManager field.
                return SA_Singleton<UM_InAppPurchaseManager>.instance.InAppProducts;
            }
        }

        public override void InitSystem( SystemManager main )
        {
            base.InitSystem( main );
            // The handlers are attached before Init so they are in place once the connection
            // starts.
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinished;
            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinished;
            purchaseManager = SA_Singleton<UM_InAppPurchaseManager>.instance;
            purchaseManager.Init();
        }

        public bool IsConnected()
        {
            // This is true once the manager reports it is inited, which is what PurchaseProduct
            // checks before buying.
            return purchaseManager.IsInited;
        }

        public void TryPurchase( string productId )
        {
            purchaseManager.Purchase( productId );
        }

        public bool IsPurchased( string productId )
        {
            return purchaseManager.IsProductPurchased( productId );
        }

        public string GetLocalizedProductPrice( string productId )
        {
            return purchaseManager.GetProductById( productId ).LocalizedPrice;
        }

        private void OnBillingConnectFinished( UM_BillingConnectionResult result )
        {
            Debug.Log( "BillingConnectFinished: " + result.isSuccess );
            // A failed connection is only logged, and OnConnectionEstablished is not raised.
            if ( result.isSuccess ) {
                // Everytime we startup, we sync the purchases with the server
                // The server will resend the purchases. This way the state is
                // synced restored locally
                purchaseManager.RestorePurchases();

                if( OnConnectionEstablished != null ) {
                    OnConnectionEstablished();
                }
            }
        }

        private void OnPurchaseFlowFinished( UM_PurchaseResult result )
        {
            Debug.Log( "PurchaseFlowFinished: " + result.isSuccess );
            if ( OnProductPurchase != null ) {
                // Every subscriber gets every result, so listeners such as PurchaseProduct compare
                // the product id themselves.
                OnProductPurchase( result.isSuccess, result.product.id );
            }
        }
    }
}
