/*
 * Registers the two consumable gem products with Unity IAP in Awake, keeps the store controller
 * once initialization reports success, and credits gems and saves when the store hands over a
 * purchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store's listener on the persistent object. Shop's gem buttons ask the store for a gem pack,
/// and the gems are added only once the store reports the purchase complete.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Instance;

    private IStoreController storeController;

    public string gems10 = "gems_10";
    public string gems30 = "gems_30";

    void Awake()
    {
        // Instance is overwritten by each IAPManager that wakes, so the last one wins.
        Instance = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(gems10, ProductType.Consumable);
        builder.AddProduct(gems30, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void Buy10Gems()
    {
        buyProduct(gems10);
    }

    public void Buy30Gems()
    {
        buyProduct(gems30);
    }

    void buyProduct(string productId)
    {
        // storeController stays null until OnInitialized runs, so a purchase asked for before
        // then, or after a failed initialization, only logs.
        if (storeController != null)
        {
            storeController.InitiatePurchase(productId);
        }
        else
        {
            Debug.Log("STORE NOT INITIALIZED");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("STORE INITIALIZATION FAILED: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // An unknown product id adds no gems but is still saved and reported Complete.
        if (args.purchasedProduct.definition.id == gems10)
        {
            playerStats.SPlayerGems += 10;
        }
        else if (args.purchasedProduct.definition.id == gems30)
        {
            playerStats.SPlayerGems += 30;
        }
        saveManager.instance.saveStats();
        // Complete tells the store the consumable was delivered, so it is not handed over again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("PURCHASE FAILED: " + failureReason);
    }
}
