/*
 * Holds one friend's id, name, picture and high score. getScore requests the friend's scores, and
 * ScoresCallback reads the first entry's score. It then files this friend in Globals.friendScores
 * under that score, creating the list on first use.
 */
using UnityEngine;
using Facebook;
using System.Collections.Generic;

public class Friend : MonoBehaviour
{
    public string name;
    public string id;
    public Texture2D profileTexture;
    public int highScore;
    /// <summary>
    /// Counts failed score requests for this friend only. It is never reset.
    /// </summary>
    int retries;

    void Start()
    {
    }

    void Update()
    {
    }
    public void getTexture()
    {

    }
    /// <summary>
    /// Requests this friend's scores; on error it asks again, at most three times.
    /// </summary>
    public void getScore()
    {

        Debug.Log("id:" + id);
        FB.API("/" + id + "/scores", HttpMethod.GET, ScoresCallback);
    }
    private void ScoresCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            if (retries++ < 3)
            {
                FB.API("/" + id + "/scores", HttpMethod.GET, ScoresCallback);
            }
            return;
        }
        Dictionary<string, object> data = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        // MiniJSON returns whole numbers as long, hence the cast through long to int. Only the
        // first entry is read; for example, {"data":[{"score":12}]} gives 12. An empty data list
        // has no entry to read.
        highScore = (int)(long)((Dictionary<string, object>)((List<object>)data["data"])[0])["score"];
        if (!Globals.friendScores.ContainsKey(highScore))
        {
            Globals.friendScores[highScore] = new List<Friend>();
        }
        Globals.friendScores[highScore].Add(this);

    }


}
