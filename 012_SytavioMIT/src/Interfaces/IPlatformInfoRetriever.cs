/*
 * Lists platform names and returns PlatformInfo either by platform name or from ISettings.
 */
namespace Sytavio.MIT.Interfaces {

    public interface IPlatformInfoRetriever {

        string[] RetrievePlatforms ();

        PlatformInfo RetrieveInfo (string platform);

        PlatformInfo RetrieveInfo (ISettings settings); 
        
    } 
}
