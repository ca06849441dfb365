/*
 * Starts an SDK purchase for a product id and, on reported success, hands the stored item data to
 * the callback.
 */
using System;
using UnityEngine;

public class DustbinUNlock : SDKComponent
{
    public Action<GameDataEditor.GDEItemData> callBack;
    public GameDataEditor.GDEItemData itemData;
    public string purcharKey = string.Empty;
    public void Purchar(string id)
    {
        purcharKey = id;
        SDKManager.Instance().BillItem(this, purcharKey);
    }
    public override void BuySucceeded()
    {
        // callBack must be assigned before the purchase succeeds, because it is invoked without a
        // null check.
        callBack(itemData);
    }
}
