/*
 * Keeps the player's state: a per-user local store holding the best score, the ExistInParse flag
 * and the rating flag, along with session-only permission flags, counters and the friends list
 * used to pick friends to beat. Each of the three stored values saves the whole record whenever it
 * is set. Setting Fbuid switches to that user's store and reloads from it, so values read before
 * login come from the "default" store.
 */
using UnityEngine;
using Branono;
using Boomlagoon.JSON;
 
public class User : IUser
{
	/// <summary>
	/// Record store chosen by loadUser; save writes into whichever store is current.
	/// </summary>
	private IStorage storage;
	private UserVO vo;

    private string fbuid = string.Empty;
	private bool grantUserFriend;
    private bool grantPublicProfile;
    private bool grantPublishActions;
    private bool alreadyAskedPerms;
	private int bestScore;
    private bool existInParse;
    private int interParts;
    private int notationCount;
    private bool alreadyRate;
    
    private JSONObject me;
    private JSONArray friends;
    
    private JSONObject lastBeatFriend;
    private int lastScore;
    
    public User()
	{
		loadUser();
    }
	
	// LOAD & SAVE
	private void loadUser() 
	{
		// The key is "User_" plus the application id plus "_", followed by fbuid, or by "default"
		// while fbuid is empty.
		string localStorageLocation =   "User_" + Config.Instance.ApplicationID + "_";
        localStorageLocation        +=  (Fbuid != string.Empty) ? Fbuid : "default";
		storage = StorageFactory.createPersistentData(localStorageLocation, true);
		vo = new UserVO();
		vo.FromJson(storage.JsonData);
		
		// Only these three values are persisted; the other fields keep whatever they already hold
		// in memory.
		bestScore	 =  vo.BestScore;
		existInParse = vo.ExistInParse;
        alreadyRate  = vo.AlreadyRate;
        
        // A store with no saved best score gives 0 here, so each such load records the tutorial
        // metric.
        if(BestScore == 0)
        { 
            Branono.ServiceLocator.Instance.Insights.TrackEvent(Metric.FIRST_TUTORIAL);
        }
	}
	
	private void save()
	{
		// The whole record is written each time, so setting one stored value also saves the other
		// two.
		vo.BestScore	= BestScore;
		vo.ExistInParse	= ExistInParse;
		vo.AlreadyRate	= AlreadyRate;
		storage.Save(vo.ToJson());
	}
	
	public JSONObject GetBeatFriend() 
	{
		JSONObject beatFriend = null;
		// Picks the friend with the highest score that is above 0 and below BestScore. For
		// example, BestScore 50 with friend scores 10, 40, 60 and 0 picks the friend at 40;
		// because of <=, a tie goes to the later friend.
		double topscore = 0;
		
		// No friends list loaded (not logged in) means no friend beaten
		foreach(JSONValue jsonFriend in friends ?? new JSONArray())
		{
			JSONObject friend = jsonFriend.Obj;
			if(friend.ContainsKey("score") && friend.GetNumber("score") < BestScore && topscore <= friend.GetNumber("score") && friend.GetNumber("score") > 0)
			{
				beatFriend = friend;
				topscore = friend.GetNumber("score");
			}
		}
		
		// The result, null included, is also kept in LastBeatFriend.
		LastBeatFriend = beatFriend;
		return beatFriend;
	}
	public JSONObject GetFriendToBeat() 
	{
        JSONObject friendToBeat = null;
        JSONObject friend;

        // Only scores up to 1,000,000 can be picked.
        double bestScoreLocal = 1000000;
        if(Friends != null && Fbuid != string.Empty)
        {
    		foreach(JSONValue jsonFriend in friends)
    		{
    			friend = jsonFriend.Obj;
    			if(friend.ContainsKey("score"))
    			{
    				double score = friend.GetNumber("score");
    				// Picks the lowest score strictly above BestScore; with BestScore 50 and
    				// scores 40, 60 and 80 it picks 60, and a tie goes to the later friend.
    				if(score <= bestScoreLocal && score > BestScore)
    				{
    					bestScoreLocal = score;
    					friendToBeat = friend;
    				}
    			}
    		}
        }
        
        return friendToBeat;
    }
    
    /// <summary>
    /// Only friends whose "id" matches get the parsed score; a non-numeric string makes
    /// double.Parse throw.
    /// </summary>
    public void SetFriendScore(string id, string score)
    {
        foreach(JSONValue jsonFriend in friends) 
        {
            if(jsonFriend.Obj.GetString("id") == id)
            {
                jsonFriend.Obj.Add("score", double.Parse(score));
            }
        }
    }
    
    // GETTER & SETTER
    public string Fbuid
    {
        get
        {
            return fbuid;
        }
        set
        {
            fbuid = value;
            // Reloading replaces the best score and flags with those stored for the new id, before
            // the check below reads ExistInParse.
            loadUser();
            
            // For an id not yet marked, fbuid is passed to the notification service once; setting
            // ExistInParse then saves the mark, so later loads skip this step.
            if(!ExistInParse && fbuid != string.Empty)
            {
                ServiceLocator.Instance.Notification.SetString("fbuid", fbuid);
                ExistInParse = true;
            }
        }
    }
    
	public bool GrantUserFriend
	{
		get
		{
			return grantUserFriend;
		}
		set
		{
			grantUserFriend = value;
		}
	}
    
    public bool GrantPublicProfile
    {
        get
        {
            return grantPublicProfile;
        }
        set
        {
            grantPublicProfile = value;
        }
    }

    public bool GrantPublishActions
    {
        get
        {
            return grantPublishActions;
        }
        set
        {
            grantPublishActions = value;
        }
    }

    public bool AlreadyAskedPerms
    {
        get
        {
            return alreadyAskedPerms;
        }
        set
        {
            alreadyAskedPerms = value;
        }
    }
    
	/// <summary>
	/// The setter saves immediately, together with the other two stored values.
	/// </summary>
	public int BestScore
	{
		get
		{
			return bestScore;
		}
		set
		{
            bestScore=value;
			save();
		}
	}
    
    public bool ExistInParse
    {
        get
        {
            return existInParse;
        }
        set
        {
            existInParse = value;
            save();
        }
    }

    public int InterParts
    {
        get
        {
            return interParts;
        }
        set
        {
            interParts = value;
        }
    }

    public int NotationCount
    {
        get
        {
            return notationCount;
        }
        set
        {
            notationCount = value;
        }
    }

    public bool AlreadyRate
    {
        get
        {
            return alreadyRate;
        }
        set
        {
            alreadyRate = value;
            save();
        }
    }
    
    public JSONObject Me
    {
        get
        {
            return me;
        }
        set
        {
            me = value;

        }
    }
    
    public JSONArray Friends
    {
        get
        {
            return friends;
        }
        set
        {
            friends = value;
            
            // Every friend gets a "score" entry of 0, which GetBeatFriend's above-zero test skips
            // until SetFriendScore supplies a real value.
            foreach(JSONValue friend in friends)
            {
                friend.Obj.Add("score", 0d);
            }
        }
    }
    
    public JSONObject LastBeatFriend
    {
        get
        {
            return lastBeatFriend;
        }
        set
        {
            lastBeatFriend = value;
        }
    }
    
    public int LastScore
    {
        get
        {
            return lastScore;
        }
        set
        {
            lastScore = value;
        }
    }
}
