/*
 * Serializable holder for a product id, used by the purchase commands and the price text.
 */
using UnityEngine;
using System;

[Serializable]
public class ProductRef
{
    public string           Id;
}
