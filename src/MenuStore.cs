/*
 * Runs an in-game store that spends a saved smilies balance on content packs and themes, with
 * ownership and balance kept in PlayerPrefs. Start repaints price labels and sprites from the
 * saved flags, and Update redraws the balance every frame. Each public Unlock method checks its
 * flag, then the balance, then writes the flag, deducts the cost, updates its label and image,
 * shows a popup and logs an analytics event. ShowPopUp ends every purchase that shows a message,
 * and it also grants an achievement once all six themes and the Christmas pack are owned.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Analytics;

public class MenuStore : MonoBehaviour
{
    /// <summary>
    /// Static product identifier strings, reachable as MenuStore fields without an instance.
    /// </summary>
    public static string kProductIDConsumable1 = "popmaster_2000smiles";
    public static string kProductIDConsumable2 = "popmaster_5000smilies";
    public static string kProductIDConsumable3 = "popmaster_15000smilies";
    public static string kProductIDConsumable4 = "popmaster_25000smilies";


    /// <summary>
    /// Shows the saved TotalSmilies balance and is rewritten every frame by Update.
    /// </summary>
    public Text Score;
    public Text PopupMsg_txt;
    /// <summary>
    /// Sprite swapped onto the four pack images once a pack is owned; Unlocked_big is the Christmas
    /// counterpart.
    /// </summary>
    public Sprite UnLocked;
    public Sprite Unlocked_big;
    /// <summary>
    /// Price labels are set to "0" to mark an item owned, both in Start and right after a purchase.
    /// </summary>
    public Text GamePack1_Price;
    public Text GamePack2_Price;
    public Text GamePack3_Price;
    public Text GamePack4_Price;
    public Text Theme1_price;
    public Text Theme2_Price;
    public Text Theme3_Price;
    public Text Theme4_Price;
    public Text Theme5_Price;
    public Text Theme6_Price;
    public Text Theme7_Price;
    public Image Img_Stars;
    public Image Img_Flowers;
    public Image Img_Fruits;
    public Image Img_Animals;
    public Image Img_Christmas;

    /// <summary>
    /// Popup panel that ShowPopUp shows and ClosePopUp hides.
    /// </summary>
    public GameObject PopMessage;
    public GameObject ParentalGate;



    void OnEnable()
    {
    }

    /// <summary>
    /// Restores the store visuals from the saved flags. PlayerPrefs.GetInt returns 0 for a missing
    /// key, so an item never bought keeps its designed price and sprite, and only an exact 1 marks
    /// it owned.
    /// </summary>
    void Start()
    {
        if(PlayerPrefs.GetInt("Pack_Stars") == 1)
        {
            GamePack1_Price.text = "0";
            Img_Stars.sprite = UnLocked;
        }
        if(PlayerPrefs.GetInt("Pack_Flowers") == 1)
        {
            GamePack2_Price.text = "0";
            Img_Flowers.sprite = UnLocked;
        }
        if(PlayerPrefs.GetInt("Pack_Fruits") == 1)
        {
            GamePack3_Price.text = "0";
            Img_Fruits.sprite = UnLocked;
        }
        if(PlayerPrefs.GetInt("Pack_Animals") == 1)
        {
            GamePack4_Price.text = "0";
            Img_Animals.sprite = UnLocked;
        }


        // Themes have only a price label, so an owned theme changes no image.
        if(PlayerPrefs.GetInt("Theme_Sunset") == 1)
        {
            Theme1_price.text = "0";
        }
        if(PlayerPrefs.GetInt("Theme_MoonLight") == 1)
        {
            Theme2_Price.text = "0";
        }
        if(PlayerPrefs.GetInt("Theme_Desert") == 1)
        {
            Theme3_Price.text = "0";
        }
        if(PlayerPrefs.GetInt("Theme_Rainy") == 1)
        {
            Theme4_Price.text = "0";
        }
        if(PlayerPrefs.GetInt("Theme_Candy") == 1)
        {
            Theme5_Price.text = "0";
        }
        if(PlayerPrefs.GetInt("Theme_Halloween") == 1)
        {
            Theme6_Price.text = "0";
        }
        // Christmas is stored under a Pack_ key but shown in the seventh theme slot with the large
        // unlocked sprite.
        if(PlayerPrefs.GetInt("Pack_Christmas") == 1)
        {
            Theme7_Price.text = "0";
            Img_Christmas.sprite = Unlocked_big;
        }
    }  
    void Update()
    {
        // Reading PlayerPrefs every frame makes purchase deductions, and any later change to the
        // saved balance, appear without an explicit refresh.
        Score.text = PlayerPrefs.GetInt("TotalSmilies").ToString();

        
    }

    /// <summary>
    /// Used by every purchase attempt that shows a message, including the already-owned case.
    /// </summary>
    void ShowPopUp(string msg)
    {
        PopMessage.SetActive(true);
        PopupMsg_txt.text = msg;

        // Flags are written here only as 1, so a sum of 7 means all six themes and the Christmas
        // pack are owned. Purchases set their flag before calling this method, so buying the last
        // of the seven grants Achievement17 on that same call. The == 0 guard makes this a
        // one-time write.
        if(PlayerPrefs.GetInt("Achievement17") == 0 && PlayerPrefs.GetInt("Theme_Sunset") +PlayerPrefs.GetInt("Theme_MoonLight")+ PlayerPrefs.GetInt("Theme_Rainy")+ PlayerPrefs.GetInt("Theme_Desert")+ PlayerPrefs.GetInt("Theme_Candy")+ PlayerPrefs.GetInt("Theme_Halloween")+ PlayerPrefs.GetInt("Pack_Christmas") == 7)
        {
            PlayerPrefs.SetInt("Achievement17", 1);
        }
    }

    /// <summary>
    /// Hides the popup panel, which ShowPopUp never does itself.
    /// </summary>
    public void ClosePopUp()
    {
        PopMessage.SetActive(false);
    }

    /// <summary>
    /// The Stars pack costs 500 smilies. If the pack is already owned, only the already-unlocked
    /// popup shows. If the balance is short, the method returns with no change and no message. For
    /// example, a balance of 700 becomes 200 and the flag becomes 1.
    /// </summary>
    public void Unlock_StarsPack()
    {
        if(PlayerPrefs.GetInt("Pack_Stars") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 500)
            {
                // The flag is written before ShowPopUp so that the popup's Achievement17 check
                // sees this purchase.
                PlayerPrefs.SetInt("Pack_Stars", 1);
                // The deduction rereads the saved balance, and the earlier >= check keeps the
                // result at zero or above.
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 500);
                GamePack1_Price.text = "0";
                Img_Stars.sprite = UnLocked;
                ShowPopUp("Unlocked Stars Pack!"); 

                // Logs a Firebase Analytics event named after the item, once for each successful
                // unlock.
                FirebaseAnalytics.LogEvent("Unlocked Stars Pack");
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Same flow as the Stars pack, at 500 smilies.
    /// </summary>
    public void Unlock_FlowersPack()
    {
        if(PlayerPrefs.GetInt("Pack_Flowers") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 500)
            {
                PlayerPrefs.SetInt("Pack_Flowers", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 500);
                GamePack2_Price.text = "0";
                Img_Flowers.sprite = UnLocked;
                ShowPopUp("Unlocked Flowers Pack!");

                FirebaseAnalytics.LogEvent("Unlocked Flowers Pack");
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Costs 1000. A balance of 1200 leaves 200, while a balance of 999 leaves everything unchanged
    /// and shows no popup.
    /// </summary>
    public void Unlock_FruitsPack()
    {
        if(PlayerPrefs.GetInt("Pack_Fruits") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 1000)
            {
                PlayerPrefs.SetInt("Pack_Fruits", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 1000);
                GamePack3_Price.text = "0";
                Img_Fruits.sprite = UnLocked;
                ShowPopUp("Unlocked Fruits Pack!");  

                FirebaseAnalytics.LogEvent("Unlocked Fruits Pack");
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Same flow as Fruits, at 1000 smilies.
    /// </summary>
    public void Unlock_AnimalsPack()
    {
        if(PlayerPrefs.GetInt("Pack_Animals") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 1000)
            {
                PlayerPrefs.SetInt("Pack_Animals", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 1000);
                GamePack4_Price.text = "0";
                Img_Animals.sprite = UnLocked;
                ShowPopUp("Unlocked Animals Pack!"); 

                FirebaseAnalytics.LogEvent("Unlocked Animals Pack");
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Themes follow the pack flow at 1000 smilies and also grant Achievement7 on the first theme
    /// bought.
    /// </summary>
    public void Unlock_Theme_Sunset()
    {
        if(PlayerPrefs.GetInt("Theme_Sunset") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 1000)
            {
                PlayerPrefs.SetInt("Theme_Sunset", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 1000);
                Theme1_price.text = "0";
                ShowPopUp("Unlocked Theme Sunset!");  

                FirebaseAnalytics.LogEvent("Unlocked Theme Sunset");  


                    // This is set after ShowPopUp, so the popup's Achievement17 check does not
                    // depend on it. Any of the six themes sets it, but the Christmas pack does
                    // not.
                    if(PlayerPrefs.GetInt("Achievement7") == 0)
                    {
                        PlayerPrefs.SetInt("Achievement7", 1);
                    }
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Same 1000-smilie theme flow as Sunset, including Achievement7.
    /// </summary>
    public void Unlock_Theme_MoonLight()
    {
        if(PlayerPrefs.GetInt("Theme_MoonLight") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 1000)
            {
                PlayerPrefs.SetInt("Theme_MoonLight", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 1000);
                Theme2_Price.text = "0";
                ShowPopUp("Unlocked Theme MoonLight!"); 

                FirebaseAnalytics.LogEvent("Unlocked Theme MoonLight");   

                    if(PlayerPrefs.GetInt("Achievement7") == 0)
                    {
                        PlayerPrefs.SetInt("Achievement7", 1);
                    }

            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Same 1000-smilie theme flow as Sunset.
    /// </summary>
    public void Unlock_Theme_Desert()
    {
        if(PlayerPrefs.GetInt("Theme_Desert") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 1000)
            {
                PlayerPrefs.SetInt("Theme_Desert", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 1000);
                Theme3_Price.text = "0";
                ShowPopUp("Unlocked Theme Desert!"); 

                FirebaseAnalytics.LogEvent("Unlocked Theme Desert");   

                    if(PlayerPrefs.GetInt("Achievement7") == 0)
                    {
                        PlayerPrefs.SetInt("Achievement7", 1);
                    }
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Same 1000-smilie theme flow as Sunset.
    /// </summary>
    public void Unlock_Theme_Rainy()
    {
        if(PlayerPrefs.GetInt("Theme_Rainy") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 1000)
            {
                PlayerPrefs.SetInt("Theme_Rainy", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 1000);
                Theme4_Price.text = "0";
                ShowPopUp("Unlocked Theme Rainy!"); 

                FirebaseAnalytics.LogEvent("Unlocked Theme Rainy");   

                    if(PlayerPrefs.GetInt("Achievement7") == 0)
                    {
                        PlayerPrefs.SetInt("Achievement7", 1);
                    }
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Candy costs 1500 and is saved under Theme_Candy, the key that Start and the Achievement17
    /// sum read.
    /// </summary>
    public void Unlock_Theme_CandyWorld()
    {
        if(PlayerPrefs.GetInt("Theme_Candy") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 1500)
            {
                PlayerPrefs.SetInt("Theme_Candy", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 1500);
                Theme5_Price.text = "0";
                ShowPopUp("Unlocked Theme Candy!"); 

                FirebaseAnalytics.LogEvent("Unlocked Theme Candy");  

                    if(PlayerPrefs.GetInt("Achievement7") == 0)
                    {
                        PlayerPrefs.SetInt("Achievement7", 1);
                    }
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// Same flow as Candy, at 1500 smilies.
    /// </summary>
    public void Unlock_Theme_Halloween()
    {
        if(PlayerPrefs.GetInt("Theme_Halloween") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 1500)
            {
                PlayerPrefs.SetInt("Theme_Halloween", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 1500);
                Theme6_Price.text = "0";
                ShowPopUp("Unlocked Theme Halloween!"); 

                FirebaseAnalytics.LogEvent("Unlocked Theme Halloween");

                    if(PlayerPrefs.GetInt("Achievement7") == 0)
                    {
                        PlayerPrefs.SetInt("Achievement7", 1);
                    }
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }

    /// <summary>
    /// The priciest item at 3000 smilies. It counts toward Achievement17 but not Achievement7, and
    /// it swaps in the large unlocked sprite.
    /// </summary>
    public void Unlock_Christmas_Pack()
    {
        if(PlayerPrefs.GetInt("Pack_Christmas") == 0)
        {
            if(PlayerPrefs.GetInt("TotalSmilies") >= 3000)
            {
                PlayerPrefs.SetInt("Pack_Christmas", 1);
                PlayerPrefs.SetInt("TotalSmilies", PlayerPrefs.GetInt("TotalSmilies") - 3000);
                Theme7_Price.text = "0";
                Img_Christmas.sprite = Unlocked_big;
                ShowPopUp("Unlocked Christmas Pack!"); 

                FirebaseAnalytics.LogEvent("Unlocked Christmas Pack");
            }
        }
        else
        {
            ShowPopUp("Already Unlocked !"); 
        }
    }
}
