/*
 * Script commands for in-app products. IsProductPurchased copies the current purchase state into a
 * player-prefs entry. PurchaseProduct starts a purchase and waits for its result before writing
 * that result to the entry. Both need the product and player-prefs systems registered before
 * Enter.
 */
using UnityEngine;
using ZalveTec.Systems;
using ZalveTec.uSCL;

namespace ZalveTec.uSCL
{
    [SCLCommandCategory( "Products" )]
    public class IsProductPurchased : SCLCommand, ZalveTec.Systems.CBComponent<ProductSystem>, ZalveTec.Systems.CBComponent<PlayerPrefsSystem>
    {
        public PlayerPrefsEntryRef      PlayerPrefEntry;
        public ProductRef               Product;   

        ProductSystem                   productSystem;
        PlayerPrefsSystem               playerPrefsSystem;
        bool							proceed;

        public void RegisterSystem( ProductSystem System )
        {
            productSystem = System;
        }

        public void RegisterSystem( PlayerPrefsSystem System )
        {
            playerPrefsSystem = System;
        }

        public override void Enter()
        {
            // Reads the state as the purchase manager knows it when the command enters; a later
            // restore does not update the entry.
            bool purchased  = productSystem.IsPurchased( Product.Id );
            playerPrefsSystem.SetValue( PlayerPrefEntry.name, new Utils.Value( purchased ) );
        }

        public override string StringDescription()
        {
            // The null checks keep the description usable while Product or the entry are still
            // unset.
            string prefs_str = "( empty )";
            if ( PlayerPrefEntry != null ) {
                prefs_str = "( " + PlayerPrefEntry.name + " )";
            }

            if ( Product == null ) {
                return "Is product '' purchased? " + prefs_str;
            } else {
                return "Is product '" + Product.Id + "' purchased? " + prefs_str;
            }
        }
    }

    [SCLCommandCategory( "Products" )]
    public class PurchaseProduct : SCLCommand, ZalveTec.Systems.CBComponent<ProductSystem>, ZalveTec.Systems.CBComponent<PlayerPrefsSystem>
    {
        public PlayerPrefsEntryRef      PlayerPrefEntry;
        public ProductRef               Product;

        ProductSystem                   productSystem;
        PlayerPrefsSystem               playerPrefsSystem;
        bool							proceed;

        public void RegisterSystem( ProductSystem System )
        {
            productSystem = System;
        }

        public void RegisterSystem( PlayerPrefsSystem System )
        {
            playerPrefsSystem = System;
        }

        public override bool IsDone()
        {
            return proceed;
        }

        public override void Enter()
        {
            // Without a billing connection the command finishes at once and leaves the entry
            // untouched.
            if ( productSystem.IsConnected() == false ) {
                Debug.LogWarning( "ProductSystem is not connected. Are InApp Products available on this platform? Skip..." );
                proceed = true;
                return;
            }

            if ( productSystem.IsPurchased( Product.Id ) == false ) {
                // The handler is subscribed before TryPurchase so that a result raised during the
                // call is still received.
                productSystem.OnProductPurchase += OnProductPurchase;
                productSystem.TryPurchase( Product.Id );
            } else {
                proceed = true;
                // An owned product is recorded as true without opening a purchase flow.
                playerPrefsSystem.SetBool( PlayerPrefEntry.name, true );
            }
        }

        private void OnProductPurchase( bool success, string productId )
        {
            // Results for other products are ignored and keep the command waiting.
            if ( Product.Id == productId ) {
                proceed = true;
                playerPrefsSystem.SetBool( PlayerPrefEntry.name, success );
            }
        }

        public override void Exit()
        {
            // Removing a handler that was never added, as on the skip and already-bought paths, is
            // harmless for a C# event.
            productSystem.OnProductPurchase -= OnProductPurchase;
        }

        public override string StringDescription()
        {
            if ( Product == null ) {
                return "Purchase product ''";
            } else {
                return "Purchase product '" + Product.Id + "'";
            }
        }
    }
}
