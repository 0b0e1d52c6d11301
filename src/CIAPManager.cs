/*
 * Declares three public purchase entry points for Google initialization, buying and setting an
 * address.
 */
using UnityEngine;
using System.Collections;

public class CIAPManager : MonoBehaviour
{
	public void InitializePurchasing_google(ArrayList wares, bool bReInit = false)
	{ 
    }		

	public void BuyProductID(string sid, int gold, float rmb)
	{ 
    }
		
	public void SetAddress(string szURL)
	{
	}
}
