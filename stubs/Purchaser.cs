// Stand-in for in-app billing: every purchase answers unpaid, so nothing is ever unlocked by it.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public void BuyNonConsumable(string productId)
    {
        print("Purchase of " + productId + " failed: not paid");
    }
}
