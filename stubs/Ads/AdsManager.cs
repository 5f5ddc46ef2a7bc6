// Stand-in for the ad network's manager, written for this project (the ad network is not rebuilt).
// It shows no ad: a rewarded video counts as watched at once, so the wings' video count rises and its
// reward code runs; an interstitial closes at once. Compiled into the game (src/Game.csproj) since it takes the game's types.
using System.Collections.Generic;

public class AdsManager
{
    public static AdsManager instance = new AdsManager();

    /// <summary>Every placement shown, in order (what the host can print).</summary>
    public List<string> Shown = new List<string>();

    public bool IsCustomVideoReady(ADType _type)
    {
        return true;
    }

    public void ShowRewardVideo(ADType _type, Callback _onRewarded)
    {
        Shown.Add(_type.ToString());
        WndNewWingsSelect.AddAdCount();
        if (_onRewarded != null) _onRewarded();
    }

    public void ShowIttVideo(IttADType _type, Callback _onClosed)
    {
        Shown.Add(_type.ToString());
        if (_onClosed != null) _onClosed();
    }
}
