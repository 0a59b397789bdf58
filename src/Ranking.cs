/*
 * Holds the global and friends ranking dictionaries with a reload flag for each. Storing a
 * dictionary through its property clears the matching flag; the flags are set to true only through
 * their own setters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ranking : IRanking
{
	Dictionary<string, RankingVO> globalRanking;
	private Dictionary<string, RankingVO> friendsRanking;
    private bool needGlobalReloaded;
    private bool needFriendsReloaded;
    
    public Ranking()
    {
    }
    
    public Dictionary<string, RankingVO> GlobalRanking
    {
        get
        {
            return globalRanking;
        }
        set
        {
            globalRanking = value;
            // Assigning new data marks it as current, so a reload flag raised earlier is cleared
            // here.
            NeedGlobalReloaded = false;
        }
    }
    
    public Dictionary<string, RankingVO> FriendsRanking
    {
        get
        {
            return friendsRanking;
        }
        set
        {
            friendsRanking = value;
            NeedFriendsReloaded = false;
        }
    }
    
    public bool NeedGlobalReloaded
    {
        get
        {
            return needGlobalReloaded;
        }
        set
        {
            needGlobalReloaded = value;
        }
    }
    
    public bool NeedFriendsReloaded
    {
        get
        {
            return needFriendsReloaded;
        }
        set
        {
            needFriendsReloaded = value;
        }
    }
}
