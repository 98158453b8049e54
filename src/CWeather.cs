/// <summary>
/// Holds one weather record (a type byte and an icon) read from a binary stream. GetWeatherName
/// resolves a name by id through the shared fetcher.
/// </summary>
public class CWeather : DescObject
{
    /// <summary>
    /// An unknown id returns fixed placeholder text. Unlike CTravel.GetTravelName, neither result
    /// passes through LangMgr.
    /// </summary>
    static public string GetWeatherName(int weatherId)
    {
        CWeather weather = CWeather.Fetcher.GetCWeatherNoCopy(weatherId);
        if (weather == null)
        {
            return "未知天气";
        }
        return weather.Name;
    }

    public CWeather()
    {
    }

    private static ICWeatherFetcher mFetcher;
    /// <summary>
    /// This setter replaces the fetcher on every assignment.
    /// </summary>
    public static ICWeatherFetcher Fetcher
    {
        get { return mFetcher; }
        set
        {
            mFetcher = value;
        }
    }

    public int Type { get; private set; }

    public string Icon { get; private set; }

    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Type = ios.ReadByte();
        Icon = NetUtils.ReadUTF(ios);
    }
}
