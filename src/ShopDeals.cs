/*
 * Picks two daily shop deals, stores them in PlayerPrefs keyed by day of month, and shows only
 * those two item objects. Enabling the component hides both out-of-stock markers, schedules
 * Display shortly after, and syncs save data with the server. Display rerolls the deals when the
 * stored day differs, hides the items listed in the comma-separated PurchasedIndices string, and
 * turns on the out-of-stock markers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ShopDeals : MonoBehaviour
{
    public static ShopDeals instance;
    public List<GameObject> shopItems;
    public GameObject outOfStock1, outOfStock2;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        ShowItems();
        UserDataStruct userData;
        userData = SaveLoadHandler.instance.data.ToServer();
        // The sync callback does nothing with its result.
        StartCoroutine(UserCom.Sync(userData, OnCompletion));
    }

    void OnCompletion(bool err, string data, long responseCode)
    {
        
    }

    public void ShowItems()
    {
        outOfStock1.SetActive(false);
        outOfStock2.SetActive(false);

        // Display is invoked by name after 0.1 seconds, so renaming it breaks this call.
        Invoke("Display",0.1f);
    }

    public void Display()
    {
        int day = DateTime.Now.Day;
        int index1 = 0;
        int index2 = 1;

        if (PlayerPrefs.HasKey("ShopDay"))
        {
            int savedDay = PlayerPrefs.GetInt("ShopDay");

            if (day != savedDay) //Now update since That's a new day.
            {
                PlayerPrefs.SetInt("ShopDay", day);
                // A new day clears the purchase list, so no deal starts hidden.
                PlayerPrefs.SetString("PurchasedIndices", string.Empty);
                int count = PlayerPrefs.GetInt("PurchaseCount");

                // With two or fewer purchases, deal one is item 0 and deal two is an item from 1
                // to 6, because Range excludes its int maximum: Range(1, 7) never yields 7.
                if (count <= 2)
                {
                    index1 = 0;
                    index2 = UnityEngine.Random.Range(1, 7);

                    PlayerPrefs.SetInt("ShopDeal1", index1);
                    PlayerPrefs.SetInt("ShopDeal2", index2);
                }
                else //Get two random Items
                {
                    index1 = UnityEngine.Random.Range(0, shopItems.Count);
                    // Rerolls until the two deals differ, so shopItems needs at least two items
                    // for this loop to finish.
                    while(true)
                    {
                        index2 = UnityEngine.Random.Range(0, shopItems.Count);

                        if (index2 != index1)
                            break;
                    }

                    PlayerPrefs.SetInt("ShopDeal1", index1);
                    PlayerPrefs.SetInt("ShopDeal2", index2);
                }
            }
            else
            {
            }
        }
        else
        {
            // On the first run, this stores today and the default deals 0 and 1.
            PlayerPrefs.SetInt("ShopDay", day);
            PlayerPrefs.SetInt("ShopDeal1", index1);
            PlayerPrefs.SetInt("ShopDeal2", index2);
        }

        index1 = PlayerPrefs.GetInt("ShopDeal1");
        index2 = PlayerPrefs.GetInt("ShopDeal2");

        for(int i = 0; i < shopItems.Count; i++)
        {
            shopItems[i].SetActive((i == index1 || i == index2));
        }

        //Check if there are purchased items and disable the furthermore 
        string indices = PlayerPrefs.GetString("PurchasedIndices", string.Empty);

        if(indices.Length == 0)
        {
            //Nothing is purchased right now, so exit function.
            return;
        }

        string[] indexed = indices.Split(new[] { ',' });
        int[] values = new int[indexed.Length];
        for (int i = 0; i < indexed.Length; i++)
        {
            values[i] = int.Parse(indexed[i]);
        }

        for (int i = 0; i < values.Length; i++)
        {
            shopItems[values[i]].SetActive(false);
        }

        // A single purchase shows only the first marker, and two or more show both.
        if(indexed.Length == 1)
        {
            outOfStock1.SetActive(true);
            return;
        }

        outOfStock1.SetActive(true);
        outOfStock2.SetActive(true);
    }

}
