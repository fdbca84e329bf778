// Stand-in for Audience Network's AdPosition.
namespace AudienceNetwork
{
    public enum AdPosition
    {
        BOTTOM
    }
}
