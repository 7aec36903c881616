/*
 * Stand-in for the ad network (rewarded videos): no ad can be shown here, so ShowAd never calls
 * its reward back.
 */
using System;
using UnityEngine;

namespace DesertWars
{
    public class AdsManager
    {
        public void ShowAd(Action onRewarded, string placement = null)
        {
            Debug.Log("No ad available: " + placement);
        }
    }
}
