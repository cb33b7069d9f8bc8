/*
 * Shows one prize at a time from the PrizeList array and labels it with a stored count. The Next
 * and Previous handlers move the index i by one, hide the item they left and show the new one,
 * then UpdatePrizeCountText reads the count for the shown item's tag from PlayerPrefs.
 * UpdatePrizeCountViaINAPP adds one to the count of each active item, writing both the Constants
 * field and PlayerPrefs so the two stay equal. Both paths build the key as "Prize" plus the tag,
 * so the items need tags "9" to "26".
 */
using UnityEngine;
using UnityEngine.UI;


public class PrizesList : MonoBehaviour { 

	public static PrizesList _instance;

	/// <summary>
	/// Returns the scene's PrizesList, found by FindObjectOfType and cached in _instance; if the
	/// scene has none, a new GameObject named PrizesList is made to hold one, so the getter does
	/// not return null.
	/// </summary>
	public static PrizesList Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PrizesList>();
				
				if (_instance == null)
				{
					GameObject go = new GameObject("PrizesList");
					_instance = go.AddComponent<PrizesList>();
				}
			}
			return _instance;
		}
	}

    /// <summary>
    /// Items the buttons step through; the guards below reach indices 0 to 17, and each item's tag
    /// picks its count key.
    /// </summary>
    public GameObject[] PrizeList;
    public Text PrizeCount;
    /// <summary>
    /// Index of the item on show; it starts at 0, so item 0 is treated as the one visible at first.
    /// </summary>
    int i;
    string temp;

	void Start () {
        
	}
	
	
    public void PrizeListNextBtn()
    {
        // The guard admits i from 0 to 16, so after the step i is 1 to 17; for example, at 4 item
        // 4 is hidden and item 5 shown.
        if (i >= 0 && i <= 16)
        {
            i += 1; //0 to 16
            PrizeList[i - 1].SetActive(false);
            PrizeList[i].SetActive(true);
        }
        // Runs even when the guard fails, so the label is refreshed for the current item either
        // way.
        UpdatePrizeCountText();
    }
    public void PrizeListPreviousBtn()
    {
        // Mirror of the next step: i from 1 to 17 becomes 0 to 16, hiding the item at the old
        // index.
        if (i >= 1 && i <= 17)
        {
            i -= 1; //1 to 17
            PrizeList[i + 1].SetActive(false);
            PrizeList[i].SetActive(true);
        }
        UpdatePrizeCountText();
    }

    public void UpdatePrizeCountText()
    {       
        // Maps the shown item's tag to its PlayerPrefs key, so tag "12" with 3 saved gives "X3"; a
        // key never saved reads as 0, and a tag outside 9 to 26 leaves the text as it was.
        switch (PrizeList[i].gameObject.tag)
        {
            case "9":  PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize9"); break;
            case "10": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize10"); break;
            case "11": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize11"); break;
            case "12": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize12"); break;
            case "13": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize13"); break;
            case "14": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize14"); break;
            case "15": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize15"); break;
            case "16": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize16"); break;
            case "17": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize17"); break;
            case "18": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize18"); break;
            case "19": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize19"); break;
            case "20": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize20"); break;
            case "21": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize21"); break;
            case "22": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize22"); break;
            case "23": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize23"); break;
            case "24": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize24"); break;
            case "25": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize25"); break;
            case "26": PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize26"); break;


        }
    }
    //Update when INAPP
    public void UpdatePrizeCountViaINAPP()
    {
        // This loop's own i hides the field, so the shown index is not changed; every active item
        // among indices 0 to 17 gets one added.
        for (int i = 0; i <= 17; i++)
        {
            if (PrizeList[i].activeSelf)
            {
                switch (PrizeList[i].tag)
                {
                    // The Constants field is raised first and then saved, so the label read back
                    // from PlayerPrefs shows the new value; "Prize" + 9 builds the same key
                    // "Prize9" that the reads use.
                    case "9": Constants._prize9++; PlayerPrefs.SetInt("Prize" + 9, Constants._prize9);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize9"); break;

                    case "10": Constants._prize10++; PlayerPrefs.SetInt("Prize" + 10, Constants._prize10);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize10"); break;

                    case "11": Constants._prize11++; PlayerPrefs.SetInt("Prize" + 11, Constants._prize11);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize11"); break;

                    case "12": Constants._prize12++; PlayerPrefs.SetInt("Prize" + 12, Constants._prize12);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize12"); break;

                    case "13": Constants._prize13++; PlayerPrefs.SetInt("Prize" + 13, Constants._prize13);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize13"); break;

                    case "14": Constants._prize14++; PlayerPrefs.SetInt("Prize" + 14, Constants._prize14);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize14"); break;

                    case "15": Constants._prize15++; PlayerPrefs.SetInt("Prize" + 15, Constants._prize15);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize15"); break;

                    case "16": Constants._prize16++; PlayerPrefs.SetInt("Prize" + 16, Constants._prize16);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize16"); break;

                    case "17": Constants._prize17++; PlayerPrefs.SetInt("Prize" + 17, Constants._prize17);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize17"); break;

                    case "18": Constants._prize18++; PlayerPrefs.SetInt("Prize" + 18, Constants._prize18);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize18"); break;

                    case "19": Constants._prize19++; PlayerPrefs.SetInt("Prize" + 19, Constants._prize19);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize19"); break;

                    case "20": Constants._prize20++; PlayerPrefs.SetInt("Prize" + 20, Constants._prize20);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize20"); break;

                    case "21": Constants._prize21++; PlayerPrefs.SetInt("Prize" + 21, Constants._prize21);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize21"); break;

                    case "22": Constants._prize22++; PlayerPrefs.SetInt("Prize" + 22, Constants._prize22);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize22"); break;

                    case "23": Constants._prize23++; PlayerPrefs.SetInt("Prize" + 23, Constants._prize23);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize23"); break;

                    case "24": Constants._prize24++; PlayerPrefs.SetInt("Prize" + 24, Constants._prize24);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize24"); break;

                    case "25": Constants._prize25++; PlayerPrefs.SetInt("Prize" + 25, Constants._prize25);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize25"); break;

                    case "26": Constants._prize26++; PlayerPrefs.SetInt("Prize" + 26, Constants._prize26);
                        PrizeCount.text = "X" + PlayerPrefs.GetInt("Prize26"); break;
                }
            }            
        }

    }
}
