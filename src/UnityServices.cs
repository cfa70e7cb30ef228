using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// The platform services: Unity IAP for the store items and Social for sign-in, leaderboards and
/// achievements. Game adds it in Awake and calls Init from Start; the store's answers go to the
/// handlers Game gives it.
/// </summary>
public class UnityServices : MonoBehaviour, IStoreListener
{
    private static UnityServices instance;

    private IStoreController storeController;
    private IExtensionProvider storeExtensions;

    private Action<bool> onAuthenticated;
    private Action<PurchaseEventArgs> onPurchaseSucceeded;
    private Action<Product, PurchaseFailureReason> onPurchaseFailed;
    private Action<InitializationFailureReason> onStoreInitFailed;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Signs in and starts the store with every store item's bundle.
    /// </summary>
    public void Init(Action<bool> authCallback, Action<PurchaseEventArgs> purchaseSucceeded, Action<Product, PurchaseFailureReason> purchaseFailed, Action<InitializationFailureReason> storeInitFailed)
    {
        onAuthenticated = authCallback;
        onPurchaseSucceeded = purchaseSucceeded;
        onPurchaseFailed = purchaseFailed;
        onStoreInitFailed = storeInitFailed;

        // On Android, Play Games becomes the social platform, and a cloud save it reads replaces the
        // local one.
        if (GameDetails.isAndroid())
        {
            TinyGPS.Initialize();
            TinyGPS.OnLoadDataSuccess = SaveDataManager.LoadDataFromCloud;
        }
        Social.localUser.Authenticate(HandleAuthentication);

        // Permanent boosts are bought once; everything else can be bought again.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (StoreItemDef item in Game.StoreItemM.storeItemData.storeItemData)
        {
            builder.AddProduct(item.bundleName, item.type == StorePurchaseType.Permanents ? ProductType.NonConsumable : ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    void HandleAuthentication(bool success)
    {
        Debug.Log("[Services] Authenticated: " + success);
        onAuthenticated(success);
        if (success)
        {
            // The platform's own steps after sign-in (Game Center's banner, achievements).
            SocialManager.Init();
        }
        if (success && GameDetails.isAndroid())
        {
            TinyGPS.LoadFromCloud("PlayerData");
        }
    }

    #region Store
    public static bool CanPurchase()
    {
        return instance != null && instance.storeController != null && instance.storeExtensions != null;
    }

    public static bool HasProducts
    {
        get { return CanPurchase() && instance.storeController.products.all.Length > 0; }
    }

    /// <summary>
    /// The product of a bundle with its price in the store's currency; null when the store doesn't have it.
    /// </summary>
    public static GameProduct GetProduct(string bundleName)
    {
        Product product = instance.storeController.products.WithID(bundleName);
        if (product == null)
        {
            return null;
        }
        return new GameProduct(product.metadata.localizedPriceString);
    }

    /// <summary>
    /// Asks the store to buy a bundle; the answer comes later, to the purchase handlers.
    /// </summary>
    public static void BuyProduct(string bundleName)
    {
        Debug.Log("[Services] Buying " + bundleName);
        instance.storeController.InitiatePurchase(bundleName);
    }

    /// <summary>
    /// Asks the App Store for earlier purchases; each one restored comes back through ProcessPurchase.
    /// </summary>
    public static void RestoreProducts()
    {
        if (!CanPurchase())
        {
            Debug.Log("[Services] Can't restore purchases: the store isn't initialized");
            return;
        }
        instance.storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) =>
        {
            Debug.Log("[Services] Restore purchases finished: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("[Services] Store initialized");
        storeController = controller;
        storeExtensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("[Services] Store initialization failed: " + error);
        onStoreInitFailed(error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        onPurchaseSucceeded(e);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("[Services] Purchase of {0} failed: {1}", product.definition.id, failureReason));
        onPurchaseFailed(product, failureReason);
    }
    #endregion

    #region Social
    public static bool IsAuthenticated()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// Social opens the platform's leaderboards; it has no call for one board alone.
    /// </summary>
    public static void ShowLeaderboard(string leaderboardId)
    {
        Social.ShowLeaderboardUI();
    }

    public static string GetLeaderboardIdEndless()
    {
        return Game.Data.gameModes.gameModeData.First(mode => mode.gameType == E.GameModes.Endless).GetLeaderboardID();
    }

    /// <summary>
    /// Reports an achievement's progress in percent. The game shows its own popup when it rewards one,
    /// so it asks for no Game Center banner then.
    /// </summary>
    public static void SubmitAchievement(float progress, string achievementId, bool showBanner = true)
    {
        if (!IsAuthenticated())
        {
            return;
        }
        if (GameDetails.isIOS())
        {
            GameCenterPlatform.ShowDefaultAchievementCompletionBanner(showBanner);
        }
        Social.ReportProgress(achievementId, progress, (bool success) =>
        {
            Debug.Log(string.Format("[Services] Achievement {0} at {1}%: {2}", achievementId, progress, success));
        });
    }

    public static void SubmitScore(int score, string leaderboardId)
    {
        if (!IsAuthenticated())
        {
            return;
        }
        Social.ReportScore(score, leaderboardId, (bool success) =>
        {
            Debug.Log(string.Format("[Services] Score {0} on {1}: {2}", score, leaderboardId, success));
        });
    }
    #endregion
}
