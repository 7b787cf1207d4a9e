/*
 * Shows a product's localized price in the attached Text; the text is set once, when the product
 * system registers.
 */
using UnityEngine;
using UnityEngine.UI;
using ZalveTec.Systems;

namespace ZalveTec.UI
{
    [RequireComponent( typeof( Text ) )]
    public class LocalizedUIPriceText : MonoBehaviour, ZalveTec.Systems.CBComponent<ProductSystem>
    {
        public ProductRef               ProductRef;

        ProductSystem                   productSystem;

        new public void RegisterSystem( ProductSystem System )
        {
            productSystem = System;
            UpdateText();
        }

        private void UpdateText()
        {
            if( productSystem != null ) {
                Text text = gameObject.GetComponent<Text>();
                // ProductRef must be set, and its Id must be known to the product system.
                text.text = productSystem.GetLocalizedProductPrice( ProductRef.Id );
            }
        }
    }
}
