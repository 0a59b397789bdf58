/*
 * Plain row data for one ranking entry; every field defaults to an empty string, and the score is
 * kept as text.
 */
using UnityEngine;

public class RankingVO {
    public string Picture;
    public string Name;
    public string Score;

    public RankingVO (string picture = "", string name = "", string score = "")
    {
        Picture = picture;
        Name = name;
        Score = score;
    }
}
