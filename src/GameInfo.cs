/*
 * Plain data holder for one game's title, page link and icon link.
 */
using UnityEngine;

public class GameInfo
{
    public string title { get; set; }
    public string url { get; set; }
    public string iconurl { get; set; }
}
