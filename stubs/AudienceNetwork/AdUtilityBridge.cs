// Stand-in for Audience Network's screen-size bridge: the interface that
// src/AudienceNetwork/Utility/AdUtilityBridge.cs implements, and the Android bridge it picks, here
// with a fixed 1920x1080 screen at density 3.
namespace AudienceNetwork.Utility
{
    public interface IAdUtilityBridge
    {
        double deviceWidth();
        double deviceHeight();
        double width();
        double height();
        double convert(double deviceSize);
        void prepare();
    }

    public class AdUtilityBridgeAndroid : IAdUtilityBridge
    {
        private const double Density = 3.0;

        public double deviceWidth()
        {
            return 1920.0;
        }

        public double deviceHeight()
        {
            return 1080.0;
        }

        public double width()
        {
            return convert(deviceWidth());
        }

        public double height()
        {
            return convert(deviceHeight());
        }

        public double convert(double deviceSize)
        {
            return deviceSize / Density;
        }

        public void prepare()
        {
        }
    }
}
