/*
 * Initialize calls FB.Init, and SetInit either continues with an existing login or asks for one.
 * Every successful login reaches OnLoggedIn, which requests the user's name, score and friends.
 * APICallback takes only the first friend listed, adds it to Globals.friends, requests its score
 * and downloads its picture. It then files Globals.friends into Globals.friendScores by highScore
 * and posts bestScore when it beats scoreInFacebook. retries is shared by both callbacks and reset
 * on each login.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System.Collections.Generic;

public class FacebookController : MonoBehaviour
{
    static FacebookDelegate ci;
    public GameObject profilePicture;
    public string friendId;
    public static int scoreInFacebook;
    int retries;


    void Start()
    {
    }

    void Update()
    {

    }

    public void Initialize()
    {
        FB.Init(SetInit, null);
    }
    public void SetInit()
    {
        if (FB.IsLoggedIn)
        {
            OnLoggedIn();
        }
        else
        {
            FB.Login("public_profile,email,user_friends", LoginCallback);
        }
    }
    public void scoreLogIn()
    {
        if (FB.IsLoggedIn)
        {
        }
        else
        {
            FB.Login("public_profile,email,user_friends", LoginCallback);
        }
    }
    public void OnLoggedIn()
    {
        Debug.Log("Logged in. ID: " + FB.UserId);
        retries = 0;
        FB.API("/me?fields=id,first_name,score,friends.fields(first_name)", HttpMethod.GET, APICallback);
    }
    /// <summary>
    /// On error it reissues the same request, sharing the retry counter with APICallback. On
    /// success it only logs the text.
    /// </summary>
    private void ScoresCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            if (retries++ < 3)
            {
                FB.API("/000000000000000/scores", HttpMethod.GET, ScoresCallback);
            }
            return;
        }

        Debug.Log(result.Text);

    }
    private void APICallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            // Retries on error without the score field, at most three times a login.
            if (retries++ < 3)
            {
                FB.API("/me?fields=id,first_name,friends.fields(first_name)", HttpMethod.GET, APICallback);
            }
            return;
        }

        Dictionary<string, object> data = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;

        string name = (string)data["first_name"];
        object friends;
        List<object> friendsData = new List<object>();
        // The friend's score and picture arrive asynchronously, after this method returns.
        if (data.TryGetValue("friends", out friends))
        {
            friendsData = (List<object>)((Dictionary<string, object>)friends)["data"];
            if (friendsData.Count > 0)
            {
                Dictionary<string, object> firstFriend = (Dictionary<string, object>)(friendsData[0]);

                Friend friend = new Friend();
                friend.id = (string)firstFriend["id"];
                friend.name = (string)firstFriend["first_name"];
                Globals.friends.Add(friend);
                friend.getScore();
                StartCoroutine("UserImage", friend);
            }
        }
        // Files every friend currently in Globals.friends under its current highScore.
        // Friend.ScoresCallback also files a friend under the score it receives.
        foreach (Friend f in Globals.friends)
        {
            if (Globals.friendScores.ContainsKey(f.highScore))
            {
                Globals.friendScores[f.highScore].Add(f);

            }
            else
            {
                Globals.friendScores[f.highScore] = new List<Friend>();
                Globals.friendScores[f.highScore].Add(f);
            }
        }

        if (Globals.bestScore > scoreInFacebook)
        {
            sendScore(Globals.bestScore);
        }
    }



    void LoginCallback(FBResult result)
    {

        if (FB.IsLoggedIn)
        {
            OnLoggedIn();


        }
    }
    IEnumerator UserImage(object friend)
    {
        Friend f = (Friend)friend;
        WWW download = new WWW("https://graph.facebook.com/" + f.id + "/picture?type=large");
        // LoadImageIntoTexture can only fill the texture after the download finishes, which is why
        // the yield comes first.
        Texture2D picture = new Texture2D(128, 128, TextureFormat.DXT1, false);
        yield return download;
        download.LoadImageIntoTexture(picture);

        f.profileTexture = picture;

    }
    /// <summary>
    /// Posts the score as a string in the "score" field and ignores the response.
    /// </summary>
    public static void sendScore(int score)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["score"] = score.ToString();
        FB.API("/me/scores", HttpMethod.POST, delegate (FBResult r) { }, dict);
    }


}
