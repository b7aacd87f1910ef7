/*
 * Registers a fixed catalog of consumable in-app products with Unity IAP and turns a bought
 * Product into in-game rewards. Start adds every product ID to a ConfigurationBuilder, each mapped
 * to the identical Google Play ID. MakePurchase switches on the product's ID and calls
 * CompletePurchase with gem and gold amounts. For combo and deal packs it also passes a shop index
 * and bumps the PurchaseCount PlayerPrefs counter. CompletePurchase shows the reward and credits
 * Currency. While the ShopDeals screen is active, it also appends the index to a comma-separated
 * PurchasedIndices string and asks ShopDeals to redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class Shop : MonoBehaviour {
	private static Dictionary<string, int> ei;

	void Start() {
		// The ID strings added below must match the case labels in MakePurchase exactly, since a
		// product whose ID has no case grants nothing.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
        // Each entry is Consumable, so the store lets it be bought again after it is granted. The
        // IDs table uses the same string as the Google Play product ID, so the store-side product
        // must carry that exact ID.
        builder.AddProduct("kingdomwars.0.99.goldscreenpack", ProductType.Consumable, new IDs { {"kingdomwars.0.99.goldscreenpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.4.99.goldscreenpack", ProductType.Consumable, new IDs { {"kingdomwars.4.99.goldscreenpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.9.99.goldscreenpack", ProductType.Consumable, new IDs { {"kingdomwars.9.99.goldscreenpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.0.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.0.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.0.99.goldgem.combopack2", ProductType.Consumable, new IDs { {"kingdomwars.0.99.goldgem.combopack2", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.1.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.1.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.1.99.goldgem.combopack2", ProductType.Consumable, new IDs { {"kingdomwars.1.99.goldgem.combopack2", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.2.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.2.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.3.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.3.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.4.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.4.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.5.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.5.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.6.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.6.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.7.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.7.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.8.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.8.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.9.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.9.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.19.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.19.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.49.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.49.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.99.99.goldgem.combopack1", ProductType.Consumable, new IDs { {"kingdomwars.99.99.goldgem.combopack1", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.19.99.gemscreenpack", ProductType.Consumable, new IDs { {"kingdomwars.19.99.gemscreenpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.4.99.gemscreenpack", ProductType.Consumable, new IDs { {"kingdomwars.4.99.gemscreenpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.0.99.gemscreenpack", ProductType.Consumable, new IDs { {"kingdomwars.0.99.gemscreenpack", GooglePlay.Name} });
		builder.AddProduct("kingdomwars.0.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.0.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.1.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.1.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.2.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.2.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.3.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.3.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.4.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.4.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.5.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.5.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.6.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.6.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.7.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.7.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.8.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.8.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.9.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.9.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.19.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.19.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.49.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.49.99.gemdealpack", GooglePlay.Name} });
        builder.AddProduct("kingdomwars.99.99.gemdealpack", ProductType.Consumable, new IDs { {"kingdomwars.99.99.gemdealpack", GooglePlay.Name} });
    }

    /// <summary>
    /// A null product is ignored, and an ID that matches no case falls through the switch with no
    /// reward, no counter change and no recorded index. A new product needs both an AddProduct line
    /// in Start and a case here.
    /// </summary>
    public void MakePurchase(Product p) {
        if (p != null) {
            switch(p.definition.id) {
                // Gold screen packs give no gems and rely on the default shopIndex of -1, so
                // CompletePurchase skips the deal bookkeeping and PurchaseCount stays unchanged;
                // this one credits 1000 gold.
                case "kingdomwars.0.99.goldscreenpack":
                    CompletePurchase(0, 1000);
                    break;
                case "kingdomwars.4.99.goldscreenpack":
                    CompletePurchase(0, 6000);
                    break;
                case "kingdomwars.9.99.goldscreenpack":
                    CompletePurchase(0, 14000);
                    break;
                // Combo packs pass gems, gold and a fixed shop index: here 100 gems, 2000 gold and
                // index 0. Across the combo and gem deal cases, each index from 0 to 27 is used
                // exactly once, so an index identifies one pack in PurchasedIndices.
                case "kingdomwars.0.99.goldgem.combopack1":
                    CompletePurchase(100, 2000, 0);
					// PlayerPrefs.GetInt returns 0 for a missing key, so the first counted
					// purchase stores 1. The counter rises whatever the ShopDeals state, even when
					// CompletePurchase records no index.
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.0.99.goldgem.combopack2":
                    // This pack favors gems over the first 0.99 combo: 225 gems and 1000 gold
                    // against 100 and 2000, at index 1.
                    CompletePurchase(225, 1000, 1);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.1.99.goldgem.combopack1":
                    CompletePurchase(180, 4200, 2);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.1.99.goldgem.combopack2":
                    CompletePurchase(400, 2000, 3);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.2.99.goldgem.combopack1":
                    // Indices jump from 3 to 6 here because 4 and 5 belong to the first two gem
                    // deal packs further down.
                    CompletePurchase(240, 5700, 6);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.3.99.goldgem.combopack1":
                    CompletePurchase(700, 3000, 7);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.4.99.goldgem.combopack1":
                    CompletePurchase(450, 6800, 8);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.5.99.goldgem.combopack1":
                    CompletePurchase(750, 5000, 9);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.6.99.goldgem.combopack1":
                    CompletePurchase(540, 8100, 10);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.7.99.goldgem.combopack1":
                    CompletePurchase(870, 5800, 11);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.8.99.goldgem.combopack1":
                    CompletePurchase(620, 9300, 12);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.9.99.goldgem.combopack1":
                    CompletePurchase(100, 6600, 13);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.19.99.goldgem.combopack1":
                    CompletePurchase(1600, 16000, 14);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.49.99.goldgem.combopack1":
                    CompletePurchase(4600, 30000, 15);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                case "kingdomwars.99.99.goldgem.combopack1":
                    CompletePurchase(10000, 50000, 16);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
                    break;
                // Gem screen packs credit gems only: 100, 600 and 2500 for the three IDs. Like the
                // gold screen packs, they use the default index of -1 and leave PurchaseCount
                // alone.
                case "kingdomwars.0.99.gemscreenpack":
                    CompletePurchase(100, 0);
                    break;
                case "kingdomwars.4.99.gemscreenpack":
                    CompletePurchase(600, 0);
                    break;
                case "kingdomwars.19.99.gemscreenpack":
                    CompletePurchase(2500, 0);
                    break;
				// Gem deal packs credit gems with 0 gold and also increment PurchaseCount. Their
				// indices are 4 and 5, then 17 through 27, continuing after the last combo index
				// of 16.
				case "kingdomwars.0.99.gemdealpack":
		            CompletePurchase(240, 0, 4);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.1.99.gemdealpack":
		            CompletePurchase(450, 0, 5);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.2.99.gemdealpack":
		            CompletePurchase(630, 0, 17);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.3.99.gemdealpack":
		            CompletePurchase(800, 0, 18);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.4.99.gemdealpack":
		            CompletePurchase(960, 0, 19);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.5.99.gemdealpack":
		            CompletePurchase(1100, 0, 20);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.6.99.gemdealpack":
		            CompletePurchase(1250, 0, 21);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.7.99.gemdealpack":
		            CompletePurchase(1370, 0, 22);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.8.99.gemdealpack":
		            CompletePurchase(1500, 0, 23);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.9.99.gemdealpack":
		            CompletePurchase(1600, 0, 24);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.19.99.gemdealpack":
		            CompletePurchase(3000, 0, 25);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.49.99.gemdealpack":
		            CompletePurchase(7100, 0, 26);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
		        case "kingdomwars.99.99.gemdealpack":
					CompletePurchase(13500, 0, 27);
					PlayerPrefs.SetInt("PurchaseCount", PlayerPrefs.GetInt("PurchaseCount") + 1);
		            break;
            }
        }
    }

    /// <summary>
    /// Shows the reward dialog first, then credits gold and gems through Currency, so the dialog
    /// and both balances use the same two amounts. A negative shopIndex marks a pack the deals
    /// screen does not track. A tracked pack bought while ShopDeals is missing or inactive is
    /// credited but its index is not recorded.
    /// </summary>
    void CompletePurchase(int gems, int gold, int shopIndex = -1) {
		RewardDialog.instance.Display(gems, gold);
		Currency.instance.ChangeGold(gold);
		Currency.instance.ChangeGems(gems);
		// The null test comes first so the activeSelf read never touches a missing instance.
		// activeSelf reflects only this object's own flag, not whether its parents are active.
		if (ShopDeals.instance != null && ShopDeals.instance.gameObject.activeSelf && shopIndex >= 0) {
			var indices = PlayerPrefs.GetString("PurchasedIndices");
			// PlayerPrefs.GetString returns an empty string when the key is unset, so the first
			// recorded index is written with no separator. For example, buying index 4 stores "4",
			// then buying index 17 stores "4,17". A repeated index is appended again.
			if (indices.Length > 0) {
				indices += "," + shopIndex;
			} else {
				indices += shopIndex;
			}
			// The string is stored before ShowItems is called, so the redraw runs after the new
			// index is in PlayerPrefs.
			PlayerPrefs.SetString("PurchasedIndices", indices);
			ShopDeals.instance.ShowItems();
		}	
    }
}
