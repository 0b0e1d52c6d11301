using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

//IAP2.0
#if UNITY_ANDROID
using IAPC.Android.Core;
#endif

public class CIAPCrossAndroid : MonoBehaviour
{
    public string googleProduct = "mutagious.gold.{0}";
    public string googleAppID = "YOUR_GOOGLE_APP_ID";
    public string googleApiKey = "YOUR_API_KEY";

    private int m_iConnectCount = 0;

#if UNITY_ANDROID
    private string googleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    string resultStr;

    bool m_PurchaseInProgress;

    static bool m_initOK = false;
    void Awake()
    {
        if (!m_initOK)
        {
            DontDestroyOnLoad(gameObject);

            IAPCross.Instance.IsDebugEnable = true;
            IAPCross.Instance.FakeResultInEditor = IAPCross.FakeResults.SUCCESS;

            IAPCross.Instance.OnConnectCompleteEvent += OnConnectComplete;
            IAPCross.Instance.OnInventoryLoadCompleteEvent += OnInventoryLoadComplete;
            IAPCross.Instance.OnPurchaseCompleteEvent += OnPurchaseComplete;
            IAPCross.Instance.OnConsumeCompleteEvent += OnConsumeComplete;
        }
        else
        {            
            Destroy(gameObject);
        }
    }
    void Start()
    {
        if (m_initOK)
            return;

        m_initOK = true;

        CSDK._iapCross = this;
        m_iConnectCount = 0;
    }
    void OnDestroy() 
    {		
    }

    public void InitPurchasing(ArrayList wares)
    {
        if (IAPCross.Instance.IsConnectInProgress)
            return;        

        // If we've already connected, don't do anything.
        if (IAPCross.Instance.IsConnected)
            return;
        
        ArrayList wareIds = new ArrayList();
        foreach (int gold in wares)
        {
            string sid = GetWareNumByGold(gold);
            wareIds.Add(sid);

            CPurchaseMng.Inst().SetProductID(sid, gold);
        }

        string[] wareString = (string[])wareIds.ToArray(typeof(string));		
        IAPCross.Instance.Connect(wareString, googleKey);
    }

    public void Buy(string sid, int gold)
    {
        if (m_PurchaseInProgress)
        {
            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("PurchaseFail_ExistingPurchasePending"), MsgBox._Mark._OK);
            Debug.Log("Buy m_PurchaseInProgress.");
            return;
        }

        if (!IAPCross.Instance.IsConnected || !IAPCross.Instance.IsInventoryLoaded)
        {
            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("rechargeIniting"), MsgBox._Mark._OK);            
            return;
        }

        string szWareName = GetWareNumByGold(gold);
        if (szWareName.Length == 0)
        {            
            return;
        }

        m_PurchaseInProgress = true;
        IAPCross.Instance.Purchase(szWareName, sid);
    }

    IEnumerator PurchaseToServer(string szURL, string productid, float rmb, string sid)
    {
        bool bOk = false;

		m_PurchaseInProgress = true;
        WWW getData = new WWW(szURL);
        yield return getData;

        if (!string.IsNullOrEmpty(getData.error) || !getData.isDone)
        {           
            Debug.Log("PurchaseToServer Error: " + getData.text);
        }
        else
        {
            bOk = true;
            if (getData.text == "SUCCESS" && GameGlobal.g_sdk != null)
            {
                IAPCross.Instance.Consume(productid);
            }
            else
            {
                Debug.Log("PurchaseToServer return Error: " + getData.text + "," + ( GameGlobal.g_sdk != null ));
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("rechargeBuyError"), MsgBox._Mark._OK);
            }
        }
        getData.Dispose();
        getData = null;

        if (!bOk)
        {
            yield return new WaitForSeconds(1.0f);

            //再次发送
            Debug.Log("PurchaseToServer 再次向服务器发送充值!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! " + szURL);
            StartCoroutine(PurchaseToServer(szURL, productid, rmb, sid));
        }
    }

    bool RechargeToServer(string productid, string token, string payload, string order)
    {
        if (productid.Length == 0 || token.Length == 0)
        {
            Debug.Log("RechargeToServer error!!!");
            return false;
        }

        CPurchaseData purData = CPurchaseMng.Inst().GetInfoByProductID(productid);
        if (purData == null)
        {
            Debug.Log("RechargeToServer CPurchaseInfo NULL!!");
            return false;
        }

        string szMoney = purData._rmb.ToString("f2");
        string szName = purData._wareName;

        string szURL = CPurchaseMng.Inst()._rechargeToServerURL;

        string szQuery = GetQuery_google(szMoney, szName, productid, token, false, order);
        if (szQuery.Length == 0)
        {
            Debug.Log("RechargeToServer GetQuery_google szQuery NULL!!");
            return false;
        }
        szURL += szQuery;

        Debug.Log("OnConsumeComplete url: " + szURL);

        //tongji
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.OnIAPPurchaseToServer(order, purData._rmb, productid, purData._gold);
        }

        //开始与服务器沟通
        StartCoroutine(PurchaseToServer(szURL, productid, purData._rmb, payload));

        return true;
    }

    void OnPurchaseComplete(IAPCrossResult result, IAPC.Android.Util.Purchase purchase)
    {       
        string productid = string.Empty;
        string token = string.Empty;
        string payload = string.Empty;
        string order = string.Empty;
        bool bIsRecharge = false;

        if (purchase != null)
        {
            GetInfoByOrjinal(purchase.OriginalJson, ref productid, ref token, ref payload);

            if (purchase.OrderId != null && purchase.OrderId.Length > 0)
            {
                order = purchase.OrderId;
            }
            else
            {
                order = token;
            }
        }

        if (productid.Length == 0 || token.Length == 0)
        {
            Debug.Log("OnPurchaseComplete productid token error!!!!!: " + productid + " , " + token);
        }

        if (result.IsSuccess)
        {
            bIsRecharge = RechargeToServer(productid, token, payload, order);
        }
        else
        {
            resultStr = "purchase failed : " + result.Message;                        
            if (result.Response == IAPCrossResult.BillingResponseResults.ITEM_ALREADY_OWNED)
            {
                bIsRecharge = RechargeToServer(productid, token, payload, order);
            }
            else
            {
                bIsRecharge = false;
            }

            Debug.Log("OnPurchaseComplete Error!!!: " + resultStr);
        }

        if (!bIsRecharge)
        {
            m_PurchaseInProgress = false;
        }
    }

    void OnConsumeComplete(IAPCrossResult result, IAPC.Android.Util.Purchase purchase)
    {
        if (result.IsSuccess)
        {
            resultStr = string.Format("Consume success. Sku:{0} Orjinal Json:{1} token:{2} order{3}", purchase.ProductId, purchase.OriginalJson, purchase.Token,purchase.OrderId);

            Debug.Log("OnConsumeComplete!: " + resultStr);

            m_PurchaseInProgress = false;                   
        }
        else
        {
            resultStr = "Consume failed : " + result.Message;

            Debug.Log("OnConsumeComplete failed!!!: " + resultStr);
        }
    }

    void OnInventoryLoadComplete(IAPCrossResult result, List<IAPC.Android.Util.Purchase> purchases, List<IAPC.Android.Util.SkuDetail> products)
    {
        if (result.IsSuccess)
        {
            resultStr = "Inventory load success.\nSku Details :";

            foreach (IAPC.Android.Util.SkuDetail sku in products)
            {
                resultStr += string.Format("\nSKU: {0} ItemType: {1} Price:{2} json:{3}", sku.ProductId, sku.ItemType, sku.Price, sku.OrginalJson);
            }

            resultStr += "\nPurchases :";
            foreach (IAPC.Android.Util.Purchase p in purchases)
            {
                if (p == null)
                    continue;

                resultStr += string.Format("\npurchases SKU: {0} ItemType: {1} Purchase Local Time:{2} token:{3}", p.ProductId, p.ItemType, p.PurchaseTimeByLocalDateTime, p.Token);
				
				Debug.Log("OnInventoryLoadComplete purchases !!: " + p.OriginalJson);

                string productid = string.Empty;
                string token = string.Empty;
                string payload = string.Empty;
                string order = string.Empty;

                GetInfoByOrjinal(p.OriginalJson, ref productid, ref token, ref payload);
                if (productid.Length == 0 || token.Length == 0)
                {
                    Debug.Log("OnInventoryLoadComplete purchases token error!!!!!: " + productid + " , " + token);
                }

                if (p.OrderId != null && p.OrderId.Length > 0)
                {
                    order = p.OrderId;
                }
                else
                {
                    order = token;
                }
				
				Debug.Log("OnInventoryLoadComplete purchases 补单: " + productid + " , " + token + " , " + payload);

                if (p.PurchaseState == IAPC.Android.Util.Purchase.PurchaseStates.PURCHASED)
                {
                    RechargeToServer(productid, token, payload, order);
                }
                else if (p.PurchaseState == IAPC.Android.Util.Purchase.PurchaseStates.CANCELED)
                {
                    CanceledToServer(productid, token, order);
                }
            }
        }
        else
        {
            resultStr = "Inventory load failed : " + result.Message;
            MsgBox.Inst().ShowMsgBox(resultStr, MsgBox._Mark._OK);
        }
    }

    void OnConnectComplete(IAPCrossResult result)
    {
        resultStr = result.IsSuccess ? "Connection Success" : string.Format("Connection failed : {0} ", result.Message);

        Debug.Log("OnConnectComplete: " + resultStr);

        if (result.IsSuccess)
        {
            IAPCross.Instance.LoadInventory();
            m_iConnectCount = 0;
        }
        else
        {
            ++m_iConnectCount;
            if (m_iConnectCount <= 3)
            {
                InitPurchasing(CPurchaseMng.Inst().GetGoldList());
            }
            else
            {
                string strMsg = string.Empty;
                if (result.Response == IAPCrossResult.BillingResponseResults.BILLING_UNAVAILABLE || result.Response == IAPCrossResult.BillingResponseResults.DEVELOPER_ERROR)
                {
                    strMsg = PingyingToChinese.GetTipsStr("Billingdisabled_google");
                }
                else
                {
                    strMsg = "Payment Initialization Error!";
                }

                if (CRecharge.Inst().IsVisible())
                {
                    MsgBox.Inst().ShowMsgBox(strMsg, MsgBox._Mark._OK, OnConnectCompleteExit);
                }
            }
        }
    }

    void OnConnectCompleteExit(MsgBox._Mark mark)
    {
        CRecharge.Inst().Close();
    }

    string GetWareNumByGold(float gold)
    {
        try
        {
            return string.Format(googleProduct, gold);
        }
        catch
        {
            Debug.Log("GetWareNumByGold error:  , " + gold);
        }

        return string.Empty;
    }

    string GetQuery_google(string money, string name, string productID, string szToken, bool bIsCanceled, string order)
    {       
        string account = string.Empty;
        if (GameGlobal.g_sdk != null)
		{
			account = GameGlobal.g_sdk.MyAccount;
		}

        if (money.Length == 0 || name.Length == 0 || productID.Length == 0 ||
            googleAppID.Length == 0 || googleApiKey.Length == 0 || account.Length == 0)
        {
            Debug.Log("GetQuery_google Error!!!!" +money+","+name+","+productID);
            return string.Empty;
        }

        name = name.Replace(" ", string.Empty);
        productID = productID.Replace(" ", string.Empty);

        string strRet = bIsCanceled ? "/cancel_google?" : "/pay_google?";
        strRet += string.Format("appid={0}&orderID={1}&productName={2}&productID={3}&money={4}&account={5}&token={6}&sign=", googleAppID, order, name, productID, money, account, szToken);

        //md5签名  md5(appId + orderID + productName + productID + money + account + apiKey)
        string md5Str = googleAppID + order + name + productID + money + account + googleApiKey;
        strRet += CPurchaseMng.Inst().Md5Sum(md5Str);
        return strRet;
    }

    void GetInfoByOrjinal(string orjinal, ref string productid, ref string token, ref string payload)
    {
        if (orjinal == null || orjinal.Length == 0)
        {
            return;
        }

        productid = string.Empty;
        token = string.Empty;
        payload = string.Empty;

        var dict = Facebook.MiniJSON.Json.Deserialize(orjinal) as IDictionary<string, object>;

        if (dict != null)
        {
            if (dict.ContainsKey("productId"))
            {
                productid = (string)dict["productId"];
            }
            if (dict.ContainsKey("purchaseToken"))
            {
                token = (string)dict["purchaseToken"];
            }
            if (dict.ContainsKey("developerPayload"))
            {
                payload = (string)dict["developerPayload"];
            }
        }
    }
    IEnumerator PurchaseCanceledToServer(string szURL, string productid, float rmb)
    {
        bool bOk = false;

		m_PurchaseInProgress = true;
        WWW getData = new WWW(szURL);
        yield return getData;

        if (!string.IsNullOrEmpty(getData.error) || !getData.isDone)
        {
            Debug.Log("PurchaseCanceledToServer Error!");
        }
        else
        {
            bOk = true;
            Debug.Log("PurchaseCanceledToServer OK: "+ productid);
        }
        getData.Dispose();
        getData = null;

        if (!bOk)
        {
            yield return new WaitForSeconds(1.5f);

            //再次发送
            Debug.Log("PurchaseCanceledToServer 再次向服务器发送取消订单!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! " + szURL);
            StartCoroutine(PurchaseCanceledToServer(szURL, productid, rmb));
        }
    }

    bool CanceledToServer(string productid, string token, string order)
    {
        if (productid.Length == 0 || token.Length == 0)
        {
            Debug.Log("CanceledToServer error!!!");
            return false;
        }

        CPurchaseData purData = CPurchaseMng.Inst().GetInfoByProductID(productid);
        if (purData == null)
        {
            Debug.Log("CanceledToServer CPurchaseInfo NULL!!");
            return false;
        }

        string szMoney = purData._rmb.ToString("f2");
        string szName = purData._wareName;

        string szURL = CPurchaseMng.Inst()._rechargeToServerURL;

        string szQuery = GetQuery_google(szMoney, szName, productid, token, true, order);
        if (szQuery.Length == 0)
        {
            Debug.Log("CanceledToServer GetQuery_google szQuery NULL!!");
            return false;
        }
        szURL += szQuery;

        Debug.Log("CanceledToServer url: " + szURL);        

        //开始与服务器沟通
        StartCoroutine(PurchaseCanceledToServer(szURL, productid, purData._rmb));

        return true;
    }
#endif
}
