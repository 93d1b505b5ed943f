using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    public GameObject colorPanel;

    /// <summary>
    /// Static, so the store connection outlives this component and scene reloads. Start initializes
    /// only while it is unset.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


    private static string kProductIDConsumable = "consumable";
    private static string kProductIDNonConsumable = "nonconsumable";
    private static string kProductIDSubscription = "subscription";


    /// <summary>
    /// Nine Google Play product ids. Shop selection n (1 to 9) buys productNames[n - 1]; example:
    /// selectionIndex 3 buys "bold".
    /// </summary>
    private static string[] productNames = new string[] { "retro", "sun", "bold", "candy", "beach", "aztec", "neondisco", "devil", "rainbowunicorn" };

    /// <summary>
    /// The general id and the store-specific id are the same string for every product.
    /// </summary>
    private static string productID0 = productNames[0];
    private static string productID1 = productNames[1];
    private static string productID2 = productNames[2];
    private static string productID3 = productNames[3];
    private static string productID4 = productNames[4];
    private static string productID5 = productNames[5];
    private static string productID6 = productNames[6];
    private static string productID7 = productNames[7];
    private static string productID8 = productNames[8];

    private static string product0 = productNames[0];
    private static string product1 = productNames[1];
    private static string product2 = productNames[2];
    private static string product3 = productNames[3];
    private static string product4 = productNames[4];
    private static string product5 = productNames[5];
    private static string product6 = productNames[6];
    private static string product7 = productNames[7];
    private static string product8 = productNames[8];

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(productID0, ProductType.NonConsumable, new IDs() {{product0, GooglePlay.Name }});
        builder.AddProduct(productID1, ProductType.NonConsumable, new IDs() { { product1, GooglePlay.Name} });
        builder.AddProduct(productID2, ProductType.NonConsumable, new IDs() { { product2, GooglePlay.Name } });
        builder.AddProduct(productID3, ProductType.NonConsumable, new IDs() { { product3, GooglePlay.Name } });
        builder.AddProduct(productID4, ProductType.NonConsumable, new IDs() { { product4, GooglePlay.Name } });
        builder.AddProduct(productID5, ProductType.NonConsumable, new IDs() { { product5, GooglePlay.Name } });
        builder.AddProduct(productID6, ProductType.NonConsumable, new IDs() { { product6, GooglePlay.Name } });
        builder.AddProduct(productID7, ProductType.NonConsumable, new IDs() { { product7, GooglePlay.Name } });
        builder.AddProduct(productID8, ProductType.NonConsumable, new IDs() { { product8, GooglePlay.Name } });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }

    public void BuyMyProducts()
    {
        // Needs selectionIndex of 1 or more. At 0 the index is -1 and throws here, outside
        // BuyProductID's try.
        BuyProductID(productNames[CharacterSelection.selectionIndex - 1]);

    }


    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        // Buy the subscription product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDSubscription);
    }


    void BuyProductID(string productId)
    {
        // Any failure is swallowed. An unknown or unavailable id, or an uninitialized store, gives
        // no purchase and no callback.
        try
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.

                    m_StoreController.InitiatePurchase(product);


                }
            }
        }
        catch (Exception)
        {
        }
    }



    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... stop restoring.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Previously purchased products 
            // are delivered through ProcessPurchase.
            apple.RestoreTransactions((result) => {
            });
        }
    }


    //  
    // --- IStoreListener
    //
    #region IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-sp ecific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Empty, so a failed init leaves both references null and all purchase calls are no-ops.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }


    /// <summary>
    /// Only the product matching the current shop selection is unlocked. Any other id is still
    /// acknowledged as Complete and is not delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {

        }

        else if (String.Equals(args.purchasedProduct.definition.id, productNames[CharacterSelection.selectionIndex - 1], 
            StringComparison.Ordinal))
        {
            // isUnlocked is indexed by selectionIndex itself, one above productNames. Example:
            // buying "retro" (productNames[0]) sets isUnlocked[1].
            CharacterSelection.isUnlocked[CharacterSelection.selectionIndex] = true;
            colorPanel.SetActive(false);
            GetComponent<AudioSource>().Play();

        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
    #endregion
}
