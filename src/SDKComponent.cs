/*
 * Base for buyers: SDKManager.BillItem calls BuySucceeded when the purchase is paid.
 */
using UnityEngine;

public abstract class SDKComponent : MonoBehaviour
{
	public abstract void BuySucceeded();
}
