/*
 * On enable, compares today with the date saved under "DailyReward". If exactly one day has
 * passed, the first ConsecutiveDailyRewardCount slots are marked claimed with their money hidden
 * and the next slot becomes claimable. On the same day the panel hides itself. An empty string or
 * any other gap leaves the slots as set up.
 */
using UnityEngine;

public class DailyReward : MonoBehaviour
{

    public Sprite claimed;
    public Sprite claimNow;
    public Sprite unknown;
    public GameObject[] dailyRewardSlots;

    void OnEnable ()
    {
        if (PlayerPrefs.GetString("DailyReward") != string.Empty)
        {
            if ((System.DateTime.Today - System.Convert.ToDateTime(PlayerPrefs.GetString("DailyReward"))).TotalDays == 1)
            {
                int count = PlayerPrefs.GetInt("ConsecutiveDailyRewardCount");
                for (int i = 0; i < count; i++)
                {
                    dailyRewardSlots[i].GetComponent<SpriteRenderer>().sprite = claimed;
                    dailyRewardSlots[i].GetComponent<SpriteRenderer>().color = new Color(242 / 255.0f, 116 / 255.0f, 53 / 255.0f);
                    dailyRewardSlots[i].transform.FindChild("Money").gameObject.SetActive(false);
                }
                // Indexes the slot after the claimed ones, so the stored count must be less than
                // the number of slots.
                dailyRewardSlots[count].GetComponent<SpriteRenderer>().sprite = claimNow;
                dailyRewardSlots[count].GetComponent<SpriteRenderer>().color = new Color(242 / 255.0f, 116 / 255.0f, 53 / 255.0f);
            }
            else if ((System.DateTime.Today - System.Convert.ToDateTime(PlayerPrefs.GetString("DailyReward"))).TotalDays == 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
