/*
 * Runs the shop screen from PlayerPrefs: money, upgrade levels, rocket count, skin ownership and
 * mission unlocks are read and written under string keys. Every purchase goes through CheckBuy,
 * which deducts the price from "money" only when it is affordable. Each buy or upgrade handler
 * ends with UpdateMarket, which refreshes the money text, the StepBar widgets, mission locks and
 * the skin page from those keys. Per-skin stats are keyed by the "value_selectedSkin" index, so
 * SkinChangePage, which writes that index, changes which keys the stat and rocket-limit code
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;

#region Inspector
public partial class MarketController : MonoBehaviour
{
    /// <summary>
    /// Index into pages and bookmarks of the shown page. ChangePage hides this one before
    /// switching, so it must already be a valid index on the first call.
    /// </summary>
    public int pageCurrent;
    [Header("Stats")]
    [Header("References")]
    public Text moneyCurrent;
    public GameObject[] bookmarks;
    public GameObject[] pages;
    [Header("References/Stats")]
    public StepBar[] bars;
    [Header("References/Wapons")]
    public StepBar minigun;
    public StepBar rockets;
    public Text rocketNum;
    public Button rocketBuyButton;
    [Header("References/Skins")]
    public int currentSkinPage;
    public GameObject skinLock;
    public Image skinPreview;
    public Text skinPrice;
    public Text skinStats;
    public Sprite[] skinsSprites;
    [Header("References/Missions")]
    public GameObject[] missions;
}
#endregion

#region OnEnable
public partial class MarketController : MonoBehaviour
{
    private void OnEnable()
    {
        UpdateMarket();
        ChangePage(0);
    }
}
#endregion
#region UpdateMarket
public partial class MarketController : MonoBehaviour
{
    public void UpdateMarket()
    {
        // update money count
        moneyCurrent.text = PlayerPrefs.GetInt("money", 0).ToString();

        // update player stat bars
        for (int i = 0; i < bars.Length; i++)
            bars[i].UpdateValue();

        minigun.UpdateValue();
        rockets.UpdateValue();
        rocketNum.text = PlayerPrefs.GetInt("value_rockets", 0).ToString();
        // Buying stays enabled while the count is below 5 plus the selected skin's rocketAmmo
        // level; e.g. ammo level 2 allows buying until 7 rockets are held.
        rocketBuyButton.interactable = PlayerPrefs.GetInt("value_rockets", 0) <
                                       5 + PlayerPrefs.GetInt("value_rocketAmmo_" + PlayerPrefs.GetInt("value_selectedSkin", 0), 0);

        // update missions
        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].GetComponent<StepBar>().UpdateValue();
            missions[i].GetComponent<MissionItem>().UpdateLock();
        }

        // skins
        SkinChangePage(0);
    }
}
#endregion

#region UpgradeWeapon
public partial class MarketController : MonoBehaviour
{
    /// <summary>
    /// The price key includes the current level, so going from level n costs
    /// "price_&lt;weapon&gt;_&lt;n&gt;", or 10000 when unset. On success the level rises by one and
    /// the ad counter and analytics are told. The refresh runs whether or not the purchase went
    /// through.
    /// </summary>
    public void UpgradeWeapon(string weapon)
    {
        int n = PlayerPrefs.GetInt("value_" + weapon, 0);
        if (CheckBuy(PlayerPrefs.GetInt("price_" + weapon + "_" + n, 10000)))
        {
            n++;
            PlayerPrefs.SetInt("value_" + weapon, n);
            AdsCounter.Instance.ADSCounter("buy");
            LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade", weapon + "_" + n);
        }

        UpdateMarket();

    }

    /// <summary>
    /// The five-plus-ammo limit is applied only through rocketBuyButton's interactable state set in
    /// UpdateMarket. Unlike upgrades, this purchase does not count toward the "buy" ad interval.
    /// </summary>
    public void BuyRocket()
    {
        int n = PlayerPrefs.GetInt("value_rockets", 0);
        if (CheckBuy(PlayerPrefs.GetInt("price_oneRocket", 10000)))
        {
            n++;
            PlayerPrefs.SetInt("value_rockets", n);
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", "rocket");

        }

        UpdateMarket();
    }
}
#endregion

#region UpdateStats
public partial class MarketController : MonoBehaviour
{
    /// <summary>
    /// The level key is suffixed with the selected skin index, so each skin keeps its own stat
    /// levels. The price key uses only stat and level, so prices are shared across skins.
    /// </summary>
    public void UpgradeStats(string stat)
    {
        int n = PlayerPrefs.GetInt("value_" + stat + "_" + PlayerPrefs.GetInt("value_selectedSkin", 0), 0);
        if (CheckBuy(PlayerPrefs.GetInt("price_" + stat + "_" + n, 10000)))
        {
            n++;
            PlayerPrefs.SetInt("value_" + stat + "_" + PlayerPrefs.GetInt("value_selectedSkin", 0), n);
            AdsCounter.Instance.ADSCounter("buy");
            LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade", stat + "_" + n);
        }
        UpdateMarket();
    }
}
#endregion

#region ChangePage
public partial class MarketController : MonoBehaviour
{
    /// <summary>
    /// pages and bookmarks are indexed alike. The old tab's bookmark goes back to scale 1 and the
    /// new one grows to 1.2 to mark it.
    /// </summary>
    public void ChangePage(int page)
    {
        pages[pageCurrent].SetActive(false);
        bookmarks[pageCurrent].transform.localScale = Vector3.one;

        pageCurrent = page;

        pages[pageCurrent].SetActive(true);
        bookmarks[pageCurrent].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }
}
#endregion

#region Mission
public partial class MarketController : MonoBehaviour
{
    /// <summary>
    /// A mission whose "value_&lt;type&gt;" key is 0 is locked: a press tries to buy it (default
    /// price 1000) and sets the key to 1. Later presses start it, with the bar's currentValue as
    /// difficulty.
    /// </summary>
    public void StartMissionWith(StepBar missionBar)
    {

        if (PlayerPrefs.GetInt("value_" + missionBar.type, 0) == 0)
        {
            if (CheckBuy(PlayerPrefs.GetInt("price_" + missionBar.type, 1000)))
            {
                PlayerPrefs.SetInt("value_" + missionBar.type, 1);
            }
        }
        else // start mission
        {

            print("START MISSION " + missionBar.type + " " + missionBar.currentValue);

            //открыть миссию 
            MissionManager.QuestType quest = (MissionManager.QuestType)System.Enum.Parse(typeof(MissionManager.QuestType), missionBar.type, true);
            PlayerPrefs.SetInt("missionQuest", (int)quest);



            MissionManager.MissionType missionType = MissionManager.MissionType.Attack;
            // Training gets Follow; Survive gets Defense; every other quest keeps the Attack
            // default.
            if (quest == MissionManager.QuestType.Training)
                missionType = MissionManager.MissionType.Follow;
            else if (quest == MissionManager.QuestType.KillAll)
                missionType = MissionManager.MissionType.Attack;
            else if (quest == MissionManager.QuestType.KillObject)
                missionType = MissionManager.MissionType.Attack;
            else if (quest == MissionManager.QuestType.KillBoss)
                missionType = MissionManager.MissionType.Attack;
            else if (quest == MissionManager.QuestType.Survive)
                missionType = MissionManager.MissionType.Defense;

            PlayerPrefs.SetInt("missionType", (int)missionType);
            // Difficulty is the bar's currentValue, which is the stored level for this mission
            // type.
            PlayerPrefs.SetInt("missionDifficult", missionBar.currentValue);
            GameController.Instance.StartGame();
            GameController.Instance.missionManager.LoadMission();
            LANRIDORFlurry.Instance.pSetEventStr("Close Shop");
            LANRIDORFlurry.Instance.pSetEventKeyVal("Start " + quest.ToString(), missionBar.currentValue.ToString());

        }

        UpdateMarket();
    }
}
#endregion

#region Skins
public partial class MarketController
{
    /// <summary>
    /// Moves the page by value and wraps it into 0..n-1, where n comes from "value_skins" (default
    /// 1); e.g. with n = 4, page 0 and value -1 gives (-1 + 4) % 4 = 3. Passing 0 just redraws the
    /// current page. Showing an owned skin also selects it, so the selected skin follows the last
    /// owned page shown.
    /// </summary>
    public void SkinChangePage(int value)
    {
        int n = PlayerPrefs.GetInt("value_skins", 1);
        currentSkinPage += value;
        currentSkinPage = (currentSkinPage + n) % n;

        bool locked = PlayerPrefs.GetInt("value_skin_" + currentSkinPage, 0) == 0;
        skinPreview.sprite = skinsSprites[currentSkinPage];
        skinLock.gameObject.SetActive(locked);
        skinPrice.gameObject.SetActive(locked);
        skinPrice.text = PlayerPrefs.GetInt("price_skin_" + currentSkinPage, 10000).ToString();

        if (!locked)
            PlayerPrefs.SetInt("value_selectedSkin", currentSkinPage);

        skinStats.text = "Bonus stats: " + PlayerPrefs.GetInt("minvalue_skin_" + currentSkinPage, 0) + "   Max stats: " + PlayerPrefs.GetInt("maxvalue_skin_" + currentSkinPage, 0);
    }

    /// <summary>
    /// Charges only while the current skin is unowned. The refresh afterwards redraws this page,
    /// which selects the skin if the purchase succeeded.
    /// </summary>
    public void BuySkin()
    {
        if (PlayerPrefs.GetInt("value_skin_" + currentSkinPage, 0) == 0 && CheckBuy(PlayerPrefs.GetInt("price_skin_" + currentSkinPage, 10000)))
        {
            PlayerPrefs.SetInt("value_skin_" + currentSkinPage, 1);
        }
        UpdateMarket();
    }
}
#endregion

#region Additional
public partial class MarketController : MonoBehaviour
{
    /// <summary>
    /// When money &gt;= price, deducts the price and returns true; otherwise money is untouched.
    /// E.g. 1500 money and price 1000 leaves 500.
    /// </summary>
    private bool CheckBuy(int price)
    {
        int AllMoney = PlayerPrefs.GetInt("money", 0);
        if (AllMoney >= price)
        {
            AllMoney -= price;
            PlayerPrefs.SetInt("money", AllMoney);
            print("can buy for " + price);
            return true;
        }
        else
        {
            print("cant buy for " + price);
            return false;
        }
    }

    /// <summary>
    /// Scans every bar, so on duplicate types the last match wins; returns null when none match.
    /// </summary>
    private StepBar StepBarByType(string type)
    {
        StepBar t = null;
        for (int i = 0; i < bars.Length; i++)
            if (bars[i].type == type)
                t = bars[i];
        return t;
    }
}
#endregion 
