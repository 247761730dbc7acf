// Stands in for the AWS SDK's Amazon.RegionEndpoint: the named service regions.
namespace Amazon
{
    public class RegionEndpoint
    {
        public static readonly RegionEndpoint EUWest1 = new RegionEndpoint("eu-west-1", "EU West (Ireland)");

        public string SystemName { get; private set; }
        public string DisplayName { get; private set; }

        RegionEndpoint(string systemName, string displayName)
        {
            SystemName = systemName;
            DisplayName = displayName;
        }
    }
}
