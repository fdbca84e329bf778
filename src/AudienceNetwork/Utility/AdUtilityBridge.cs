/*
 * Picks the platform's ad utility bridge once, in the static constructor, and exposes it through
 * Instance. On Android that is AdUtilityBridgeAndroid. Every other platform gets this class, which
 * returns fixed sizes, a constant conversion factor and an empty prepare.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using AudienceNetwork;


namespace AudienceNetwork.Utility
{
    internal class AdUtilityBridge : IAdUtilityBridge
    {

	    public static readonly IAdUtilityBridge Instance;

	    internal AdUtilityBridge() {}

	    static AdUtilityBridge()
	    {
		    Instance = createInstance();
	    }
		
	    private static IAdUtilityBridge createInstance()
	    {
	    	// Android gets the Android bridge; every other platform uses the fixed values below.
	    	if (Application.platform == RuntimePlatform.Android)
	        {
			    return new AdUtilityBridgeAndroid();
	        }
	        return new AdUtilityBridge(); 
		}

	    public virtual double deviceWidth() 
	    {
		    return 2208.0;
	    }

	    public virtual double deviceHeight() 
	    {
		    return 1242.0;
	    }

	    public virtual double width() 
	    {
		    return 1104.0;
	    }

	    public virtual double height() 
	    {
		    return 621;
	    }
        
	    /// <summary>
	    /// Ignores its argument and returns 2.0, which matches the fixed sizes: 2208 / 2 = 1104 and
	    /// 1242 / 2 = 621.
	    /// </summary>
	    public virtual double convert(double deviceSize)
	    {
		    return 2.0; 
	    }
   
	    public virtual void prepare()
	    {
		    // do nothing
	    }
            
    }
}
