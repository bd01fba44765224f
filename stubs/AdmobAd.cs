// A plain stand-in for the AdmobAd plug-in: it shows no ad, it only says that an interstitial was asked for.
public class AdmobAd
{
    static readonly AdmobAd instance = new();
    public static AdmobAd Instance() => instance;
    public void LoadInterstitialAd() => Console.WriteLine("AdmobAd stand-in: an interstitial ad was asked for; none is shown");
}
