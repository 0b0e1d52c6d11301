/*
 * Keeps one lazily created store of purchase entries, each a price, ware name and gold amount,
 * plus a map from product id strings to gold. Lookups go from product id to gold through the map,
 * then to the first entry with that gold. It also holds the recharge server URL and an MD5 hex
 * helper.
 */
using System.Collections;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class CPurchaseData
{
    public float _rmb;
    public string _wareName;    
    public int _gold;

    public CPurchaseData(float rmb, string wareName, int gold)
    {
        _rmb = rmb;
        _wareName = wareName;
        _gold = gold;        
    }
}

public class CPurchaseMng
{
    ///////////////////////////////////////////////////////	实现单例
    private CPurchaseMng()
    {
        _purchaseList = new ArrayList();
        _goldList = new ArrayList();
        _productMap = new Hashtable();
    }

    private static CPurchaseMng self = null;
    public static CPurchaseMng Inst()
    {
        if (self == null)
        {
            self = new CPurchaseMng();
        }
        return self;
    }

    //////////////////////////////////////////////////////////    
    public string _rechargeToServerURL = string.Empty;
    private ArrayList _purchaseList;
    private ArrayList _goldList;
    private Hashtable _productMap;

    public void AddPurchase(float rmb, string wareName, int gold)
    {
        // A gold amount already listed is ignored, so the first price and name for it stay and the
        // gold list gains no duplicate; both lists keep insertion order.
        foreach (CPurchaseData data in _purchaseList)
        {
            if (data._gold == gold)
            {
                return;
            }
        }

        _purchaseList.Add(new CPurchaseData(rmb, wareName, gold));
        _goldList.Add(gold);
    }

    public ArrayList GetGoldList()
    {
        return _goldList;
    }

    public void SetProductID(string productid, int gold)
    {
        // Adds or overwrites, so a product id points at the latest gold given for it.
        if (_productMap.ContainsKey(productid))
        {
            _productMap[productid] = gold;
        }
        else
        {
            _productMap.Add(productid, gold);
        }
    }
    public CPurchaseData GetInfoByGold(int gold)
    {
        foreach (CPurchaseData data in _purchaseList)
        {
            if (data._gold == gold)
            {
                return data;
            }
        }

        return null;
    }

    public CPurchaseData GetInfoByProductID(string productid)
    {
        // Returns null when the product id is unknown or no entry has its gold.
        if (!_productMap.ContainsKey(productid))
        {
            return null;
        }

        return GetInfoByGold((int)_productMap[productid]);
    }

    public string Md5Sum(string input)
    {
        MD5 md5 = MD5.Create();
        byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
        StringBuilder sb = new StringBuilder();
        // Each hash byte becomes two hex digits, giving 32 lowercase characters for the 16-byte
        // MD5 hash.
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString().ToLower();
    }
}
