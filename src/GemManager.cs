/*
 * Mirrors the gem count into two UI text fields, filling both from Constants._gems at Start and
 * replacing both with UpdateGems' argument; Instance finds or creates the single GemManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemManager : MonoBehaviour
{
    public static GemManager _instance;
    public Text GemHUD;
    public Text GemBoost;

    public static GemManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GemManager>();

                if (_instance == null)
                {
                    _instance = new GameObject("GemManager").AddComponent<GemManager>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// GemHUD and GemBoost must be assigned in the inspector before Start runs.
    /// </summary>
    void Start()
    {
        GemHUD.text = Constants._gems.ToString();
        GemBoost.text = Constants._gems.ToString();
    }

    public void UpdateGems(int gems)
    {
        GemHUD.text = gems.ToString();
        GemBoost.text = gems.ToString();
        PlayerPrefs.SetInt("gems", Constants._gems);
    }
}
