// Stand-in for Audience Network's AdSize.
namespace AudienceNetwork
{
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }
}
