/*
 * Shared ranking state: global and friends entries keyed by string, each with a flag marking it
 * for reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IRanking
{
	Dictionary< String, RankingVO > GlobalRanking { get; set; }
	Dictionary< String, RankingVO > FriendsRanking { get; set; }
	bool NeedGlobalReloaded { get; set; }
	bool NeedFriendsReloaded { get; set; }
}
