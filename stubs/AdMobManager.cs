// Stand-in for the AdMob ad plug-in: no ad is shown here; each call writes one line saying what it did.
public class AdMobManager
{
    public static readonly AdMobManager instance = new AdMobManager();

    public void hide() { System.Console.WriteLine("AdMob: banner hidden"); }
    public void show() { System.Console.WriteLine("AdMob: banner shown"); }
    public void refresh() { System.Console.WriteLine("AdMob: banner refreshed"); }
}
