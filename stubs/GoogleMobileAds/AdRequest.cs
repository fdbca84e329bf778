// Stand-in for Google Mobile Ads' AdRequest: a request carries nothing the stand-in needs.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
