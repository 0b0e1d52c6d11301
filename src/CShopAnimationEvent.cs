/*
 * Relays Commodity_UpEnd and Commodity_DownEnd, both parameterless, to the same-named
 * CShopWeaponClothes singleton methods.
 */
using UnityEngine;

public class CShopAnimationEvent : MonoBehaviour {


    public void Commodity_UpEnd()
    {
        CShopWeaponClothes.Inst().Commodity_UpEnd();
    }

    public void Commodity_DownEnd()
    {
        CShopWeaponClothes.Inst().Commodity_DownEnd();
    }

}
