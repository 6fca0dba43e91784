// Stand-in for the store billing plugins (Google Play and App Store back ends): products are listed
// and not owned, a purchase is never paid, a restore finds nothing; only tests can mark one owned.
// OwnedForTest is a static readonly field: the start's call/set commands reach non-public methods
// and fields, but cannot write a static readonly field nor call into a set.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public class PurchaserBase<T> : MonoSingleton<T> where T : PurchaserBase<T>
{
    public PurChaserIniState InitState = PurChaserIniState.NoInit;
    private readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
    internal static readonly HashSet<string> OwnedForTest = new HashSet<string>();

    public void IniSdk(string[] inApps, string[] subs, string[] noAds, Action callback)
    {
        InitState = PurChaserIniState.Initializing;
        products.Clear();
        AddProducts(inApps, ProductType.inapp);
        AddProducts(subs, ProductType.subs);
        InitState = PurChaserIniState.IniSucceed;
        Debug.Log(typeof(T).Name + ": products " + string.Join(", ", products.Keys));
        if (callback != null)
        {
            callback();
        }
    }

    public Product GetProductsByID(string storeid)
    {
        Product product;
        if (products.TryGetValue(storeid, out product))
        {
            product.ishas = OwnedForTest.Contains(storeid);
        }
        return product;
    }

    // The player is never charged, so every purchase fails.
    protected void Buy(string storeid)
    {
        Debug.Log(typeof(T).Name + ": purchase of " + storeid + " not paid");
        MonoSingleton<PurchaserManager>.Instance.OnPurchaseFail();
    }

    private void AddProducts(string[] ids, ProductType type)
    {
        foreach (string id in ids)
        {
            products[id] = new Product() { skuid = id, productName = id, productType = type, price = string.Empty };
        }
    }
}

public class Purchaser_Google : PurchaserBase<Purchaser_Google>
{
    public void BuyInApp(string storeid, Action<Product> callBack)
    {
        Buy(storeid);
    }

    public void BuySubs(string storeid, Action<Product> callBack)
    {
        Buy(storeid);
    }

    public void QueryInventoryInApp()
    {
        Debug.Log("Purchaser_Google: QueryInventoryInApp");
    }

    public void QueryInventorySubs()
    {
        Debug.Log("Purchaser_Google: QueryInventorySubs");
    }
}

public class Purchaser_iOS : PurchaserBase<Purchaser_iOS>
{
    public void BuyProcuctById(string storeid, Action<Product> callBack)
    {
        Buy(storeid);
    }

    public void RequstProductInfo(string storeid)
    {
        Debug.Log("Purchaser_iOS: RequstProductInfo " + storeid);
    }

    public void Restore()
    {
        Debug.Log("Purchaser_iOS: Restore found nothing");
    }
}
